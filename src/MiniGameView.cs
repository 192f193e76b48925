using UnityEngine;
using TBL;
using System;
using PjwdLog;

/// <summary>
/// Inspector-bound labels for one minigame's cost, name and description.
/// </summary>
[Serializable]
public class MiniGameInfo
{
	public UILabel Label_NeedPoint;
	public UILabel Label_GameName;
	public UILabel Label_Desc;
}

/// <summary>
/// Inspector-bound parts of one minigame's timer entry, keyed by type.
/// </summary>
[Serializable]
public class MiniGameTimeLabel
{
	public GameObject		Obj_GamePoint;
	public GameObject		Obj_FreePlay;
	public GameObject		Obj_Icon;

	public UILabel 			Label_Time;

	public WD_Define.MINIGAME_TYPE type;
}

/// <summary>
/// The mini-game hall: each game with its cost in mini-game points and, for the mine and the thief
/// hunt, the time until the next free play. A game starts when it is free or the player has the
/// points; otherwise the "no points" window opens. The remaining free times are kept in the statics
/// the games read (0 means a free play is ready).
/// </summary>
public class MiniGameView : MonoBehaviour
{
	public enum GAME_TYPE
	{
		MINE,
		GOBLIN,
		PURERING,
	}

	public static int mine_reaminTime = 0;
	public static int thief_reaminTime = 0;

	[NonSerialized]
	public GAME_TYPE SelectGameType = GAME_TYPE.MINE;

	public UILabel					Label_MiniGamePoint;
	public MiniGameInfo[]			GameInfos;			// MINE, GOBLIN, PURERING
	public MiniGameTimeLabel[]		TimeLabels;
	public GameObject				Obj_NoMinigamePointWindow;

	public MiniGameGetCardView		View_GetCard;
	public ChestGame.ChestGameController View_ChestGame;
	public GameObject				Obj_CatchThief;
	public MiniGameRouletteGameView	View_Roulette;

	static readonly WD_Define.MINIGAME_TYPE[] GameTypes = new WD_Define.MINIGAME_TYPE[] { WD_Define.MINIGAME_TYPE.MT_MINE, WD_Define.MINIGAME_TYPE.MT_THIEF, WD_Define.MINIGAME_TYPE.MT_PURERING_1 };

	void OnEnable()
	{
		if (Obj_NoMinigamePointWindow != null)
			Obj_NoMinigamePointWindow.SetActive(false);
		MiniGamePointUpdate();
	}

	void Update()
	{
		UpdateFreeTime();
	}

	/// <summary>
	/// Free time left is the server's countdown less the real time since it was received.
	/// </summary>
	public static void UpdateFreeTime()
	{
		WD_Struct.UserCommunityInfo kInfo = UserDataManager.Instance.MyCommunityInfo;
		if (kInfo == null)
			return;
		mine_reaminTime = Mathf.Max(0, Mathf.CeilToInt(kInfo.m_nMineRemainSec - (Time.realtimeSinceStartup - GlobalData.Instance.MinigameMine_StartTime)));
		thief_reaminTime = Mathf.Max(0, Mathf.CeilToInt(kInfo.m_nThiefRemainSec - (Time.realtimeSinceStartup - GlobalData.Instance.MinigameThief_StartTime)));
	}

	public bool CheckMiniGamePoint(WD_Define.MINIGAME_TYPE eType)
	{
		TBL.WD_Minigame.MiniGameManager.Values kGame = TableManager.GetMiniGameManagerForType(eType);
		return kGame != null && UserDataManager.Instance.GetMiniGamePoint() >= kGame.Gauge;
	}

	public void MiniGamePointUpdate()
	{
		UpdateFreeTime();
		if (Label_MiniGamePoint != null)
			Label_MiniGamePoint.text = UserDataManager.Instance.GetMiniGamePoint().ToString();

		if (GameInfos != null)
		{
			for (int i = 0; i < GameInfos.Length && i < GameTypes.Length; i++)
			{
				TBL.WD_Minigame.MiniGameManager.Values kGame = TableManager.GetMiniGameManagerForType(GameTypes[i]);
				if (kGame != null && GameInfos[i].Label_NeedPoint != null)
					GameInfos[i].Label_NeedPoint.text = kGame.Gauge.ToString();
			}
		}

		if (TimeLabels != null)
		{
			foreach (MiniGameTimeLabel kLabel in TimeLabels)
			{
				int iRemain = kLabel.type == WD_Define.MINIGAME_TYPE.MT_MINE ? mine_reaminTime
							: kLabel.type == WD_Define.MINIGAME_TYPE.MT_THIEF ? thief_reaminTime : -1;
				bool bFree = (iRemain == 0);
				if (kLabel.Obj_FreePlay != null) kLabel.Obj_FreePlay.SetActive(bFree);
				if (kLabel.Obj_GamePoint != null) kLabel.Obj_GamePoint.SetActive(bFree == false);
				if (kLabel.Label_Time != null)
					kLabel.Label_Time.text = iRemain > 0 ? TownMaster.Instance.SecondToViewTime(iRemain) : string.Empty;
			}
		}
	}

	bool CanPlay(WD_Define.MINIGAME_TYPE eType, int iFreeRemain)
	{
		if (iFreeRemain == 0 || CheckMiniGamePoint(eType))
			return true;
		if (Obj_NoMinigamePointWindow != null)
		{
			Obj_NoMinigamePointWindow.SetActive(true);
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseNoMinigamePointWindow", null);
		}
		return false;
	}

	public void CloseNoMinigamePointWindow()
	{
		if (Obj_NoMinigamePointWindow != null)
			Obj_NoMinigamePointWindow.SetActive(false);
	}

	/// <summary>
	/// The mine: the chest game where the hall has one, otherwise the card pick.
	/// </summary>
	public void StartGetCard()
	{
		UpdateFreeTime();
		if (CanPlay(WD_Define.MINIGAME_TYPE.MT_MINE, mine_reaminTime) == false)
			return;
		SelectGameType = GAME_TYPE.MINE;
		if (View_ChestGame != null)
			View_ChestGame.gameObject.SetActive(true);
		else if (View_GetCard != null)
			View_GetCard.OpenUI();
	}

	public void StartCatchThief()
	{
		UpdateFreeTime();
		if (CanPlay(WD_Define.MINIGAME_TYPE.MT_THIEF, thief_reaminTime) == false)
			return;
		SelectGameType = GAME_TYPE.GOBLIN;
		if (Obj_CatchThief != null)
			Obj_CatchThief.SetActive(true);
	}

	public void StartRoulette()
	{
		if (CanPlay(WD_Define.MINIGAME_TYPE.MT_PURERING_1, -1) == false)
			return;
		SelectGameType = GAME_TYPE.PURERING;
		if (View_Roulette != null)
			View_Roulette.OpenUI();
	}
}
