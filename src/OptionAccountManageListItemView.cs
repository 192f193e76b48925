/*
 * Draws one linked-account entry in the options list for Google, GameCenter or Facebook. Assigning
 * accountManageKind sets the provider's background sprite and its plain name. Assigning
 * isApplyState then picks the connected or not-connected sprite variant and replaces the name with
 * a table message. Set the kind first: isApplyState branches on it, and a later kind assignment
 * would put the provider name back over the state text. The GameCenter entry also refreshes its
 * own state when the app resumes.
 */
using UnityEngine;

/// <summary>
/// 옵션 항목별 리스트 
/// </summary>
public class OptionAccountManageListItemView : MonoBehaviour
{
	private bool _isApplyState = false;

	public UISprite AccountManageBackgroundSprite;
	public UISprite AccountManageImageSprite;
	public UILabel AccountManageDescriptionLabel;
	public UILabel AccountManageStateLabel;

	// Use this for initialization
	AccountManageKind _accountManageKind;
	void Start ()
	{
	}

	/// <summary>
	/// A kind other than the three handled values is stored, but the sprite and label stay as they
	/// were.
	/// </summary>
	public AccountManageKind accountManageKind{
		set{
			_accountManageKind = value;
			if(_accountManageKind == AccountManageKind.AccountGoogle)
			{
				AccountManageBackgroundSprite.spriteName = "Google04";
				AccountManageDescriptionLabel.text = "Google";
			}
			else if(_accountManageKind == AccountManageKind.AccountIOS)
			{
				AccountManageBackgroundSprite.spriteName = "GameCenter04";
				AccountManageDescriptionLabel.text = "GameCenter";
			}
			else if(_accountManageKind == AccountManageKind.AccountFacebook)
			{
				AccountManageBackgroundSprite.spriteName = "Facebook06";	
				AccountManageDescriptionLabel.text = "FaceBook";
			}
		}
		get { return _accountManageKind; }
	}

	private void OnApplicationPause(bool isPause)
	{
		// Unity passes false on resume. Only the GameCenter entry then asks the SDK manager for
		// its connection and routes the answer through isApplyState, which redraws the entry.
		if(!isPause&&_accountManageKind == AccountManageKind.AccountIOS)
		{
			isApplyState = SolriTroSDKManager.Instance.IsConnectGameCenter();
		}
	}
	public bool isApplyState
	{
		set
		{
			_isApplyState = value;
			// Connected uses the 04/06 sprites, the same ones accountManageKind sets, and not
			// connected uses the 05/07 variants. For example, Facebook with true shows Facebook06
			// and with false shows Facebook07.
			if (_isApplyState)
			{
				if(_accountManageKind == AccountManageKind.AccountGoogle)
				{
					AccountManageBackgroundSprite.spriteName = "Google04";
					AccountManageDescriptionLabel.text = TableManager.GetOptionMessageString(452000037);   // 접속중 입니다
				}
				else if(_accountManageKind == AccountManageKind.AccountIOS)
				{
					AccountManageBackgroundSprite.spriteName = "GameCenter04";
					AccountManageDescriptionLabel.text = TableManager.GetOptionMessageString(452000037);   // 접속중 입니다
				}
				else if(_accountManageKind == AccountManageKind.AccountFacebook)
				{
					AccountManageBackgroundSprite.spriteName = "Facebook06";
					AccountManageDescriptionLabel.text = TableManager.GetOptionMessageString(452000037);   // 접속중 입니다
				}
			}
			else
			{
				if(_accountManageKind == AccountManageKind.AccountGoogle)
				{
					AccountManageBackgroundSprite.spriteName = "Google05";
					AccountManageDescriptionLabel.text = TableManager.GetOptionMessageString(452000038);   // 클릭하면 계정에  접속합니다
				}
				else if(_accountManageKind == AccountManageKind.AccountIOS)
				{
					AccountManageBackgroundSprite.spriteName = "GameCenter05";
					AccountManageDescriptionLabel.text = TableManager.GetOptionMessageString(452000038);   // 클릭하면 계정에  접속합니다
				}
				else if(_accountManageKind == AccountManageKind.AccountFacebook)
				{
					AccountManageBackgroundSprite.spriteName = "Facebook07";
					AccountManageDescriptionLabel.text = TableManager.GetOptionMessageString(452000038);   // 클릭하면 계정에  접속합니다
				}
			}
		}
		get { return _isApplyState; }
		
	}
}
