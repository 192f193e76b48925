/*
 * Shows the reward list of the game chosen in the hall: one panel when the table lists one item,
 * and a slot grid when it lists several.
 */
using UnityEngine;
using System.Collections.Generic;
using TBL;
using System;

[Serializable]
public class MiniGameRewardListView
{
	public UISprite Sprite_icon;
	public UILabel Label_itemName;
}

public class MiniGameRewardView : MonoBehaviour
{
	public MiniGameRewardListView 	Single_Reward;
	public GameObject				Obj_MutlipleReward;
	public GameObject				Obj_SingleReward;

	public MiniGameView				MiniView;

	/// <summary>
	/// Set to the mine's prize by the card pick on each ACK.
	/// </summary>
	public int	 rewardItem;

	public List<List<int>> List_ItemTable = new List<List<int>>();

	public List<MiniGameRewardListView> List_Reward = new List<MiniGameRewardListView>();

	/// <summary>
	/// Clears every slot first, then fills from the table for MiniView.SelectGameType. An empty or
	/// missing list leaves the slots cleared and both panels as they were.
	/// </summary>
	public void InitReward()
	{
		int[] arrItems = null;

		for(int i = 0; i < List_Reward.Count; ++i)
		{
			List_Reward[i].Label_itemName.text = null;
			List_Reward[i].Sprite_icon.spriteName = string.Empty;
			List_Reward[i].Sprite_icon.gameObject.SetActive(false);
		}

		switch(MiniView.SelectGameType)
		{
		case MiniGameView.GAME_TYPE.MINE:
			arrItems = TableManager.GetMiniGameManagerReward(WD_Define.MINIGAME_TYPE.MT_MINE);
			break;
		case MiniGameView.GAME_TYPE.GOBLIN:
			arrItems = TableManager.GetMiniGameManagerReward(WD_Define.MINIGAME_TYPE.MT_THIEF);
			break;
		case MiniGameView.GAME_TYPE.PURERING:
			arrItems = TableManager.GetMiniGameManagerReward(WD_Define.MINIGAME_TYPE.MT_PURERING_1);
			break;
		}

		if(arrItems == null)
			return;

		if(arrItems.Length > 1)
		{
			// Slots are filled in table order, so List_Reward needs at least as many entries as
			// the table lists.
			for(int i = 0; i < arrItems.Length; ++i)
			{
				TownMaster.Instance.SetSpriteImage(ref List_Reward[i].Sprite_icon, TableManager.GetItemBase(arrItems[i]).SpriteName, TableManager.GetItemBase(arrItems[i]).AtlasName);

				// The "%1" amount slot is removed, leaving just the item name.
				List_Reward[i].Label_itemName.text = TableManager.GetItemName(arrItems[i]).Replace("%1", string.Empty);
				List_Reward[i].Sprite_icon.gameObject.SetActive(true);
			}

			Obj_MutlipleReward.SetActive(true);
			Obj_SingleReward.SetActive(false);
		}
		else if(arrItems.Length == 1)
		{
			TownMaster.Instance.SetSpriteImage(ref Single_Reward.Sprite_icon, TableManager.GetItemBase(arrItems[0]).SpriteName, TableManager.GetItemBase(arrItems[0]).AtlasName);
			Single_Reward.Label_itemName.text = TableManager.GetItemName(arrItems[0]).Replace("%1", string.Empty);
			Single_Reward.Sprite_icon.gameObject.SetActive(true);

			Obj_MutlipleReward.SetActive(false);
			Obj_SingleReward.SetActive(true);
		}
		else // error
		{
			return;
		}


	}
}
