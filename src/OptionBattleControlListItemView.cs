/*
 * One selectable battle-control choice: iIndex is set in the inspector and returned by
 * GetBattleControlIndex, and isApplyBattleControlType marks the choice by swapping the background
 * between Button00 and Button01.
 */
using UnityEngine;

public class OptionBattleControlListItemView : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public int iIndex;
	public UISprite TypeImageSprite;
	public UILabel TypeNameLabel;
	

	private bool _isApplyBattleControlType;
	public UISprite BackgroundSprite;

	public bool isApplyBattleControlType{
		set
		{
			_isApplyBattleControlType = value;
			if(_isApplyBattleControlType)
				BackgroundSprite.spriteName = "Button00";
			else
				BackgroundSprite.spriteName = "Button01";

		}
		get { return _isApplyBattleControlType; }
	}
	public int GetBattleControlIndex()
	{
		return iIndex;
	}
}
