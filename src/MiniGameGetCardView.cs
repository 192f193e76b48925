/*
 * Runs the card-pick mine game: the player taps one of several face-down boxes, the server decides
 * the prize, and the other boxes are then filled with decoy rewards. OpenUI resets boxes, tweens
 * and state; SelectedCrystal locks the boxes, sends the request through ReqReward and polls
 * isSusccess until the reply arrives; GetReward then plays the reveal and ShowResult opens the
 * result window with a ten-second auto close. RandomRewards is the decoy pool shared by
 * InitRandomItems, GetRandomItems and SetRandomItem, and threadContainer holds the running
 * AutoClose coroutine so CloseUI and Retry can stop it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TBL;
using System;
using PjwdLog;

public class MiniGameGetCardView : MonoBehaviour 
{
	public UILabel Label_AutoCloseWindow;

	public UIButtonMessage		Message_OK;
	public UIButtonMessage		Message_Retry;

	public UILabel				Label_RetryPoint;
	public GameObject			Obj_GetCard_Next;
	public GameObject			Obj_GetCard_Result;
	public GameObject			Obj_TouchParticle;

	public UILabel				Label_SelectCard;
	public UILabel				Label_Reward_ItemName;
	public UISprite				Sprite_Reward_Item;
	public UISprite				Black_Background;

	/// <summary>
	/// Sprites faded out during GetReward; OpenUI puts each back to its tween's start colour, and
	/// GetReward waits for the first entry's duration, so the list must not be empty there.
	/// </summary>
	public List<TweenColor>		HideList = new List<TweenColor>();

	/// <summary>
	/// Box visuals paired by index with List_DropBoxitemInfo, so it needs at least as many entries
	/// as that list.
	/// </summary>
	[SerializeField]
	List<RewardBox>				List_Box = new List<RewardBox>();
	public List<DropBoxItemInfo> List_DropBoxitemInfo = new List<DropBoxItemInfo>();
	
	/// <summary>
	/// Item code of the prize; ReqReward sets it from the ACK, and GetRandomItems filters on it to
	/// keep decoys from showing the same item.
	/// </summary>
	public int					rewardItem;
	public int					reward_dropVal;

	public MiniGameRewardView	RewardView;

	public MiniGameViewController _MiniGameController;
	public MiniGameView _MiniGameView;

	/// <summary>
	/// Decoy pool of up to five distinct item code and amount pairs.
	/// </summary>
	List<RandomReward> RandomRewards = new List<RandomReward>();

	Coroutine threadContainer = null;

	/// <summary>
	/// Set on the ACK, the NAK and a request error, so SelectedCrystal stops waiting either way.
	/// SelectedCrystal clears it again after use.
	/// </summary>
	public bool isSusccess = false;

	/// <summary>
	/// Asks the server for the mine prize. The use type, the reward fields, the labels and the
	/// free-play timer are all set inside the socket callbacks.
	/// </summary>
	void ReqReward()
	{
		AsyncSocketBase.Send_Process	send_proc	= null;
		AsyncSocketBase.Recv_Process	recv_proc	= null;
		AsyncSocketBase.Error_Process	error_proc	= null;

		int reqNum = 0;

		send_proc = (recv) =>
		{
			WD_ProtocolTown.CGS_MINIGAME_MINE_REQ proto = WD_ProtocolTown.CGS_MINIGAME_MINE_REQ.CreateInstance();

			// Type 0 spends the free play when its timer has run out; type 1 is sent otherwise.
			if(MiniGameView.mine_reaminTime == 0)
				proto.m_byUseType = 0;
			else
				proto.m_byUseType = 1;

			// Kept in the closure so the ACK handler knows which kind of play was spent.
			reqNum = proto.m_byUseType;

			AsyncSocket.Instance.Send(proto, recv);
		};

		recv_proc = (protocol) =>
		{
			ReaL.Protocol proto = (ReaL.Protocol)protocol;
			
			if(proto.repository_id() == "WD_ProtocolTown.GSC_MINIGAME_MINE_ACK")
			{
				var ProtoAck = proto as WD_ProtocolTown.GSC_MINIGAME_MINE_ACK;

				_MiniGameView.MiniGamePointUpdate();

				rewardItem 		= ProtoAck.kRewardInfo.m_nItemIndex;
				RewardView.rewardItem = rewardItem;
				reward_dropVal 	= ProtoAck.kRewardInfo.m_nDropValue;

				// Rebuilt here so the next round's decoys differ from this one's.
				InitRandomItems();

				UserDataManager.Instance.SetMiniGamePoint(ProtoAck.m_nTotMiniGamePoint);
				QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_MINIGAME_AMOUNT, 0, 1);

				// A free play restarts the countdown: the full FreeTime goes into the community
				// info and the start time is set to now, which MiniGameView.UpdateFreeTime
				// subtracts from.
				if(reqNum == 0)
				{
					UserDataManager.Instance.MyCommunityInfo.m_nMineRemainSec = TableManager.GetMiniGameManagerForType(WD_Define.MINIGAME_TYPE.MT_MINE).FreeTime;
					GlobalData.Instance.MinigameMine_StartTime = Time.realtimeSinceStartup;
				}

				string name = TableManager.GetItemName(ProtoAck.kRewardInfo.m_nItemIndex);

				TownMaster.Instance.SetSpriteImage(ref Sprite_Reward_Item, TableManager.GetItemBase(ProtoAck.kRewardInfo.m_nItemIndex).SpriteName, TableManager.GetItemBase(ProtoAck.kRewardInfo.m_nItemIndex).AtlasName);
				// The item name holds a "%1" slot for the amount; with a value of 0 or less the
				// slot is removed, so only the name shows.
				if(ProtoAck.kRewardInfo.m_nDropValue <= 0)
				{
					name = name.Replace("%1", string.Empty);
				}
				else
				{
					name = name.Replace("%1", TownMaster.Instance.NumberFormatConverter(ProtoAck.kRewardInfo.m_nDropValue));
				}

				Label_Reward_ItemName.text = name;

				isSusccess = true;

				float point = 0;
				int gold = 0;
				int mana = 0;
				int soul = 0;
				int crystal = 0;
				
				// At most one of the four currency amounts is set, chosen by category; other
				// categories log all zeros.
				TBL.WD_Item.ItemInfo.Values itemObj = TableManager.GetItemBase(ProtoAck.kRewardInfo.m_nItemIndex);
				if (itemObj.ItemCategory == "IC_GOLD")
				{
					gold = ProtoAck.kRewardInfo.m_nDropValue;
				}
				else if(itemObj.ItemCategory == "IC_MANASTONE")
				{
					mana = ProtoAck.kRewardInfo.m_nDropValue;
				}
				else if (itemObj.ItemCategory == "IC_SOUL")
				{
					soul = ProtoAck.kRewardInfo.m_nDropValue;
				}
				else if (itemObj.ItemCategory == "IC_CRYSTAL")
				{
					crystal = ProtoAck.kRewardInfo.m_nDropValue;
				}
				
				PjwdLogUtility.PlayMinigame(0, point, gold, mana, soul, crystal);
			}

			if(proto.repository_id() == "WD_ProtocolTown.GSC_MINIGAME_MINE_NAK")
			{
				isSusccess = true;
			}
		};

		// Errors are handled like the NAK, so SelectedCrystal stops waiting.
		error_proc = (error) =>
		{
			isSusccess = true;
		};

		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
	}

	void GainRandomItem()
	{
		// The int overload excludes the upper bound, so one of four consecutive codes is picked;
		// the sprite name is the code as text.
		rewardItem = UnityEngine.Random.Range(43010001, 43010005);

		Sprite_Reward_Item.spriteName = rewardItem.ToString();
	}

	/// <summary>
	/// Fills every box the player did not pick, in list order, with the next decoy. If there are
	/// fewer decoys than boxes, the remaining boxes keep their old sprite and label.
	/// </summary>
	void SetRandomItem()
	{
		int count = 0;
		RandomReward[] arrRandom = GetRandomItems();

		if(arrRandom == null)
		{
			return;
		}

		for(int i = 0; i < List_DropBoxitemInfo.Count; ++i)
		{
			if(List_DropBoxitemInfo[i].isSelectItem == false && count < arrRandom.Length)
			{
				TownMaster.Instance.SetSpriteImage(ref List_DropBoxitemInfo[i].itemSprite, TableManager.GetItemBase(arrRandom[count].itemCode).SpriteName, TableManager.GetItemBase(arrRandom[count].itemCode).AtlasName);
                
				// Amounts of 1 or less show the item name instead of a number.
				if(arrRandom[count].itemDropVal <= 1)
				{
					List_DropBoxitemInfo[i].label_RewardDropVal.text = TableManager.GetItemName(arrRandom[count].itemCode);
				}
				else
				{
					List_DropBoxitemInfo[i].label_RewardDropVal.text = TownMaster.Instance.NumberFormatConverter(arrRandom[count].itemDropVal);
				}

				++count;
			}
		}
	}

	/// <summary>
	/// Fills RandomRewards with up to five rewards, each a random table entry and a random
	/// currency. A draw that matches an existing code and amount is dropped, and after 100 draws
	/// the loop stops even if fewer than five were found.
	/// </summary>
	void InitRandomItems()
	{
		int retryCount = 0;

		if(RandomRewards.Count != 0)
		{
			RandomRewards.Clear();
		}

		while(RandomRewards.Count < 5)
		{
			if(retryCount == 100)
			{
				break;
			}

			++retryCount;

			bool hasEqualReward = false;
			int item = TBL.WD_Minigame.MiniGameReward.list[0].Index;
			int kindOf = 0;

			// The upper bound is one past the last Index because the int Range excludes it; this
			// assumes the table indices have no gaps.
			item = UnityEngine.Random.Range(TBL.WD_Minigame.MiniGameReward.list[0].Index, 
			                               TBL.WD_Minigame.MiniGameReward.list[TBL.WD_Minigame.MiniGameReward.list.Count - 1].Index + 1);

			// 0 is gold, 1 is mana and 2 is soul.
			kindOf = UnityEngine.Random.Range(0, 3);

			RandomReward Random = null;

			// The amount is the card factor times the table drop, truncated to int and then
			// rounded. For example, a factor of 1.5 and a drop of 333 give 499 before rounding.
			int GoldDropRate		= (int)(TableManager.GetMinigame_GetCard_Reward(0) *TableManager.GetMiniGameReward(item).Drop_Gold);
			GoldDropRate			= TownMaster.Instance.MinigameRound(GoldDropRate, TownMaster.Instance.MinigameRound_GetDigits(GoldDropRate));
			int ManaDropRate		= (int)(TableManager.GetMinigame_GetCard_Reward(1) * TableManager.GetMiniGameReward(item).Drop_Mana);
			ManaDropRate			= TownMaster.Instance.MinigameRound(ManaDropRate, TownMaster.Instance.MinigameRound_GetDigits(ManaDropRate));
			int SoulDropRate		= (int)(TableManager.GetMinigame_GetCard_Reward(2) * TableManager.GetMiniGameReward(item).Drop_Soul);
			SoulDropRate			= TownMaster.Instance.MinigameRound(SoulDropRate, TownMaster.Instance.MinigameRound_GetDigits(SoulDropRate));

			if(kindOf == 0)
			{
				Random = new RandomReward(TableManager.GetMiniGameReward(item).Gold_ItemIndex, GoldDropRate);
			}
			else if(kindOf == 1)
			{
				Random = new RandomReward(TableManager.GetMiniGameReward(item).Mana_ItemIndex, ManaDropRate);
			}
			else if(kindOf == 2)
			{
				Random = new RandomReward(TableManager.GetMiniGameReward(item).Soul_ItemIndex, SoulDropRate);
			}

			if(RandomRewards.Count != 0)
			{
				for(int i = 0; i < RandomRewards.Count; ++i)
				{
					if(Random.itemCode == RandomRewards[i].itemCode && 
					   Random.itemDropVal == RandomRewards[i].itemDropVal)
					{
						hasEqualReward = true;
					}
				}
			}

			if(hasEqualReward == true)
			{
			}
			else
			{
				RandomRewards.Add(Random);
			}
		}
	}

	/// <summary>
	/// Picks up to five different entries from RandomRewards, none with the real prize's item code.
	/// Fewer are returned when fewer such entries exist.
	/// </summary>
	RandomReward[] GetRandomItems()
	{
		List<RandomReward> randomItems = new List<RandomReward>();
		List<RandomReward> candidates = RandomRewards.FindAll(r => r.itemCode != rewardItem);

		// Runs min(5, candidates) times; each pick is redrawn until it is one not already chosen.
		for(int i = 0; i < 5 && i < candidates.Count; ++i) 
		{
			int index = UnityEngine.Random.Range(0, candidates.Count);

			while(rewardItem == candidates[index].itemCode)
			{
				index = UnityEngine.Random.Range(0, candidates.Count);
			}

			while(randomItems.Contains(candidates[index]))
			{
				index = UnityEngine.Random.Range(0, candidates.Count);
			}

			randomItems.Add(candidates[index]);
		}

		return randomItems.ToArray();
	}

	/// <summary>
	/// Stops each tween on the object and puts it back to its start pose: scale 0.1, the position
	/// tween's from point, full alpha or a white colour, depending on the tween type.
	/// </summary>
	void TweenInit(GameObject componentObj)
	{
		UITweener[] tweener = componentObj.GetComponents<UITweener>();

		foreach(UITweener elem in tweener)
		{
			elem.enabled = false;
			if(elem.GetType() == typeof(TweenScale))
			{
				componentObj.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			}
			else if(elem.GetType() == typeof(TweenPosition))
			{
				componentObj.transform.localPosition = ((TweenPosition)elem).from;
			}
			else if(elem.GetType() == typeof(TweenAlpha))
			{
				componentObj.GetComponent<UISprite>().alpha = 1;
			}
			else if(elem.GetType() == typeof(TweenColor))
			{
				componentObj.GetComponent<UISprite>().color = Color.white;
			}
		}
	}

	/// <summary>
	/// Restarts each tween on the object from the beginning, playing forward after the given delay.
	/// </summary>
	void TweenPlay(GameObject componentObj, float delay = 0)
	{
		UITweener[] tweener = componentObj.GetComponents<UITweener>();

		foreach(UITweener elem in tweener)
		{
			elem.Reset();
			elem.delay = delay;
			elem.Play(true);
		}
	}
	
	/// <summary>
	/// Resets the round so it is shown again with every box closed and clickable, then locks the
	/// back button until ShowResult releases it.
	/// </summary>
	public void OpenUI()
	{
		isSusccess = false;

		if(RandomRewards.Count == 0)
		{
			InitRandomItems();
		}

		// Cleared so that no prize from the previous round is kept before GainRandomItem sets a
		// placeholder.
		rewardItem = 0;
		reward_dropVal = 0;

		if(Obj_GetCard_Next != null)
		{
			Obj_GetCard_Next.SetActive(false);
		}

		if(Obj_GetCard_Result != null)
		{
			Obj_GetCard_Result.SetActive(false);
		}

		// Each box is closed, its button is re-enabled and its item parts return to their start
		// pose.
		for(int i = 0; i < List_DropBoxitemInfo.Count; ++i)
		{
			List_Box[i].Obj_Open.gameObject.SetActive(true);
			List_DropBoxitemInfo[i].crystalSprite.transform.parent.GetComponent<UIButtonMessage>().enabled = true;

			List_Box[i].Obj_Open.spriteName = List_Box[i].CloseSprite;

			List_DropBoxitemInfo[i].isSelectItem = false;
			List_DropBoxitemInfo[i].obj_Panel.SetActive(false);

			TweenInit(List_DropBoxitemInfo[i].obj_item_background);
			TweenInit(List_DropBoxitemInfo[i].obj_item_Sprite);
			TweenInit(List_DropBoxitemInfo[i].obj_item_Panel);

			Black_Background.color = new Vector4(0, 0, 0, 0);
		}

		for(int i = 0; i < HideList.Count; ++i)
		{
			HideList[i].gameObject.GetComponent<UISprite>().color = HideList[i].from;
		}


		GainRandomItem();
		Obj_TouchParticle.SetActive(false);

		gameObject.SetActive(true);
		GlobalData.Instance.BackButtonLock = true;
	}

	/// <summary>
	/// Refreshes the hall's point and timer labels before hiding, then stops any running auto-close
	/// countdown.
	/// </summary>
	public void CloseUI()
	{
		_MiniGameView.MiniGamePointUpdate();

		Obj_GetCard_Result.SetActive(false);

		gameObject.SetActive(false);

		if(threadContainer != null)
		{
			StopCoroutine(threadContainer);
			threadContainer = null;
		}
	}

	/// <summary>
	/// Shows the countdown once per second and then closes. For example, a time of 10 shows 10 down
	/// to 1, about ten seconds in all.
	/// </summary>
	IEnumerator AutoClose(int time)
	{
		int count = time;

		while(count > 0)
		{
			Label_AutoCloseWindow.text = TableManager.GetETCString(350002910).Replace("%1", count.ToString());
			yield return new WaitForSeconds(1.0f);
			--count;
		}

		CloseUI();

		if(threadContainer != null)
		{
			StopCoroutine(threadContainer);
			threadContainer = null;
		}
	}

	/// <summary>
	/// Runs again when the player has enough points or a free play is ready; otherwise closes and
	/// opens the hall's no-points window.
	/// </summary>
	void Retry()
	{
		if(TownMaster.Instance != null && 
		   (_MiniGameView.CheckMiniGamePoint(WD_Define.MINIGAME_TYPE.MT_MINE) == true || MiniGameView.mine_reaminTime == 0))
		{
			// Two back-button entries are popped before the game restarts.
			BackButtonManager.Instance.DeleteBackMessage();
			BackButtonManager.Instance.DeleteBackMessage();

			if(threadContainer != null)
			{
				StopCoroutine(threadContainer);
				threadContainer = null;
			}

			_MiniGameView.StartGetCard();
			Obj_GetCard_Result.SetActive(false);
		}
        else
        {
			CloseUI();
			_MiniGameView.Obj_NoMinigamePointWindow.SetActive(true);

			BackButtonManager.Instance.AddBackMessage(_MiniGameView.gameObject, "CloseNoMinigamePointWindow", null);
        }
	}

	/// <summary>
	/// Handles a tap on a box. Every box is locked first, then the request is sent and the frame
	/// loop waits for any server reply.
	/// </summary>
	IEnumerator SelectedCrystal(GameObject obj)
	{
		for(int i = 0; i < List_DropBoxitemInfo.Count; ++i)
		{
			List_DropBoxitemInfo[i].crystalSprite.transform.parent.GetComponent<UIButtonMessage>().enabled = false;
			
		}

		// Waiting one frame lets the disabled buttons take effect before the request goes out.
		yield return null;

		ReqReward();

		while(isSusccess == false)
		{
			yield return null;
		}

		for(int i = 0; i < List_DropBoxitemInfo.Count; ++i)
		{
			List_DropBoxitemInfo[i].crystalSprite.transform.parent.GetComponent<UIButtonMessage>().enabled = false;

			// The tapped box is found by BtnIndex, which is also used as the list index, so each
			// entry's btnIndex must equal its position.
			if(List_DropBoxitemInfo[i].btnIndex == obj.GetComponent<ButtonObjectController>().BtnIndex)
			{
				TownMaster.Instance.SetSpriteImage(ref List_DropBoxitemInfo[obj.GetComponent<ButtonObjectController>().BtnIndex].itemSprite,
				                                               TableManager.GetItemBase(rewardItem).SpriteName, TableManager.GetItemBase(rewardItem).AtlasName);

				if(reward_dropVal == 0)
				{
					List_DropBoxitemInfo[obj.GetComponent<ButtonObjectController>().BtnIndex].label_RewardDropVal.text = string.Empty;
				}
				else
				{
					List_DropBoxitemInfo[obj.GetComponent<ButtonObjectController>().BtnIndex].label_RewardDropVal.text = TownMaster.Instance.NumberFormatConverter(reward_dropVal);
				}

				List_DropBoxitemInfo[i].isSelectItem = true;

				// The particle is placed at the box's first child, 120 units lower.
				Obj_TouchParticle.transform.localPosition = obj.transform.GetChild(0).transform.localPosition;
				Obj_TouchParticle.transform.localPosition -= new Vector3(0, 120, 0);
				Obj_TouchParticle.SetActive(true);

				List_Box[i].Obj_Open.spriteName = List_Box[i].OpenSprite;
			}
		}

		// Cleared so the next round's wait starts unset.
		if(isSusccess == true)
		{
			isSusccess = false;
		}

		TweenPlay(obj, 0);
		
		// Decoys are assigned only after the prize is known, so GetRandomItems can exclude its
		// code.
		SetRandomItem();
	}

	/// <summary>
	/// Reveals the picked box, waits 0.3 s, fades out HideList, opens the other boxes with a 0.5 s
	/// delay and, 2.5 s later, shows the result.
	/// </summary>
	IEnumerator GetReward()
	{
		GameObject selectedItem = null;

		for(int i = 0; i < List_DropBoxitemInfo.Count; ++i)
		{
			if(List_DropBoxitemInfo[i].isSelectItem == true)
			{
				selectedItem = List_DropBoxitemInfo[i].obj_Panel;

				TweenPlay(List_DropBoxitemInfo[i].obj_item_Panel, 0);
				TweenPlay(List_DropBoxitemInfo[i].obj_item_Sprite, 0f);
				TweenPlay(List_DropBoxitemInfo[i].obj_item_background, 0.2f);

				break;
			}
		}

		if(selectedItem != null)
		{
			selectedItem.SetActive(true);
		}
		
		yield return new WaitForSeconds(0.3f);

		for(int i = 0; i < HideList.Count; ++i)
		{
			HideList[i].Reset();
			HideList[i].Play(true);
		}
		
		yield return new WaitForSeconds(HideList[0].duration);

		for(int i = 0; i < List_DropBoxitemInfo.Count; ++i)
		{
			if(List_DropBoxitemInfo[i].isSelectItem == false)
			{
				List_DropBoxitemInfo[i].obj_Panel.SetActive(true);
				List_Box[i].Obj_Open.spriteName = List_Box[i].OpenSprite;

				TweenPlay(List_DropBoxitemInfo[i].obj_item_Sprite, 0.5f);
				TweenPlay(List_DropBoxitemInfo[i].obj_item_Panel, 0.5f);
			}
		}

		yield return new WaitForSeconds(2.5f);

		ShowResult();
	}

	/// <summary>
	/// Points the OK and Retry buttons at this object, releases the back-button lock set by OpenUI
	/// and starts the auto-close countdown if one is not already running.
	/// </summary>
	void ShowResult()
	{
		if(Obj_GetCard_Result != null)
		{
			if(Message_OK != null && Message_Retry != null)
			{
				Message_OK.target = gameObject;
				Message_Retry.target = gameObject;
			}

			GlobalData.Instance.BackButtonLock = false;
			Obj_GetCard_Result.SetActive(true);

			if(threadContainer == null)
			{
				threadContainer = StartCoroutine(AutoClose(10));
			}
			
			// The retry cost shown is the mine's point cost.
			Label_RetryPoint.text = TableManager.GetMiniGameManagerForType(WD_Define.MINIGAME_TYPE.MT_MINE).Gauge.ToString();

			// The back button then closes this view through CloseUI.
			BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseUI", null);
		}
        
		if(Obj_GetCard_Next != null)
		{
			Obj_GetCard_Next.SetActive(false);
		}
	}
}
