/*
 * Holds the widgets for a send-message window: recipient label and message input.
 */
using UnityEngine;

public class SendMsgWindowView : MonoBehaviour
{	
	public GameObject						TopParent;
	public UILabel							ReceiveUserName;		
	public UIInput							InputMsg;
}
