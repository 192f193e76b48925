/*
 * Data and widget references for one row of a news list. It has no behavior, so other code fills
 * and reads these fields.
 */
using UnityEngine;

public class NewsListItemView : MonoBehaviour
{
	public int			NewsKey = 0;
	public WD_Define.NEWS_TYPE		Type;
	public WD_Define.MSG_READ_TYPE	ReadType;
	public int			ElaspedSec = 0;
	public GameObject	NewObj;
	public UISprite		NewsTypeImg;
	public UILabel		NewsTitleLabel;
	public UILabel		NewsMsgLabel;
	public UILabel		Time;
	public UIImageButton	NewsBtn;
	public UIButtonMessage	NewsBtnMsg;
}
