/*
 * A terms-of-use and privacy consent window shown before login. Each of its two buttons, once
 * clicked, disables itself, shows its check mark and turns its label gold. When both have been
 * clicked in either order, a preference is set to 1, the window closes, and
 * NewLoginViewController's login request runs. ScrollAgreement and ScrollPrivacy start a drag that
 * Update follows while Fire1 is held, turning vertical pointer movement into text-list scrolling.
 * The two coroutines download the text in the chosen language and add it one line per entry.
 */
using System;
using System.Collections;
using System.Text;
using TBL;
using UnityEngine;

public class AgreementOfUtilizationWindowView : MonoBehaviour
{
	public NewLoginViewController _NewLoginViewController;

	public UITextList Label_AgreementContent;

	public UITextList Label_PrivacyContent;

	public GameObject Obj_AgreementBtn;

	public UIImageButton ImageBtn_Agreement;

	public UISprite Spr_AgreementMark;

	public UILabel Label_Agreement;

	public GameObject Obj_PrivacyBtn;

	public UIImageButton ImageBtn_Privacy;

	public UISprite Spr_PrivacyMark;

	public UILabel Label_Privacy;

	private bool IsClickAgreementBtn;

	private bool IsClickPrivacyBtn;

	private bool IsScrollAgreement;

	private bool IsScrollPrivacy;

	/// <summary>
	/// BeginPos is shared by both scroll drags; each drag start resets it, and every scrolled frame
	/// moves it to the current pointer.
	/// </summary>
	private Vector3 BeginPos = Vector3.zero;

	private Vector3 EndPos = Vector3.zero;

	private void Start()
	{
	}

	private void Update()
	{
		if (IsScrollAgreement)
		{
			if (Input.GetButton("Fire1"))
			{
				// Example: a pointer that moves up 50 pixels gives 0 − 50 = −50, which scrolls by
				// −0.5. BeginPos is then updated so the next frame measures only new movement.
				float d = BeginPos.y - Input.mousePosition.y;
				Label_AgreementContent.OnScroll2(d * 0.01f);
				BeginPos = Input.mousePosition;
			}
			else
			{
				// Releasing Fire1 ends the drag; a new one needs ScrollAgreement again.
				IsScrollAgreement = false;
			}
		}
		// The privacy drag is handled on its own; this return skips only the privacy part of the
		// frame.
		if (!IsScrollPrivacy)
		{
			return;
		}
		if (Input.GetButton("Fire1"))
		{
			float d2 = BeginPos.y - Input.mousePosition.y;
			Label_PrivacyContent.OnScroll2(d2 * 0.01f);
			BeginPos = Input.mousePosition;
		}
		else
		{
			IsScrollPrivacy = false;
		}
	}

	public void OpenAgreementOfUtilizationWindow()
	{
		base.gameObject.SetActive(true);
	}

	public void CloseAgreementOfUtilizationWindow()
	{
		base.gameObject.SetActive(false);
	}

	public void ClickAgreementBtn()
	{
		IsClickAgreementBtn = true;
		ImageBtn_Agreement.enabled = false;
		Spr_AgreementMark.enabled = true;
		Label_Agreement.color = new Color32(246, 191, 40, byte.MaxValue);
		// Either button can be the second one clicked; only when both flags are set does login go
		// ahead.
		if (IsClickAgreementBtn && IsClickPrivacyBtn)
		{
			GlobalData.Instance.m_PlayerPrefs_OpenAgreementWindow = 1;
			CloseAgreementOfUtilizationWindow();
			_NewLoginViewController.OnClickReqLogin();
		}
	}

	public void ClickPrivacyBtn()
	{
		IsClickPrivacyBtn = true;
		ImageBtn_Privacy.enabled = false;
		Spr_PrivacyMark.enabled = true;
		Label_Privacy.color = new Color32(246, 191, 40, byte.MaxValue);
		if (IsClickAgreementBtn && IsClickPrivacyBtn)
		{
			GlobalData.Instance.m_PlayerPrefs_OpenAgreementWindow = 1;
			CloseAgreementOfUtilizationWindow();
			_NewLoginViewController.OnClickReqLogin();
		}
	}

	private IEnumerator ReadAgreementContent()
	{
		// Language 0 loads the Korean file and any other value loads the English one.
		WWW www = ((GlobalData.Instance.m_PlayerPrefs_Language != 0) ? new WWW("http://policy-cdn.example/cdn/Policy_Eng.txt") : new WWW("http://policy-cdn.example/cdn/Policy_Kor.txt"));
		yield return www;
		// The body is read as UTF-8 and split on '\n'. A trailing newline adds a final empty
		// entry, and any '\r' stays at the end of its line.
		string szBuf = Encoding.UTF8.GetString(www.bytes);
		char[] delimiterChars = new char[1] { '\n' };
		string[] lineBuf = szBuf.Split(delimiterChars);
		string[] array = lineBuf;
		foreach (string text in array)
		{
			Label_AgreementContent.Add(text);
		}
		www.Dispose();
	}

	private IEnumerator ReadPrivacyContent()
	{
		WWW www = ((GlobalData.Instance.m_PlayerPrefs_Language != 0) ? new WWW("http://policy-cdn.example/cdn/Privacy_Eng.txt") : new WWW("http://policy-cdn.example/cdn/Privacy_Kor.txt"));
		yield return www;
		string szBuf = Encoding.UTF8.GetString(www.bytes);
		char[] delimiterChars = new char[1] { '\n' };
		string[] lineBuf = szBuf.Split(delimiterChars);
		string[] array = lineBuf;
		foreach (string text in array)
		{
			Label_PrivacyContent.Add(text);
		}
		www.Dispose();
	}

	/// <summary>
	/// Called on press; records the starting pointer position that Update measures against.
	/// </summary>
	public void ScrollAgreement()
	{
		IsScrollAgreement = true;
		BeginPos = Input.mousePosition;
	}

	public void ScrollPrivacy()
	{
		IsScrollPrivacy = true;
		BeginPos = Input.mousePosition;
	}
}
