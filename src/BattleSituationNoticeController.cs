/*
 * Queues battle event messages and shows them one at a time as a fading banner with a sound.
 * AddSituationMsg puts each new message at the front of BattleSituationMsgList, and Update takes
 * the one at the end, so messages show oldest first. PushingMsg fills the label and picks the clip
 * through SettingView, shows the banner and removes the message from the queue.
 */
using UnityEngine;
using System.Collections.Generic;
using TBLDefine;
using WD_Struct;
using WD_Define;

/// <summary>
/// One queued event. m_iIndexOrDestroyRate holds a destruction percent, a hero index or a building
/// table index, depending on m_eType.
/// </summary>
public class BattleSituationMsg
{
	public WD_Define.BATTLE_MSG_TYPE m_eType;	
	public int	m_iIndexOrDestroyRate;
	public byte	m_byLevel;
}

public class BattleSituationNoticeController : MonoBehaviour {

	public GameObject	Parent;
	public UILabel		Label_Message;
	public	TweenAlpha Alpha_TweenAlpha;
	public	UISprite	Spr_LeftIcon;
	public	UISprite	Spr_RightIcon;

	
	public List<BattleSituationMsg> BattleSituationMsgList = new List<BattleSituationMsg>();
	
	/// <summary>
	/// Counted in frames, not seconds: Update adds one per frame while messages wait.
	/// </summary>
	public float		PushMsgMaxTime = 200f;
	private float		PushMsgNowTime;

	public AudioClip	Audio_NowAudio;
	public AudioClip	Audio_BMT_START;
	public AudioClip	Audio_BMT_DESTROY_RATE;
	public AudioClip	Audio_BMT_BD_DESTROY;
	public AudioClip	Audio_BMT_ATK_HERO_DEATH;
	public AudioClip	Audio_BMT_DEF_HERO_DEATH;

	/// <summary>
	/// Restarts the alpha tween from its start and plays Audio_NowAudio. SettingView must run first
	/// so the clip matches the current message.
	/// </summary>
	public	void	OnUI()
	{
		if(null!= Parent)
		{
			Parent.SetActive(true);
		}
		
		if(null != Alpha_TweenAlpha)
		{
			Alpha_TweenAlpha.Reset();
			Alpha_TweenAlpha.Play(true);
		}

		if(null != Audio_NowAudio)
		{
			SoundEffectModule.PlayEffect(Audio_NowAudio, 0, 1);
		}
	}
	
	public	void	OffUI()
	{
		if(null!= Parent)
		{
			Parent.SetActive(false);
		}

	}

	/// <summary>
	/// Starting from 0 with the default of 200, the timer reaches 201 on the 201st waiting frame,
	/// and the message is shown on the next frame before counting restarts from 0. The timer keeps
	/// its value while the list is empty.
	/// </summary>
	void	Update()
	{
		if(BattleSituationMsgList.Count > 0)
		{
			if(PushMsgNowTime > PushMsgMaxTime)
			{
				PushMsgNowTime = 0;
				PushingMsg(BattleSituationMsgList[BattleSituationMsgList.Count -1]);
			}
			else
			{
				PushMsgNowTime ++;
			}
		}
	}

	public void	ClearMsgList()
	{
		BattleSituationMsgList.Clear();
	}

	public	void	AddSituationMsg(WD_Define.BATTLE_MSG_TYPE eType, int iIndexOrDestroyRate, byte byLevel)
	{
		BattleSituationMsg Msg = new BattleSituationMsg();
		
		Msg.m_eType = eType;
		
		Msg.m_iIndexOrDestroyRate = iIndexOrDestroyRate;
		
		Msg.m_byLevel = byLevel;

		BattleSituationMsgList.Insert(0, Msg);
	}
	
	public	void	PushingMsg(BattleSituationMsg Msg)
	{
		SettingView(Msg.m_eType, Msg.m_iIndexOrDestroyRate, Msg.m_byLevel);
		OnUI ();
		
		// Removes the message by reference and walks backward, so a removal does not shift entries
		// not yet visited.
		int iCount = BattleSituationMsgList.Count;
		for(int iLoop =	iCount -1;iLoop>=0;iLoop--)
		{
			if(BattleSituationMsgList[iLoop] == Msg)
			{
				BattleSituationMsgList.Remove(BattleSituationMsgList[iLoop]);
			}			
		}		
	}
	
	/// <summary>
	/// An unmatched type changes neither the label nor the clip, so the previous message's text and
	/// sound are reused.
	/// </summary>
	public	void	SettingView(WD_Define.BATTLE_MSG_TYPE eType, int iIndexOrDestroyRate, byte byLevel)
	{
		if (eType == WD_Define.BATTLE_MSG_TYPE.BMT_START)
		{
			Label_Message.text = TableManager.GetETCString(350002543);
			Audio_NowAudio = Audio_BMT_START;
		}
		else if (eType == WD_Define.BATTLE_MSG_TYPE.BMT_DESTROY_RATE )
		{
			int iDestroyPercent = iIndexOrDestroyRate;

			string DestroyRate = TableManager.GetETCString(350002547);

			DestroyRate = DestroyRate.Replace("%1", iDestroyPercent.ToString());


			Label_Message.text = DestroyRate;
			Audio_NowAudio = Audio_BMT_DESTROY_RATE;
		}
		else if (eType == WD_Define.BATTLE_MSG_TYPE.BMT_ATK_HERO_DEATH)
		{
			int iHeroIndex = iIndexOrDestroyRate;
			int iLevel = byLevel;

			string HeroName = TableManager.GetHeroName(iHeroIndex);
			string DestroyRate = TableManager.GetETCString(350002546);

			DestroyRate = DestroyRate.Replace("%1", byLevel.ToString());
			DestroyRate = DestroyRate.Replace("%2", HeroName);
			

			Label_Message.text = DestroyRate;
			Audio_NowAudio = Audio_BMT_ATK_HERO_DEATH;
		}
		else if (eType == WD_Define.BATTLE_MSG_TYPE.BMT_DEF_HERO_DEATH)
		{
			int iHeroIndex = iIndexOrDestroyRate;
			int iLevel = byLevel;

			string HeroName = TableManager.GetHeroName(iHeroIndex);
			string DestroyRate = TableManager.GetETCString(350002545);

			DestroyRate = DestroyRate.Replace("%1", byLevel.ToString());
			DestroyRate = DestroyRate.Replace("%2", HeroName);
			

			Label_Message.text = DestroyRate;
			Audio_NowAudio = Audio_BMT_DEF_HERO_DEATH;
		}
		else if (eType == WD_Define.BATTLE_MSG_TYPE.BMT_BD_DESTROY)
		{
			int iBuildingIndex = iIndexOrDestroyRate;

			// Unlike the hero cases, the level here comes from the building table, and byLevel is
			// not used.
			int iLevel = TableManager.GetBuildingInfo(iBuildingIndex).BuildingLevel;
			string  BuildingName = TableManager.GetBuildingNameForTableIndex(iBuildingIndex, GlobalData.Instance.mRegionCode);

			

			string DestroyRate = TableManager.GetETCString(350002544);

			DestroyRate = DestroyRate.Replace("%1", iLevel.ToString());
			DestroyRate = DestroyRate.Replace("%2", BuildingName);
			

			Label_Message.text = DestroyRate;
			Audio_NowAudio = Audio_BMT_BD_DESTROY;
		}
	}
}
