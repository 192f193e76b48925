/*
 * Plays the loading screen's open and close tweens between scenes and routes their finish
 * callbacks. Awake sorts child tweeners by tween group: group 1 opens and every other group
 * closes. Only the first tween of each list reports back, so each transition fires one callback.
 * OnPlayTweenClose picks the close callback by destination; each close handler recentres the
 * target, resets the camera and hands off to ObjectManager. OnFinishedTerrainOpen clears IsPlaying
 * and sets up music, tutorial hooks and the defence board.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleLoadingTipViewController : MonoBehaviour
{
    public GameObject TargetObject;
	
	static public BattleLoadingTipViewController Instance;
	
	/// <summary>
	/// Set when a close transition starts and cleared only in OnFinishedTerrainOpen.
	/// </summary>
	[System.NonSerialized][HideInInspector]
	public bool			IsPlaying		= false;			//	연출 중.
	public LoadTableRandomLable loadTableRandomLable;
    
	private List<UITweener> Tween_Closes = new List<UITweener>();
	private List<UITweener> Tween_Opens = new List<UITweener>();

	public GameObject Obj_ForBattle;
	public GameObject Obj_Normal;
    public GameObject Obj_Guide;

    private void Awake()
	{
        Instance = this;

		// Includes inactive children, so tweens on hidden objects are collected too.
		UITweener[] aTweens = GetComponentsInChildren<UITweener>(true);

		if (aTweens == null)
			return;

		for (int i = 0; i < aTweens.Length; ++i)
		{
			if (aTweens[i].tweenGroup == 1)
			{
				Tween_Opens.Add(aTweens[i]);

				// Only the first open tween gets a receiver, so OnFinishedTerrainOpen runs once
				// per open even with several tweens.
				if (Tween_Opens.Count == 1)
				{
					aTweens[i].eventReceiver = gameObject;
					aTweens[i].callWhenFinished = "OnFinishedTerrainOpen";
				}
			}
			else
			{
				Tween_Closes.Add(aTweens[i]);

				// The first close tween receives events; its callback name is set on each
				// OnPlayTweenClose call, since the destination differs per transition.
				if (Tween_Closes.Count == 1)
				{
					aTweens[i].eventReceiver = gameObject;
				}
			}
		}
	}

    /// <summary>
    /// Friend and town show the normal screen; any other destination, shop included, shows the
    /// battle screen. Callback choice follows the order friend, town, shop, then the default.
    /// </summary>
    public void OnPlayTweenClose(bool bGoToFriend, bool bGoToTown, bool bGoToShop = false)
	{
        if (Obj_Guide != null)
            Obj_Guide.SetActive(true);

        if (bGoToTown)
        {
            if (Obj_ForBattle != null)
                Obj_ForBattle.SetActive(false);

            if (Obj_Normal != null)
                Obj_Normal.SetActive(true);
        }
        else
        {
            if (bGoToFriend)
            {
                if (Obj_ForBattle != null)
                    Obj_ForBattle.SetActive(false);

                if (Obj_Normal != null)
                    Obj_Normal.SetActive(true);
            }
            else
            {
                if (Obj_ForBattle != null)
                    Obj_ForBattle.SetActive(true);

                if (Obj_Normal != null)
                    Obj_Normal.SetActive(false);
            }
        }

        IsPlaying = true;
        // Resets the entity time scale to 1 before the transition plays.
        EntityMaster.Instance.ChangeTimeScale(1.0f);

        // Scene flags are set at the start, so handlers that run when the tweens finish, such as
        // OnFinishedTerrainOpen, can read the destination.
        if (bGoToFriend)
        {
            GlobalData.Instance.IsFriendTownScene = true;
        }

        if (bGoToTown)
        {
            GlobalData.Instance.IsTownScene = true;
        }

        for (int i = 0; i < Tween_Closes.Count; ++i)
		{
			// Reset rewinds each tween, so it replays from the start on repeated transitions.
			Tween_Closes[i].Reset();
            Tween_Closes[i].Play(true);

            if (bGoToFriend)
            {
                Tween_Closes[i].callWhenFinished = "OnFinishedTerrainCloseEffectGoToFriend";
            }
            else if (bGoToTown)
            {
                Tween_Closes[i].callWhenFinished = "OnFinishedTerrainCloseEffectGoToTown";
            }
            else if (bGoToShop)
            {
                Tween_Closes[i].callWhenFinished = "OnFinishedTerrainCloseEffectGoToShop";
            }
            else
            {
                Tween_Closes[i].callWhenFinished = "OnFinishedTerrainCloseEffect";
            }

        }

		if(loadTableRandomLable != null)
		{
			loadTableRandomLable.ChangeRandomLable(bGoToTown);
		}
	}

	public void OnPlayTweenOpen()
	{
        if (Obj_Guide != null)
            Obj_Guide.SetActive(true);

        for (int i = 0; i < Tween_Opens.Count; ++i)
		{
			Tween_Opens[i].Reset();
            Tween_Opens[i].Play(true);
        }
	}

    /// <summary>
    /// Shows the normal screen without the guide and plays the open tweens; IsPlaying is not set
    /// here, yet the first open tween still calls OnFinishedTerrainOpen.
    /// </summary>
    public void OnSimpleScreen()
    {
        if (Obj_ForBattle != null)
            Obj_ForBattle.SetActive(false);

        if (Obj_Normal != null)
            Obj_Normal.SetActive(true);

        if (Obj_Guide != null)
            Obj_Guide.SetActive(false);

        for (int i = 0; i < Tween_Opens.Count; ++i)
        {
            Tween_Opens[i].Reset();
            Tween_Opens[i].Play(true);
        }
    }

    public void OffSimpleScreen()
    {
        
    }

    public void OnFinishedTerrainOpen()
	{
        IsPlaying = false;

        if (GlobalData.Instance.IsTownScene)
        {
            BGMManager.ChangeBGM(BGMType.Town);
        }
        else if (GlobalData.Instance.IsBattleScene && GlobalData.Instance.IsTutorialPlaying)
        {
            MainTutorial.Instance.OnLoadCompleteBattleScene();
        }
       
        // The defence board is hidden when Existed is 0 or during a live network PvP match;
        // replays and other battles show it and load its state.
        if (UserDataManager.Instance.Existed == 0)
        {
            DefenceBattleBoard.Instance.Show(false);
        }
        else if (NetBattleData.Instance.IsNetPvPType() && !NetBattleData.Instance.IsReplayMode)
        {
            DefenceBattleBoard.Instance.Show(false);
        }
        else
        {
            DefenceBattleBoard.Instance.Show(true);
            DefenceBattleBoard.Instance.LoadBattleState();
        }
        
        if (NewBattleMaster.Instance != null)
        {
            NewBattleMaster.Instance.OnFinishedTerrainOpen();
        }

        if (GlobalData.Instance.IsTutorialPlaying && GlobalData.Instance.IsTownScene)
        {
            MainTutorial.Instance.OnLoadCompleteTownScene();
        }
    }

    /// <summary>
    /// The close handlers differ only in the ObjectManager call; each recentres TargetObject,
    /// notifies the tutorial, resets the camera if present and clears the log.
    /// </summary>
    private void OnFinishedTerrainCloseEffectGoToFriend()
    {
        TargetObject.transform.localPosition = Vector3.zero;
        ObjectManager.Instance.OnFinishedTerrainCloseEffectGoToFriend();

        if (GlobalData.Instance.IsTutorialPlaying)
        {
            MainTutorial.Instance.OnFinishedTerrainClose();
        }

        if (LandCamera.Instance != null)
        {
            LandCamera.Instance.ResetCameraPos();
        }

        GlobalData.Instance.ClearLog();
    }

    private void OnFinishedTerrainCloseEffect()
    {
        TargetObject.transform.localPosition = Vector3.zero;
        ObjectManager.Instance.OnFinishedTerrainCloseEffect();

        if (GlobalData.Instance.IsTutorialPlaying)
        {
            MainTutorial.Instance.OnFinishedTerrainClose();
        }

        if (LandCamera.Instance != null)
        {
            LandCamera.Instance.ResetCameraPos();
        }

        GlobalData.Instance.ClearLog();
    }

    private void OnFinishedTerrainCloseEffectGoToTown()
    {
        TargetObject.transform.localPosition = Vector3.zero;
        ObjectManager.Instance.OnFinishedTerrainCloseEffectGoToTown();

        if (GlobalData.Instance.IsTutorialPlaying)
        {
            MainTutorial.Instance.OnFinishedTerrainClose();
        }

        if (LandCamera.Instance != null)
        {
            LandCamera.Instance.ResetCameraPos();
        }

        GlobalData.Instance.ClearLog();
    }

    /// <summary>
    /// Reuses the town handoff, then sets the global temp value and opens the shop view through the
    /// town main view.
    /// </summary>
    private void OnFinishedTerrainCloseEffectGoToShop()
    {
        TargetObject.transform.localPosition = Vector3.zero;
        ObjectManager.Instance.OnFinishedTerrainCloseEffectGoToTown();

        if (GlobalData.Instance.IsTutorialPlaying)
        {
            MainTutorial.Instance.OnFinishedTerrainClose();
        }

        if (LandCamera.Instance != null)
        {
            LandCamera.Instance.ResetCameraPos();
        }

        GlobalData.Instance.ClearLog();

        // 상점으로 이동
        GlobalData.Instance.GlobalTempValue = 5;
        TownMaster.Instance.TownMainView.InvokeOpenView(TownMainViewController.ViewType.Shop);
    }
}
