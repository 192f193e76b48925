using UnityEngine;

/// <summary>
/// 국가 선택 리스트 - 국기 리소스 변수 처리용 
/// 실제 코르틴트 테아블에 등록된 국기 리스트와 매값 시켜 처리하기 위해 사용중 
/// 국가코드는 현재는 서버적으로 사용하지 않으나 차후 사용될 수 있기 때문에 남겨진 코드 
/// </summary>
public class OptionCountryListItemView : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public int iIndex;
	public CountryPack countryPack;
	public UISprite CountryImageSprite;
	public UILabel CountryNameLabel;
	

	private bool _isApplyCountry;
	public UISprite BackgroundSprite;

	/// <summary>
	/// Selected entries use Button00 and unselected ones Button01; nothing here clears the other
	/// entries.
	/// </summary>
	public bool isApplyCountry{
		set
		{
			_isApplyCountry = value;
			if(_isApplyCountry)
				BackgroundSprite.spriteName = "Button00";
			else
				BackgroundSprite.spriteName = "Button01";

		}
		get { return _isApplyCountry; }
	}
	/// <summary>
	/// Returns the inspector-set index, which is what matches this entry to the country data.
	/// </summary>
	public int GetCountryIndex()
	{
		return iIndex;
	}
}
