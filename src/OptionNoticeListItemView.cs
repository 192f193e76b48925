using UnityEngine;

/// <summary>
/// 옵션 항목별 리스트 
/// </summary>
public class OptionNoticeListItemView : MonoBehaviour {


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public UISprite NoticeBackgroundSprite;
	public UILabel NoticeTitleLabel;
    public UILabel NoticeDescriptionLabel;
	public UILabel NoticeStateLabel;
	public NoticeKind noticeKind; 

	private bool _isApplyState;
	/// <summary>
	/// Assign noticeKind before this, since it picks which widgets are changed. EventNotice
	/// entries change a mark icon and the description; every other kind changes the on/off
	/// background and state label.
	/// </summary>
	public bool isApplyState{
		set{
			_isApplyState = value;
			
			if(noticeKind != NoticeKind.EventNotice)
			{
				if (_isApplyState)
				{
					NoticeBackgroundSprite.spriteName = "Button00";
					NoticeStateLabel.text = TableManager.GetOptionMessageString(450000023); // on
				}
				else
				{
					NoticeBackgroundSprite.spriteName = "Button03";
					NoticeStateLabel.text = TableManager.GetOptionMessageString(450000024); // off 
				}
			}
			else 
			{
				if(_isApplyState)
				{
					NoticeBackgroundSprite.spriteName = "Mark04";
					// The UIImageButton's normal sprite is set too, or the button would go back to
					// its old sprite when the hover or press state ends. This throws if the object
					// has no UIImageButton.
					gameObject.GetComponent<UIImageButton>().normalSprite = "Mark04";
					NoticeDescriptionLabel.text = TableManager.GetOptionMessageString(452000034);
					// Red while on, yellow (1,1,0) while off.
					NoticeDescriptionLabel.color = new Color(1,0,0);
				}
				else
				{
					NoticeBackgroundSprite.spriteName = "Mark05";
					gameObject.GetComponent<UIImageButton>().normalSprite = "Mark05";
					NoticeDescriptionLabel.text = TableManager.GetOptionMessageString(452000033);
					NoticeDescriptionLabel.color = new Color(1,1,0);
				}
			}
		}
		get { return _isApplyState; }

	}
}
