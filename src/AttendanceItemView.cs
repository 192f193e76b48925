/*
 * One day cell in an attendance or monthly-package reward grid. SettingItem fills the day number,
 * reward icon, text and count from a mailbox table row, and shows the highlight effect when the
 * caller asks for it. SettingMonthlyItem does the same from a reward row. It checks every day up
 * to NowDay and highlights only the current day. GetCashPackagePresentDesc picks the reward text
 * from the first positive currency amount. OnCheck, DoCheck and OnCheckEffect turn on the check
 * mark or the attendance effect.
 */
using System;
using TBL;

public class AttendanceItemView : UnityEngine.MonoBehaviour
{
	public UILabel Label_DayNumber;

	public UISprite Spr_RewardItemImg;

	public UILabel Label_RewardMsg;

	public UILabel Label_RewardCount;

	public UISprite Spr_CheckMark;

	public UISprite Spr_CheckMarkBG;

	public UnityEngine.GameObject Spr_ItemEffect;

	public UnityEngine.GameObject Obj_AttendanceEffect;

	/// <summary>
	/// The check mark and its background are toggled together, but only the mark is null-checked,
	/// so the background must be assigned whenever the mark is.
	/// </summary>
	public void OnCheck()
	{
		if (Spr_CheckMark != null)
		{
			Spr_CheckMark.gameObject.SetActive(true);
			Spr_CheckMarkBG.gameObject.SetActive(true);
		}
	}

	public void OffCheck()
	{
		if (Spr_CheckMark != null)
		{
			Spr_CheckMark.gameObject.SetActive(false);
			Spr_CheckMarkBG.gameObject.SetActive(false);
		}
	}

	public void SettingItem(int Number, short Type, int MailBoxIndex, bool IsEffct)
	{
		// The day number is set before the table lookups, so a missing mailbox or item row leaves
		// only the number updated.
		Label_DayNumber.text = Number.ToString();
		WD_MailBox.MainMailBox.Values mailBox = TableManager.GetMailBox(MailBoxIndex);
		if (mailBox == null)
		{
			return;
		}
		WD_Item.ItemInfo.Values itemBase = TableManager.GetItemBase(mailBox.ItemIndex);
		if (itemBase == null)
		{
			return;
		}
		if (IsEffct)
		{
			if (Spr_ItemEffect != null)
			{
				Spr_ItemEffect.gameObject.SetActive(true);
			}
		}
		else if (Spr_ItemEffect != null)
		{
			Spr_ItemEffect.gameObject.SetActive(false);
		}
		// The icon and texts are filled only when TownMaster and the message label exist.
		if (!(TownMaster.Instance == null) && !(Label_RewardMsg == null) && itemBase != null)
		{
			TownMaster.Instance.SetSpriteImage(ref Spr_RewardItemImg, itemBase.SpriteName, itemBase.AtlasName);
			Label_RewardMsg.text = TableManager.GetMailItemValueByType(MailBoxIndex);
			Label_RewardCount.text = TableManager.GetMailItemCount(MailBoxIndex);
		}
	}

	public void SettingMonthlyItem(byte NowDay, WD_MonthPackage.Reward.Values Reward)
	{
		// Example: with NowDay 5, days 1–5 are checked, day 5 is highlighted, and day 6 onward
		// stays unchecked.
		Label_DayNumber.text = Reward.Day.ToString();
		WD_MailBox.MainMailBox.Values mailBox = TableManager.GetMailBox(Reward.Reward_MailBox);
		if (mailBox == null)
		{
			return;
		}
		WD_Item.ItemInfo.Values itemBase = TableManager.GetItemBase(mailBox.ItemIndex);
		if (itemBase == null)
		{
			return;
		}
		TownMaster.Instance.SetSpriteImage(ref Spr_RewardItemImg, itemBase.SpriteName, itemBase.AtlasName);
		Label_RewardMsg.text = GetCashPackagePresentDesc(mailBox);
		Label_RewardCount.text = TableManager.GetMailItemCount(mailBox.Index);
		// The comparison uses the reward's day number directly, so days must count from the same
		// base as NowDay.
		if (Reward.Day <= NowDay)
		{
			OnCheck();
		}
		else
		{
			OffCheck();
		}
		if (Reward.Day == NowDay)
		{
			if (Spr_ItemEffect != null)
			{
				Spr_ItemEffect.gameObject.SetActive(true);
			}
		}
		else if (Spr_ItemEffect != null)
		{
			Spr_ItemEffect.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Priority is Cash, then Gold, then Manastone, then Soul. Example: Cash 0 and Gold 500 returns
	/// 500 formatted. With no positive amount, the mailbox value text is used, whether or not there
	/// is a random box.
	/// </summary>
	public string GetCashPackagePresentDesc(WD_MailBox.MainMailBox.Values MailBoxItem)
	{
		if (MailBoxItem.Cash > 0)
		{
			return TownMaster.Instance.NumberFormatConverter(MailBoxItem.Cash);
		}
		if (MailBoxItem.Gold > 0)
		{
			return TownMaster.Instance.NumberFormatConverter(MailBoxItem.Gold);
		}
		if (MailBoxItem.Manastone > 0)
		{
			return TownMaster.Instance.NumberFormatConverter(MailBoxItem.Manastone);
		}
		if (MailBoxItem.Soul > 0)
		{
			return TownMaster.Instance.NumberFormatConverter(MailBoxItem.Soul);
		}
		if (MailBoxItem.RandomBoxIndex > 0)
		{
			return TableManager.GetMailItemValueByType(MailBoxItem.Index);
		}
		return TableManager.GetMailItemValueByType(MailBoxItem.Index);
	}

	/// <summary>
	/// Has the same effect as OnCheck.
	/// </summary>
	public void DoCheck()
	{
		if (Spr_CheckMark != null)
		{
			Spr_CheckMark.gameObject.SetActive(true);
			Spr_CheckMarkBG.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Shows the attendance effect object if one is assigned; nothing here hides it again.
	/// </summary>
	public void OnCheckEffect()
	{
		if (Obj_AttendanceEffect != null)
		{
			Obj_AttendanceEffect.SetActive(true);
		}
	}
}
