/*
 * One row in the chat channel list. It holds the channel's server info and a guild flag. OnSelect
 * and OffSelect toggle the selection marker and switch the name between a lighter and a darker
 * color, and each widget is optional.
 */
using UnityEngine;

public class ChannelListItemView : MonoBehaviour {

    public bool IsGuildChannel;
    public WD_Struct.ChatServerInfo ChatServerInfo;

    public UIButtonMessage _Msg;
	public UILabel Label_ChannelName;
	public UISprite Spr_ChannelBG;
	public GameObject Obj_Select;
	public GameObject Obj_New;

	public void OnSelect()
	{
		if(null != Obj_Select)
		{
			Obj_Select.SetActive(true);
		}
		
		if(null != Label_ChannelName)
		{
			// Lighter name color while selected; OffSelect restores the darker one.
			Label_ChannelName.color = new Color32(227, 206, 175, 255);
		}
	}
	
	public void OffSelect()
	{
        if (null != Obj_Select)
        {
            Obj_Select.SetActive(false);
        }

        if (null != Label_ChannelName)
        {
            Label_ChannelName.color = new Color32(132, 102, 92, 255);
        }
	}
}
