/*
 * Runs a chest-picking minigame panel. Enabling it sends a mine-minigame reward request, fills
 * five item slots with random candidate rewards, then waits up to ten seconds for the reply and
 * puts the real reward on one random slot and on the reward display. The panel goes from a ready
 * view to a game view where chests idle open. Picking a chest whose current animation is
 * CLOSE_IDLE plays its rise clip, switches to the reward view and spawns a particle chosen by the
 * reward type. Shared fields carry the reply from the network callback to the coroutines, and
 * Open_Ani acts as a one-pick lock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TBL;
using TBL.WD_Minigame;
using WD_Define;
using WD_ProtocolTown;
using ReaL;

namespace ChestGame
{
  public class ChestGameController : MonoBehaviour
  {
    /// <summary>
    /// Shows the auto-close countdown; it is emptied when the panel opens or when Retry stops the
    /// countdown.
    /// </summary>
    public UILabel ResultTimeoutLabel;

    /// <summary>
    /// Handle of the running AutoClose countdown, or null when none runs; Panel_GameClose and Retry
    /// stop it and null it so StartAutoClose can start a fresh one.
    /// </summary>
    private Coroutine coroutineContainer = null;

    /// <summary>
    /// Reward from the server reply: item table code, amount, and particle type (0 gold, 1 mana, 2
    /// soul). OnEnable zeroes all three, and a code still 0 after the wait means the real reward is
    /// not shown.
    /// </summary>
    public int net_item_code = 0;
    public int net_item_dropVal = 0;
    public int net_item_type = 0;

    /// <summary>
    /// Set by the reply or error callback so InitRandomItems can stop waiting; OnEnable clears it.
    /// </summary>
    public bool isNetworkReceived = false;

    /// <summary>
    /// Reward particle spawned by Select; it is destroyed before the next pick spawns another.
    /// </summary>
    GameObject effect_obj = null;

    /// <summary>
    /// Display slots for the candidate rewards; InitRandomItems writes into the first five, so at
    /// least five are expected.
    /// </summary>
    public List<ChestGameItemUI> ItemUIList = new List<ChestGameItemUI>();

    public List<Chest> Chests = new List<Chest>();

    public GameObject view_obj_ready = null;
    public GameObject view_obj_game = null;
    public GameObject view_obj_reward = null;

    public MiniGameView _MiniGameView = null;

    public GameObject obj_particle_gold = null;
    public GameObject obj_particle_mana = null;
    public GameObject obj_particle_soul = null;

    public bool isOpenLocked = false;

    public MinigameSoundManager SoundManager;

    /// <summary>
    /// Chest shown in the reward view; it is not in Chests, so PlayAnimation(GameObject) reaches it
    /// only as a fallback.
    /// </summary>
    public Chest RewardChest;

    /// <summary>
    /// Ticks once a second, putting the remaining seconds in place of %1 in the localized label,
    /// then closes the panel. With time 10 the label shows 10 down to 1 and the close follows about
    /// ten seconds after the start.
    /// </summary>
    IEnumerator AutoClose(int time)
    {
      int currtime = time;

      while (currtime > 0)
      {
        ResultTimeoutLabel.text = TableManager.GetETCString(350002910, eRegionCode.NONE).Replace("%1", currtime.ToString());
        yield return new WaitForSeconds(1);
        currtime--;
      }
      Panel_GameClose();
    }

    /// <summary>
    /// Starts the ten-second countdown only if none is running; a call while one runs blanks the
    /// label instead of restarting it. During the tutorial it first reports the minigame end.
    /// </summary>
    public void StartAutoClose()
    {
      if (GlobalData.Instance.IsTutorialPlaying)
      {
        MainTutorial.Instance.OnEndMiniGame1();
      }

      if (coroutineContainer == null)
      {
        coroutineContainer = StartCoroutine(AutoClose(10));
      }
      else
      {
        ResultTimeoutLabel.text = null;
      }
    }

    /// <summary>
    /// Looks only at components on each slot's own object, not its children, and returns null
    /// rather than an empty list when no tweener has the group.
    /// </summary>
    public List<UITweener> Find(int group)
    {
      List<UITweener> container = new List<UITweener>();

      for (int i = 0; i < ItemUIList.Count; i++)
      {
        UITweener[] list = ItemUIList[i].gameObj.GetComponents<UITweener>();
        foreach (UITweener tweener in list) {
          if (tweener.tweenGroup == group) container.Add(tweener);
        }
      }

      if (container.Count != 0)
        return container;
      else
        return null;
    }


    void Start() { }

    /// <summary>
    /// Switches from the ready view to the game view, sets every chest to its open idle clip and
    /// restarts all tweens.
    /// </summary>
    public void ChangeGameView()
    {

      view_obj_ready.SetActive(false);
      view_obj_game.SetActive(true);

      PlayAnimationAll(ChestAnimation.OPEN_IDLE);

      Reset();

    }

    /// <summary>
    /// Linear search by key; null when no chest has it.
    /// </summary>
    public Chest GetChest(int id)
    {
      for (int i = 0; i < Chests.Count; i++)
      {
        if (Chests[i].key == id) return Chests[i];
      }

      return null;
    }

    /// <summary>
    /// Search by the chest's GameObject; RewardChest is not in Chests, so it yields null for that
    /// object.
    /// </summary>
    public Chest GetChest(GameObject obj)
    {
      for (int i = 0; i < Chests.Count; i++)
      {
        if (Chests[i].Obj_Chest == obj) return Chests[i];
      }

      return null;
    }

    /// <summary>
    /// Plays only on the first chest with this key, and only if the animation is not already
    /// current. Unlike the GameObject overload it neither stops the previous clip nor replays the
    /// same one, and it returns after the key match even when nothing played.
    /// </summary>
    public void PlayAnimation(int key, ChestAnimation animation)
    {
      for (int i = 0; i < Chests.Count; i++)
      {
        if (Chests[i].key == key)
        {
          for (int j = 0; j < Chests[i].Animations.Count; j++)
          {
            if (Chests[i].Animations[j].AnimationEvent == animation)
            {
              if (Chests[i].CurrentAnimation != animation)
              {
                Chests[i].Animation.Play(Chests[i].Animations[j].AnimationEventString);
                Chests[i].CurrentAnimation = animation;
                return;
              }
            }
          }

          return;
        }
      }
    }

    /// <summary>
    /// Stops the chest's current clip and plays the requested one, restarting it even if it is
    /// already current. The clip to stop is named through GetClipName, so it comes from the first
    /// chest's table. A chest without the requested mapping is passed over and the search goes on.
    /// </summary>
    public void PlayAnimation(GameObject obj, ChestAnimation animation)
    {
      for (int i = 0; i < Chests.Count; i++)
      {
        if (Chests[i].Obj_Chest == obj)
        {
          for (int j = 0; j < Chests[i].Animations.Count; j++)
          {
            if (Chests[i].Animations[j].AnimationEvent == animation)
            {
              Chests[i].Animation.Stop(GetClipName(Chests[i].CurrentAnimation));
              Chests[i].Animation.Play(Chests[i].Animations[j].AnimationEventString);
              Chests[i].CurrentAnimation = animation;
              return;
            }
          }
        }
      }

      //보상 상자 찾기
      if (obj == RewardChest.Obj_Chest)
      {
        RewardChest.Animation.Play(GetClipName(animation));
        RewardChest.CurrentAnimation = animation;
        return;
      }


    }

    /// <summary>
    /// Names come from the first chest's mapping table only, so all chests are expected to share
    /// clip names. It returns null when there are no chests or no mapping.
    /// </summary>
    public string GetClipName(ChestAnimation anim)
    {
      if (Chests.Count == 0) return null;

      for (int i = 0; i < Chests[0].Animations.Count; i++)
      {
        if (Chests[0].Animations[i].AnimationEvent == anim)
          return Chests[0].Animations[i].AnimationEventString;
      }
      return null;
    }

    /// <summary>
    /// Adds each chest's seven mappings only when its list is empty, so repeated enables add no
    /// duplicates, then starts every chest in the open idle clip.
    /// </summary>
    public void InitAnim()
    {
      for (int i = 0; i < Chests.Count; i++)
      {
        if (Chests[i].Animations.Count == 0)
        {
          Chests[i].Animations.Add(new Animation("CA_Goldmine_openloop01_01", ChestAnimation.OPEN_IDLE));
          Chests[i].Animations.Add(new Animation("CA_Goldmine_close01_01", ChestAnimation.CLOSE_MOTION));
          Chests[i].Animations.Add(new Animation("CA_Goldmine_closeloop01_01", ChestAnimation.CLOSE_IDLE));
          Chests[i].Animations.Add(new Animation("CA_Goldmine_closeloop01_02", ChestAnimation.CLOSE_EVENT1));
          Chests[i].Animations.Add(new Animation("CA_Goldmine_closeloop01_03", ChestAnimation.CLOSE_EVENT2));
          Chests[i].Animations.Add(new Animation("CA_Goldmine_rise01_01", ChestAnimation.RISE));
          Chests[i].Animations.Add(new Animation("CA_Goldmine_riseend01_01", ChestAnimation.RISE_END));
        }



        PlayAnimation(Chests[i].Obj_Chest, ChestAnimation.OPEN_IDLE);
      }

      // The reward chest only needs the rise-end mapping.
      if (RewardChest.Animations.Count == 0)
      {
        RewardChest.Animations.Add(new Animation("CA_Goldmine_riseend01_01", ChestAnimation.RISE_END));

      }
    }

    public void PlayAnimationAll(ChestAnimation anim)
    {
      for (int i = 0; i < Chests.Count; i++)
      {
        PlayAnimation(Chests[i].Obj_Chest, anim);
      }
    }

    Coroutine Open_Ani = null;

    /// <summary>
    /// Select never clears Open_Ani, so after one pick further picks are ignored. They resume only
    /// after OnEnable, Retry, Panel_GameOpen or Panel_GameClose resets it.
    /// </summary>
    public void SelectSub(GameObject obj)
    {
      if (Open_Ani != null) return;

      if (Open_Ani == null && GetChest(obj).CurrentAnimation == ChestAnimation.CLOSE_IDLE)
      {
        Open_Ani = StartCoroutine(Select(obj));
      }
    }

    public IEnumerator Select(GameObject obj)
    {

      if (effect_obj != null)
        Destroy(effect_obj);

      SoundManager.Play(SoundCode.CLICK_CHEST);

      PlayAnimation(GetChest(obj).Obj_Chest, ChestAnimation.RISE);

      // Waits for the rise clip's length so the view switch lands when the rise ends.
      yield return new WaitForSeconds(GetChest(obj).Animation.GetClip(GetClipName(ChestAnimation.RISE)).length);

      view_obj_game.SetActive(false);
      view_obj_reward.SetActive(true);

      Reset();

      PlayAnimation(RewardChest.Obj_Chest, ChestAnimation.RISE_END);

      // Lets the rise-end clip begin before the particle appears.
      yield return new WaitForSeconds(0.5f);

      effect_obj = null;

      // Type 0 picks gold (crystal rewards also get 0), 1 picks mana, and any other value picks
      // soul.
      if (net_item_type == 0)
      {
        effect_obj = Instantiate(obj_particle_gold) as GameObject;
      }
      else if (net_item_type == 1)
      {
        effect_obj = Instantiate(obj_particle_mana) as GameObject;
      }
      else
      {
        effect_obj = Instantiate(obj_particle_soul) as GameObject;
      }
      // Parented without keeping world position, so the particle sits 0.5 units above the reward
      // chest's origin.
      effect_obj.transform.SetParent(RewardChest.Obj_Chest.transform, false);
      effect_obj.transform.localPosition = new Vector3(0, 0.5f, 0);
    }

    public void Init()
    {
      for (int i = 0; i < Chests.Count; i++)
        Chests[i].IsTouchEnabled = false;
    }

    /// <summary>
    /// Clears a previous pick lock, stops background music, shows the ready view and locks the back
    /// button until Panel_GameClose. Activating an inactive GameObject runs OnEnable, which sends
    /// the reward request.
    /// </summary>
    public void Panel_GameOpen()
    {
      if (Open_Ani != null) { Open_Ani = null; isOpenLocked = false; }
      SoundEffectModule.StopBGM();
      gameObject.SetActive(true);

      view_obj_reward.SetActive(false);
      view_obj_ready.SetActive(true);
      view_obj_game.SetActive(false);
      ResultTimeoutLabel.text = string.Empty;
      GlobalData.Instance.BackButtonLock = true;
    }

    /// <summary>
    /// Undoes Panel_GameOpen: it clears the pick lock, resumes music, hides the panel, stops a
    /// running countdown, unlocks the back button and notifies the tutorial.
    /// </summary>
    public void Panel_GameClose()
    {
      if (Open_Ani != null) { isOpenLocked = false; Open_Ani = null; }
      SoundEffectModule.PlayBGM();

      view_obj_reward.SetActive(false);
      gameObject.SetActive(false);

      if (coroutineContainer != null)
      {
        StopCoroutine(coroutineContainer);
        coroutineContainer = null;
      }

      GlobalData.Instance.BackButtonLock = false;

      if (GlobalData.Instance.IsTutorialPlaying)
      {
        MainTutorial.Instance.OnCloseMiniGame1Window();
      }
    }

    public UISprite RewardIcon;
    public UILabel RewardLabel;

    /// <summary>
    /// Rewinds every tweener among the children and plays it forward from the start. Then it moves
    /// each slot 500 world units up; the shift adds to the current position, so each call raises
    /// the slots another 500.
    /// </summary>
    public void Reset()
    {
      UITweener[] tweenRoot = gameObject.GetComponentsInChildren<UITweener>();
      foreach (UITweener buff in tweenRoot)
      {
        buff.Reset();
        buff.Play(true);
      }

      for (int i = 0; i < ItemUIList.Count; i++)
        ItemUIList[i].gameObj.transform.position += new Vector3(0, 500, 0);

    }


    /// <summary>
    /// Clears the pick lock and countdown, then either replays in place or closes.
    /// </summary>
    public void Retry()
    {
      if (Open_Ani != null) { isOpenLocked = false; Open_Ani = null; }

      if (coroutineContainer != null)
      {
        StopCoroutine(coroutineContainer);
        coroutineContainer = null;
        ResultTimeoutLabel.text = string.Empty;
      }

      // Replay needs a town instance and either a minigame point or a free play (remaining time
      // 0). OnEnable is called directly because the object stays active, which sends a new request
      // and redraws the slots.
      if (TownMaster.Instance != null && (_MiniGameView.CheckMiniGamePoint(MINIGAME_TYPE.MT_MINE) || MiniGameView.mine_reaminTime == 0))
      {
        view_obj_reward.SetActive(false);
        view_obj_ready.SetActive(true);
        view_obj_game.SetActive(false);

        OnEnable();

        Reset();
      }
      else
      {
        // Without points the panel closes and the no-points window opens, with a back-button
        // handler registered to close it.
        Panel_GameClose();

        _MiniGameView.Obj_NoMinigamePointWindow.SetActive(true);
        BackButtonManager.Instance.AddBackMessage(_MiniGameView.gameObject, "CloseNoMinigamePointWindow", null);
      }
    }

    public GameObject obj_combineParticle = null;
    public Transform obj_combineParticleParent = null;

    public void Combine()
    {
      GameObject obj = Instantiate(obj_combineParticle) as GameObject;

      obj.transform.SetParent(obj_combineParticleParent, false);
      obj.transform.localPosition = new Vector3(320, 0, -500);
    }



    /// <summary>
    /// Runs on each activation and from Retry. The request is sent first, then reply fields are
    /// zeroed and chests, animations and tweens reset before InitRandomItems starts waiting.
    /// </summary>
    void OnEnable()
    {
      if (Open_Ani != null) { isOpenLocked = false; Open_Ani = null; }
      SoundEffectModule.StopBGM();

      ReqReward();

      isNetworkReceived = false;

      net_item_code = 0;
      net_item_dropVal = 0;
      net_item_type = 0;

      Init();
      InitAnim();
      Reset();

      StartCoroutine(InitRandomItems());
    }

    /// <summary>
    /// Gives the socket three callbacks: one sends the request, one handles the reply, one handles
    /// failure. reqNum carries the use type from the send callback to the reply callback.
    /// </summary>
    public void ReqReward()
    {
      AsyncSocketBase.Send_Process first_process = null;
      AsyncSocketBase.Recv_Process second_process = null;
      AsyncSocketBase.Error_Process error_process = null;

      int reqNum = 0;
      first_process = delegate (AsyncSocketBase.Recv_Process recv_proc)
      {
        CGS_MINIGAME_MINE_REQ send_protocol = CGS_MINIGAME_MINE_REQ.CreateInstance();
        // Remaining free time 0 sends use type 0 (free play); otherwise 1.
        if (MiniGameView.mine_reaminTime == 0)
        {
          send_protocol.m_byUseType = 0;
        }
        else
        {
          send_protocol.m_byUseType = 1;
        }
        reqNum = send_protocol.m_byUseType;

        AsyncSocket.Instance.Send(send_protocol, recv_proc);
      };

      second_process = delegate (object protocol)
      {
        Protocol gab_protocol = (Protocol)protocol;

        if (gab_protocol.repository_id() == "WD_ProtocolTown.GSC_MINIGAME_MINE_ACK")
        {
          GSC_MINIGAME_MINE_ACK get_protocol = gab_protocol as GSC_MINIGAME_MINE_ACK;

          UserDataManager.Instance.SetMiniGamePoint(get_protocol.m_nTotMiniGamePoint);
          QuestManager.Instance.CheckAllQuestCondition(QUEST_CONDITION.QT_MINIGAME_AMOUNT, 0, 1);
          net_item_code = get_protocol.kRewardInfo.m_nItemIndex;
          net_item_dropVal = get_protocol.kRewardInfo.m_nDropValue;

          ResidentShilia.CheckDeleteEventTutorial(ResidentShilia.RemoveTrigger.PLAYMINIGAME_1, 0, 0);

          // A free play restarts the free timer from the table's FreeTime and records when it
          // started.
          if (reqNum == 0)
          {
            UserDataManager.Instance.MyCommunityInfo.m_nMineRemainSec = TableManager.GetMiniGameManagerForType(MINIGAME_TYPE.MT_MINE).FreeTime;
            GlobalData.Instance.MinigameMine_StartTime = Time.realtimeSinceStartup;
          }

          _MiniGameView.MiniGamePointUpdate();

          // totaldia stays 0, and addhero holds crystal amounts; only the category of the reward
          // gets a value for the log.
          float totaldia = 0f;
          int addgold = 0, addmana = 0, addsoul = 0, addhero = 0;

          TBL.WD_Item.ItemInfo.Values item = TableManager.GetItemBase(get_protocol.kRewardInfo.m_nItemIndex);

          // The category picks the logged amount and the particle type. An unmatched category
          // leaves the type at the 0 that OnEnable set.
          if (item.ItemCategory == "IC_GOLD")
          {
            addgold = get_protocol.kRewardInfo.m_nDropValue;
            net_item_type = 0;
          }
          else if (item.ItemCategory == "IC_MANASTONE")
          {
            addmana = get_protocol.kRewardInfo.m_nDropValue;
            net_item_type = 1;
          }
          else if (item.ItemCategory == "IC_SOUL")
          {
            addsoul = get_protocol.kRewardInfo.m_nDropValue;
            net_item_type = 2;
          }
          else if (item.ItemCategory == "IC_CRYSTAL")
          {
            addhero = get_protocol.kRewardInfo.m_nDropValue;
            net_item_type = 0;
          }

          PjwdLogUtility.PlayMinigame(0, totaldia, addgold, addmana, addsoul, addhero);

          isNetworkReceived = true;
        }
        else if (gab_protocol.repository_id() == "WD_ProtocolTown.GSC_MINIGAME_MINE_NAK")
        {
          // A refusal shows the town warning and closes the panel; net_item_code stays 0, so no
          // real reward is placed.
          GSC_MINIGAME_MINE_NAK get_protocol = gab_protocol as GSC_MINIGAME_MINE_NAK;

          TownMaster.Instance.DetectTownWarnning(get_protocol.m_wErrorCode, "WD_ProtocolTown");

          Panel_GameClose();
          isNetworkReceived = true;
        }
      };

      // A socket error only sets the received flag, which ends the wait with net_item_code still
      // 0.
      error_process = delegate (System.Exception error)
      {
        if (isNetworkReceived == false)
        {
          isNetworkReceived = true;
        }
      };


      AsyncSocket.Instance.AsyncProcess(first_process, second_process, error_process);


    }

    /// <summary>
    /// Picks a reward row between the first and last table Index (Range's upper bound is exclusive,
    /// hence +1) and a kind: 0 gold, 1 mana, 2 soul. Each amount is the card multiplier times the
    /// row's drop, truncated and then rounded by MinigameRound, e.g. 1.5 × 1234 gives 1851 before
    /// rounding. All three amounts are computed, but only the chosen one is kept.
    /// </summary>
    public ChestGameItemUI GetRandomItem()
    {
      int random_id = Random.Range(MiniGameReward.list[0].Index, MiniGameReward.list[MiniGameReward.list.Count - 1].Index + 1);
      int random_item = Random.Range(0, 3);

      RandomReward reward = null;

      int gold = (int)(TableManager.GetMinigame_GetCard_Reward(0) * TableManager.GetMiniGameReward(random_id).Drop_Gold);
      gold = TownMaster.Instance.MinigameRound(gold, TownMaster.Instance.MinigameRound_GetDigits(gold));

      int mana = (int)(TableManager.GetMinigame_GetCard_Reward(1) * TableManager.GetMiniGameReward(random_id).Drop_Mana);
      mana = TownMaster.Instance.MinigameRound(mana, TownMaster.Instance.MinigameRound_GetDigits(mana));

      int soul = (int)(TableManager.GetMinigame_GetCard_Reward(2) * TableManager.GetMiniGameReward(random_id).Drop_Soul);
      soul = TownMaster.Instance.MinigameRound(soul, TownMaster.Instance.MinigameRound_GetDigits(soul));


      if (random_item == 0)
      {
        reward = new RandomReward(TableManager.GetMiniGameReward(random_id).Gold_ItemIndex, gold);
      }
      else if (random_item == 1)
      {
        reward = new RandomReward(TableManager.GetMiniGameReward(random_id).Mana_ItemIndex, mana);
      }
      else if (random_item == 2)
      {
        reward = new RandomReward(TableManager.GetMiniGameReward(random_id).Soul_ItemIndex, soul);
      }

      return new ChestGameItemUI() { itemCode = reward.itemCode, amount_val = reward.itemDropVal, rewardType = random_item };
    }


    /// <summary>
    /// Code and amount must both match; the kind is not compared.
    /// </summary>
    public bool Overlap(ChestGameItemUI a, ChestGameItemUI b)
    {
      if (a.amount_val == b.amount_val && a.itemCode == b.itemCode) return true;
      else return false;
    }
    IEnumerator InitRandomItems()
    {
      List<ChestGameItemUI> TempList = new List<ChestGameItemUI>();

      // Draws candidates the same way as GetRandomItem until five have distinct code and amount
      // pairs; a draw equal to an earlier one is discarded.
      while (TempList.Count < 5)
      {
        bool skip = false;
        int random_t = Random.Range(MiniGameReward.list[0].Index, MiniGameReward.list[MiniGameReward.list.Count - 1].Index + 1);

        int random_item = Random.Range(0, 3);


      RandomReward reward = null;


        int gold = (int)(TableManager.GetMinigame_GetCard_Reward(0) * TableManager.GetMiniGameReward(random_t).Drop_Gold);
        gold = TownMaster.Instance.MinigameRound(gold, TownMaster.Instance.MinigameRound_GetDigits(gold));

        int mana = (int)(TableManager.GetMinigame_GetCard_Reward(1) * TableManager.GetMiniGameReward(random_t).Drop_Mana);
        mana = TownMaster.Instance.MinigameRound(mana, TownMaster.Instance.MinigameRound_GetDigits(mana));

        int soul = (int)(TableManager.GetMinigame_GetCard_Reward(2) * TableManager.GetMiniGameReward(random_t).Drop_Soul);
        soul = TownMaster.Instance.MinigameRound(soul, TownMaster.Instance.MinigameRound_GetDigits(soul));


        if (random_item == 0)
        {
          reward = new RandomReward(TableManager.GetMiniGameReward(random_t).Gold_ItemIndex, gold);
        }
        else if (random_item == 1)
        {
          reward = new RandomReward(TableManager.GetMiniGameReward(random_t).Mana_ItemIndex, mana);
        }
        else if (random_item == 2)
        {
          reward = new RandomReward(TableManager.GetMiniGameReward(random_t).Soul_ItemIndex, soul);
        }

        ChestGameItemUI temp = new ChestGameItemUI();
        temp.itemCode = reward.itemCode;
        temp.amount_val = reward.itemDropVal;
        temp.rewardType = random_item;

        //중복 체크   
        for (int i = 0; i < TempList.Count; i++)
        {
          if (reward.itemCode == TempList[i].itemCode && reward.itemDropVal == TempList[i].amount_val)
          {
            skip = true;
          }
        }

        if (skip)
          continue;


        TempList.Add(temp);
      }


      for (int i = 0; i < TempList.Count; i++)
      {
        TownMaster.Instance.SetSpriteImage(ref ItemUIList[i].icon_sprite, TableManager.GetItemBase(TempList[i].itemCode).SpriteName, TableManager.GetItemBase(TempList[i].itemCode).AtlasName);
        ItemUIList[i].amount_label.text = TempList[i].amount_val.ToString();
      }


      // Counts frame time and checks it after each yield, so the wait ends once the reply flag is
      // set or more than ten seconds pass, about 600 frames at 60 per second.
      float timestack = 0f;

      while (isNetworkReceived == false)
      {
        timestack += Time.deltaTime;

        yield return null;

        if (timestack > 10.0f)
        {
          break;
        }
      }

      // Without a live connection or with code 0, the slots keep only candidates and the reward
      // display is left unchanged.
      if (AsyncSocket.Instance.IsConnected() && net_item_code != 0)
      {
        // The reward overwrites one random slot, both on screen and in TempList.
        int random_select = Random.Range(0, ItemUIList.Count);

        TownMaster.Instance.SetSpriteImage(ref ItemUIList[random_select].icon_sprite, TableManager.GetItemBase(net_item_code).SpriteName, TableManager.GetItemBase(net_item_code).AtlasName);
        ItemUIList[random_select].amount_label.text = net_item_dropVal.ToString();

        TempList[random_select].amount_val = net_item_dropVal;
        TempList[random_select].itemCode = net_item_code;

        // The candidates were distinct, so at most one other slot can now equal the reward. The
        // second match in index order gets a fresh candidate that differs from the reward. That
        // leaves the reward on exactly one slot, which may be the earlier match rather than
        // random_select.
        int overlapCnt = 0;
        for (int i = 0; i < TempList.Count; i++)
        {
          if (TempList[i].amount_val == net_item_dropVal && TempList[i].itemCode == net_item_code)
          {
            if (overlapCnt >= 1)
            {
              ChestGameItemUI temp = GetRandomItem();

              while (temp.itemCode == net_item_code && temp.amount_val == net_item_dropVal)
              {
                temp = GetRandomItem();
              }

              TempList[i].itemCode = temp.itemCode;
              TempList[i].amount_val = temp.amount_val;

              TownMaster.Instance.SetSpriteImage(ref ItemUIList[i].icon_sprite, TableManager.GetItemBase(TempList[i].itemCode).SpriteName, TableManager.GetItemBase(TempList[i].itemCode).AtlasName);
              ItemUIList[i].amount_label.text = TempList[i].amount_val.ToString();
              break;
            }

            overlapCnt++;
          }
        }

        // The reward view shows the same item and amount.
        TownMaster.Instance.SetSpriteImage(ref RewardIcon, TableManager.GetItemBase(net_item_code).SpriteName, TableManager.GetItemBase(net_item_code).AtlasName);

        RewardLabel.text = net_item_dropVal.ToString();
      }

      yield return null;
    }
  }
}
