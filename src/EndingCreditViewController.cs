/*
 * Shows and hides an ending-credit object, which Start hides at scene load.
 */
using UnityEngine;

public class EndingCreditViewController : MonoBehaviour
{
	public GameObject					Obj_Credit;
	public TweenPosition				Position_Credit;


	void Start()
	{
		OffEndingCredit();
	}

	void Update()
	{	
		
	}


	public void OnEndingCredit()
	{
		Obj_Credit.SetActive(true);
		
		// Each opening re-anchors the credits to the town view camera and rewinds the position
		// tween.
		Obj_Credit.GetComponent<UIAnchor>().uiCamera = TownMaster.Instance.TownMainView.UIViewCamera.camera;
		
		
		Position_Credit.Reset();
	}
	
	public void OffEndingCredit()
	{
		Obj_Credit.SetActive(false);
	}
}
