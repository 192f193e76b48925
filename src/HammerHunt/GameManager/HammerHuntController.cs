/*
 * Runs one timed hammer minigame round: OnEnable builds mole queues for every hole, Enter plays a
 * countdown and then switches the status to PLAYING, and Update drives HoleUpdate each frame to
 * pop moles up, hide them and drain the timer. Taps reach Attack, which scores, shakes the camera
 * or takes time away, and AtkEvent spawns the matching effects. Status changes go through
 * ChangeGameStatus, which fires the OnGameStart and OnGameEnd delegates wired in Awake; start
 * sends a join request, and end shows the result panel, sends the reward request and starts an
 * auto close. The NFreeSV fields hold the timer and score, and the hole and mole lists are shared
 * by every method.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using HammerHunt.GameManager;
using TBL;
using TBL.WD_Minigame;
using WD_Format;
using WD_ProtocolTown;
using NFreeSV;
using PjwdPlugin.Scripts.Utility;
using System;
using WD_Define;

namespace HammerHunt.GameManager
{
	public class HammerHuntController : MonoBehaviour {
		
		public GameObject Obj_QuitMenu;
		public GameObject Obj_GameEnd;
		public GameObject Obj_Effect_MISS;
		public GameObject Obj_Effect_BOOM;
		public GameObject Obj_Effect_GOOD;
		public GameObject Obj_Effect_DIAMOND;
		public GameObject Obj_Effect_GREAT;
		public GameObject Obj_Diamond;
		public GameObject Debug_Obj_Label;
		public GameObject Debug_TimeLose_Object;

		public GameObject Obj_TimeOutWarning;
		public GameObject Obj_Ready_01_Prefab;
		public GameObject Obj_Ready_02_Prefab;
		public GameObject Obj_Ready_03_Prefab;
		public GameObject Obj_Ready_Go_Prefab;

		public GameObject Obj_End_SpritePrefab;
		public GameObject Obj_ReadyPanel;
		public UILabel Label_Ready;
		public float ready_panel_time;
		public float ready_goText_time;
		public float ready_readyText_time;


	
		public Camera GameCamera;
		public HammerHuntCamera HammerHunt_GameCamera;

		public HoleReadyInfo ReadyInfo;
		public HammerHuntCameraShakeInfo BoomShakeInfo;
		public HammerHuntCameraShakeInfo MissShakeInfo;

		/// <summary>
		/// Holds the AutoClose coroutine so that it starts at most once per result screen and can
		/// be stopped on retry, close or re-enable.
		/// </summary>
		private Coroutine threadContainer=null;
		public UICamera UICamera;
		public bool isDebugMode=false;
		public bool isSuscess=false;
		public MinigameSoundManager SoundManager=new MinigameSoundManager();
		public UI UI;
		public StageMaker stage;
		public List<MeshRenderer> List_Hide;

		/// <summary>
		/// Stays at STOP or PLAYING after ChangeGameStatus returns; START and END are only passed
		/// through on the way, so every check here compares against PLAYING or STOP.
		/// </summary>
		public HammerGame_STATUS GameStatus;
		/// <summary>
		/// Setting the timer clamps negatives to 0, syncs the shadow slider only for positive
		/// values, and refreshes the label, the slider and the warning. The slider fraction is time
		/// divided by the table PlayTime, so 30 left of a 60 second round gives 0.5. Below 5
		/// seconds the warning object is shown and the label turns red; otherwise the warning is
		/// hidden and the label is white.
		/// </summary>
		public float m_GameTime
		{
			set
			{
				if (value <= 0)
				{
					value = 0;
				}
				else
				{
					if (SSComponent != null)
						SSComponent.Sync();
				}

				gameTime.set(value);
				if (UI.Label_Timer != null)
				{
					UI.Label_Timer.text = TownMaster.Instance.SecondToViewTimeNormalFont(gameTime.get());
				}
				UI.Slider_Timer.sliderValue = gameTime.get() / TableManager.GetMiniGameManagerForType(WD_Define.MINIGAME_TYPE.MT_THIEF).PlayTime;
				if (m_GameTime < 5)
				{
					if (Obj_TimeOutWarning != null && Obj_TimeOutWarning.activeInHierarchy == false)
						Obj_TimeOutWarning.SetActive(true);
					UI.Label_Timer.color = Color.red;
				}
				else
				{
					if (Obj_TimeOutWarning != null && Obj_TimeOutWarning.activeInHierarchy == true)
						Obj_TimeOutWarning.SetActive(false);
					UI.Label_Timer.color = Color.white;

				}
			}
			get
			{
				return gameTime.get();
			}
		}
		/// <summary>
		/// Backing store for m_GameTime; the getter and setter both go through it.
		/// </summary>
		NFreeSVFloat gameTime=new NFreeSVFloat();
		/// <summary>
		/// Round score; CreateGame resets it to 0, and the result panel and reward request read it.
		/// </summary>
		public NFreeSVInt sv_gainPoint = new NFreeSVInt();
		/// <summary>
		/// Adds the given value to the score, shows the new total, then resets, enables and replays
		/// the label's scale tween so that each gain pulses the label once.
		/// </summary>
		public void PointUpdate( int addvalue=0)
		{
			sv_gainPoint.set( sv_gainPoint.get() +addvalue);
			UI.Label_Point.text = sv_gainPoint.get().ToString();
			UI.Label_Point.gameObject.GetComponent<TweenScale>().Reset();
			UI.Label_Point.gameObject.GetComponent<TweenScale>().enabled = true;
			UI.Label_Point.gameObject.GetComponent<TweenScale>().Play(true);
			SoundManager.Play(SoundCode.GET_CRYSTAL);
		}
		/// <summary>
		/// Linear search that returns the clip name of the first entry bound to the requested
		/// event, or null when that event was never registered.
		/// </summary>
		public string GetMoleAnimation(MoleObject obj, MoleAnimation anim)
		{
			for (int i = 0; i < obj.Animations.Count; i++)
			{
				if (obj.Animations[i].AnimationEvent == anim)
				{
					return obj.Animations[i].AnimationEventString;
				}
			}
			return null;
		}
		/// <summary>
		/// Fills each mole object's clip table with seven entries for its type, and only when the
		/// table is empty, so that repeated CreateGame calls do not add duplicates. Normal, Dia and
		/// Boomber use the same clip set with different suffixes; any other type is left untouched.
		/// </summary>
		public void SetMoleAnimation(ref List<MoleObject> moleList)
		{
			for (int i = 0; i < moleList.Count; i++)
			{
				switch (moleList[i].Type)
				{
					case MoleType.Normal:
						if (moleList[i].Animations.Count == 0)
						{
							moleList[i].Animations.Add(new Animation("CA_Molegame_Ready01_01", MoleAnimation.Ready));
							moleList[i].Animations.Add(new Animation("CA_Molegame_Start01_01", MoleAnimation.Start));
							moleList[i].Animations.Add(new Animation("CA_Molegame_Loop01_01", MoleAnimation.Idle));
							moleList[i].Animations.Add(new Animation("CA_Molegame_Loop02_01", MoleAnimation.Idle_Angry));
							moleList[i].Animations.Add(new Animation("CA_Molegame_Escape01_01", MoleAnimation.Escape_01));
							moleList[i].Animations.Add(new Animation("CA_Molegame_Escape02_01", MoleAnimation.Escape_02));
							moleList[i].Animations.Add(new Animation("CA_Molegame_Hit01_01", MoleAnimation.Hit01));
						}
						break;
					case MoleType.Dia:
						if (moleList[i].Animations.Count == 0)
						{
							moleList[i].Animations.Add(new Animation("CA_Molegame_Ready01_02", MoleAnimation.Ready));
							moleList[i].Animations.Add(new Animation("CA_Molegame_Start01_02", MoleAnimation.Start));
							moleList[i].Animations.Add(new Animation("CA_Molegame_Loop01_02", MoleAnimation.Idle));
							moleList[i].Animations.Add(new Animation("CA_Molegame_Loop02_02", MoleAnimation.Idle_Angry));
							moleList[i].Animations.Add(new Animation("CA_Molegame_Escape01_02", MoleAnimation.Escape_01));
							moleList[i].Animations.Add(new Animation("CA_Molegame_Escape02_02", MoleAnimation.Escape_02));
							moleList[i].Animations.Add(new Animation("CA_Molegame_Hit01_02", MoleAnimation.Hit01));
						}
						break;
					case MoleType.Boomber:
						if (moleList[i].Animations.Count == 0)
						{
							moleList[i].Animations.Add(new Animation("CA_Molegame_Ready01_03", MoleAnimation.Ready));
							moleList[i].Animations.Add(new Animation("CA_Molegame_Start01_03", MoleAnimation.Start));
							moleList[i].Animations.Add(new Animation("CA_Molegame_Loop01_03", MoleAnimation.Idle));
							moleList[i].Animations.Add(new Animation("CA_Molegame_Loop02_03", MoleAnimation.Idle_Angry));
							moleList[i].Animations.Add(new Animation("CA_Molegame_Escape01_03", MoleAnimation.Escape_01));
							moleList[i].Animations.Add(new Animation("CA_Molegame_Escape02_03", MoleAnimation.Escape_02));
							moleList[i].Animations.Add(new Animation("CA_Molegame_Hit01_03", MoleAnimation.Hit01));
						}
						break;
				}
			}
		}
		/// <summary>
		/// Deactivates every mole object in every hole, whatever its queue holds.
		/// </summary>
		void AllObjectDisbled()
		{
			for (int i = 0; i < HoleList.Count; i++)
			{
				for (int j = 0; j < HoleList[i].List_MoleObj.Count; j++)
				{
					HoleList[i].List_MoleObj[j].Mole_Obj.SetActive(false);
				}
			}
		}
		/// <summary>
		/// End-of-round sequence: shows the end sprite and stops the BGM, waits 3 seconds, then
		/// shows the result panel. It starts the 10 second auto close unless one is already
		/// running, sends the reward with the current score, and fills in the score and retry cost
		/// labels.
		/// </summary>
		IEnumerator GameEndPanel_Show()
		{
			if (Obj_End_SpritePrefab != null)
				Obj_End_SpritePrefab.SetActive(true);

			SoundEffectModule.StopBGM();

			yield return new WaitForSeconds(3);
			Obj_End_SpritePrefab.SetActive(false);
			Obj_TimeOutWarning.SetActive(false);
			UI.ResultObj.SetActive(true);

			if (threadContainer == null)
			{
				threadContainer = StartCoroutine(AutoClose(10));
			}


			ReqReward(false);
			UI.ResultLabel.text = sv_gainPoint.get().ToString();

			UI.Label_RetryPoint.text = TableManager.GetMiniGameManagerForType(WD_Define.MINIGAME_TYPE.MT_THIEF).Gauge.ToString();

		}
		/// <summary>
		/// Counts down one second at a time and writes the remaining seconds into the table string
		/// in place of %1. For time 10 the label reads 10, 9 and so on down to 1, and then
		/// GameClose runs.
		/// </summary>
		IEnumerator AutoClose(int time)
		{
			int i = time;
			for(; i > 0; i--)
			{
				UI.ResultTimeoutLabel.text = TableManager.GetETCString(350002910).Replace("%1", i.ToString());
				yield return new WaitForSeconds(1f);
			}
			GameClose();
		}
		void GameEndPanel_Hide()
		{
			UI.ResultObj.SetActive(false);
		}
		public MiniGameView _MiniGameView;
		/// <summary>
		/// Each activation restarts the round: the timer colour and result panel are reset, then
		/// InitGame builds the queues and starts Enter, and any AutoClose left over from the last
		/// result screen is stopped.
		/// </summary>
		void OnEnable()
		{
			UI.Label_Timer.color = Color.white;
			GameEndPanel_Hide();
			InitGame();
			if (threadContainer != null)
			{
				StopCoroutine(threadContainer);
				threadContainer = null;
			}
		}
		/// <summary>
		/// Bound to OnGameEnd in Awake, so it runs each time the status passes through END. It
		/// leaves zoom mode, closes the quit menu, sends the front moles away and starts the result
		/// sequence.
		/// </summary>
		void OnEnd()
		{
			SoundManager.Play(SoundCode.TIME_OVER);
			HammerHunt_GameCamera.isZoomMode = false;
			GameEndUI_Close();
			EscapeAll();
			StartCoroutine(GameEndPanel_Show());
			Obj_TimeOutWarning.SetActive(false);
		}
		/// <summary>
		/// Restarts only when TownMaster exists and either the view reports enough minigame points
		/// or the remaining thief time is 0. Restarting removes two back-button entries and re-runs
		/// OnEnable. Otherwise the game closes without a reward request, and the no-point window
		/// opens with a back-button entry to close it.
		/// </summary>
		void Retry()
		{
			if (TownMaster.Instance != null && (_MiniGameView.CheckMiniGamePoint(WD_Define.MINIGAME_TYPE.MT_THIEF) || MiniGameView.thief_reaminTime == 0))
			{
				BackButtonManager.Instance.DeleteBackMessage();
				BackButtonManager.Instance.DeleteBackMessage();
				if (threadContainer != null)
				{
					StopCoroutine(threadContainer);
					threadContainer = null;
				}
				OnEnable();
			}
			else
			{
				if (threadContainer != null)
				{
					StopCoroutine(threadContainer);
					threadContainer = null;
				}
				GameCloseNoReq();
				GameEndPanel_Hide();
				_MiniGameView.Obj_NoMinigamePointWindow.SetActive(true);
				BackButtonManager.Instance.AddBackMessage(_MiniGameView.gameObject, "CloseNoMinigamePointWindow");
			}
			
		}

		/// <summary>
		/// Sends the round end request through the async socket with send, receive and error
		/// delegates. A normal end reports the score cast to short; isAbsoluteQuit reports 0. Only
		/// an ACK for a normal end logs the play with the score. A NAK and an error both produce no
		/// action.
		/// </summary>
		void ReqReward(bool isAbsoluteQuit = false)
		{
			AsyncSocketBase.Send_Process SendProc = null;
			AsyncSocketBase.Recv_Process RecvProc = null;
			AsyncSocketBase.Error_Process ErrorProc = null;
			SendProc = delegate (AsyncSocketBase.Recv_Process recv_proc)
			{
				WD_ProtocolTown.CGS_MINIGAME_END_THIEF_REQ sendData = WD_ProtocolTown.CGS_MINIGAME_END_THIEF_REQ.CreateInstance();
				sendData.m_nRewardPoint = (short)sv_gainPoint.get();
				if (isAbsoluteQuit)
				{
					sendData.m_nRewardPoint = 0;
				}

				AsyncSocket.Instance.Send(sendData, recv_proc);
			};

			RecvProc = delegate (object protocol)
			{
				ReaL.Protocol ackProtocol = (ReaL.Protocol)protocol;

				if (ackProtocol.repository_id().Equals("WD_ProtocolTown.GSC_MINIGAME_END_THIEF_ACK"))
				{
					WD_ProtocolTown.GSC_MINIGAME_END_THIEF_ACK recvData = ackProtocol as WD_ProtocolTown.GSC_MINIGAME_END_THIEF_ACK;

					if (!isAbsoluteQuit)
					{
						PjwdLogUtility.PlayMinigame(1, 0, 0, 0, 0, sv_gainPoint.get());
					}
				}

				if (ackProtocol.repository_id().Equals("WD_ProtocolTown.GSC_MINIGAME_END_THIEF_NAK"))
				{
					// NAK
					WD_ProtocolTown.GSC_MINIGAME_END_THIEF_NAK recvData = ackProtocol as WD_ProtocolTown.GSC_MINIGAME_END_THIEF_NAK;
				}
			};

			ErrorProc = delegate (System.Exception error)
			{
			};
			AsyncSocket.Instance.AsyncProcess(SendProc, RecvProc, ErrorProc);
		}
		/// <summary>
		/// Sends the round start request. The use type is 0 when the remaining thief time is 0 and
		/// 1 otherwise, and reqNum keeps it for the receive delegate.
		/// </summary>
		void ReqJoin()
		{
			AsyncSocketBase.Send_Process SendProc = null;
			AsyncSocketBase.Recv_Process RecvProc = null;
			AsyncSocketBase.Error_Process ErrorProc = null;
			int reqNum=0;
			SendProc = delegate (AsyncSocketBase.Recv_Process recv_proc)

			{
				WD_ProtocolTown.CGS_MINIGAME_START_THIEF_REQ sendData = WD_ProtocolTown.CGS_MINIGAME_START_THIEF_REQ.CreateInstance();
				if(MiniGameView.thief_reaminTime==0)
				{
					sendData.m_byUseType = 0;
				}
				else
				{
					sendData.m_byUseType = 1;
				}
				reqNum = sendData.m_byUseType;
					AsyncSocket.Instance.Send(sendData, recv_proc);
			};

			RecvProc = delegate (object protocol)
			{
				ReaL.Protocol ackProtocol = (ReaL.Protocol)protocol;

				if (ackProtocol.repository_id().Equals("WD_ProtocolTown.GSC_MINIGAME_START_THIEF_ACK"))
				{
					WD_ProtocolTown.GSC_MINIGAME_START_THIEF_ACK recvData = ackProtocol as WD_ProtocolTown.GSC_MINIGAME_START_THIEF_ACK;

					// On ACK the quest counter advances by one and the stored minigame point total
					// is replaced with the server value.
					QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_MINIGAME_AMOUNT, 0, 1);

					UserDataManager.Instance.SetMiniGamePoint(recvData.m_nTotMiniGamePoint);

					// Only a type 0 start resets the remaining seconds to the table FreeTime and
					// stamps the start time with realtimeSinceStartup.
					if (reqNum == 0)
					{
						UserDataManager.Instance.MyCommunityInfo.m_nThiefRemainSec = TableManager.GetMiniGameManagerForType(WD_Define.MINIGAME_TYPE.MT_THIEF).FreeTime;
						GlobalData.Instance.MinigameThief_StartTime = Time.realtimeSinceStartup;
					}
					

					_MiniGameView.MiniGamePointUpdate();
				}

				if (ackProtocol.repository_id().Equals("WD_ProtocolTown.GSC_MINIGAME_START_THIEF_NAK"))
				{
					// NAK
					WD_ProtocolTown.GSC_MINIGAME_START_THIEF_NAK recvData = ackProtocol as WD_ProtocolTown.GSC_MINIGAME_START_THIEF_NAK;
					// A refused start ends the round at once through the normal END path.
					ChangeGameStatus(HammerGame_STATUS.END);
				}
			};

			ErrorProc = delegate (Exception error)
			{
			};
			AsyncSocket.Instance.AsyncProcess(SendProc, RecvProc, ErrorProc);
		}
		/// <summary>
		/// Opens the quit menu, but only while the status is PLAYING.
		/// </summary>
		void GameEndUI_Open()
		{
			if (GameStatus != HammerGame_STATUS.PLAYING)
				return;
			Obj_QuitMenu.SetActive(true);
		}
		/// <summary>
		/// Turns off the skinned mesh renderers of the object that matches the front mole of each
		/// non-empty hole; MoleRendererOn below turns the same set back on.
		/// </summary>
		void MoleRendererOFF()
		{
			List<MoleObject> moleList = GetAllFirstObj();

			for (int i = 0; i < moleList.Count; i++)
			{
				SkinnedMeshRenderer[] mesh = moleList[i].Mole_Obj.GetComponentsInChildren<SkinnedMeshRenderer>();
				for (int j = 0; j < mesh.Length; j++)
				{
					mesh[j].enabled = false;
				}
			}
		}
		void MoleRendererOn()
		{
			List<MoleObject> moleList = GetAllFirstObj();

			for (int i = 0; i < moleList.Count; i++)
			{
				SkinnedMeshRenderer[] mesh = moleList[i].Mole_Obj.GetComponentsInChildren<SkinnedMeshRenderer>();
				for (int j = 0; j < mesh.Length; j++)
				{
					mesh[j].enabled = true;
				}
			}
		}
		void GameEndUI_Close()
		{
			Obj_QuitMenu.SetActive(false);
		}
		/// <summary>
		/// Destroys effect instances left under each hole's effect node, then activates this
		/// object, which triggers OnEnable.
		/// </summary>
		void GameOpen()
		{
			for (int i = 0; i < HoleList.Count; i++)
			{
				EffectData[] effects = HoleList[i].EffectNode.GetComponentsInChildren<EffectData>();
				for (int j = 0; j < effects.Length; j++)
				{
					GameObject.Destroy(effects[j].gameObject);
				}
			}
			this.gameObject.SetActive(true);
		}
		/// <summary>
		/// Full close: it restores the town BGM and the zoomed-out camera size, hides all moles,
		/// sets STOP, and turns the renderers back on. It then sends the end request with
		/// isAbsoluteQuit set, so that request reports 0 points. Finally it stops the auto close,
		/// deactivates the object and releases the back-button lock.
		/// </summary>
		private void GameClose()
		{
			BGMManager.ChangeBGM(BGMType.Town);
			HammerHunt_GameCamera.camera.orthographicSize = HammerHunt_GameCamera._out;
			AllObjectDisbled();
			GameStatus = HammerGame_STATUS.STOP;
			Obj_QuitMenu.SetActive(false);
			MoleRendererOn();
			ReqReward(true);
			if (threadContainer != null)
			{
				StopCoroutine(threadContainer);
				threadContainer = null;
			}
			this.gameObject.SetActive(false);
			GlobalData.Instance.BackButtonLock = false;
		}
		/// <summary>
		/// Same teardown as GameClose, minus the end request, the coroutine stop and the
		/// back-button unlock.
		/// </summary>
		private void GameCloseNoReq()
		{
			BGMManager.ChangeBGM(BGMType.Town);
			HammerHunt_GameCamera.camera.orthographicSize = HammerHunt_GameCamera._out;
			AllObjectDisbled();
			GameStatus = HammerGame_STATUS.STOP;
			Obj_QuitMenu.SetActive(false);
			MoleRendererOn();
			this.gameObject.SetActive(false);
		}
		/// <summary>
		/// For each queued front mole, it takes the hole at the same list position, finds that
		/// hole's object of the mole's type, and plays its Escape_01 clip.
		/// </summary>
		void EscapeAll()
		{
			if (GetAllFirst().Count != 0)
			{
				for (int i = 0; i < GetAllFirst().Count; i++)
				{
					FindMoleObjectForType(HoleList[i].List_MoleObj, GetAllFirst()[i].Type).Mole_Animation.Play(FindMoleObjectForType(HoleList[i].List_MoleObj, GetAllFirst()[i].Type).GetMoleAnimation(MoleAnimation.Escape_01));
				}
			}
		}
		/// <summary>
		/// Intro pop-up run by Enter: for each entry in ReadyInfo.resort_hole, it activates that
		/// hole's object of ReadyInfo.type[i], plays Ready and waits ReadyInfo.delay[i] seconds.
		/// type and delay must be at least as long as resort_hole. The ready sound plays on even
		/// indices, which already include 0.
		/// </summary>
		IEnumerator ReadyAll()
		{
			if (GetAllFirst().Count != 0)
			{
				for (int i = 0; i < ReadyInfo.resort_hole.Length; i++)
				{
					if (i % 2 == 0 || i == 0)
						SoundManager.Play(SoundCode.HAMMER_READY01);
					MoleObject obj = FindMoleObjectForType(HoleList[ReadyInfo.resort_hole[i]].List_MoleObj, ReadyInfo.type[i]);
					obj.Mole_Obj.SetActive(true);
					obj.Mole_Animation.Play(GetMoleAnimation(obj, MoleAnimation.Ready));
					yield return new WaitForSeconds(ReadyInfo.delay[i]);
				}
			}
		}
		/// <summary>
		/// Bound to OnGameStart, so the start request goes out when the countdown finishes.
		/// </summary>
		void OnStart()
		{
			ReqJoin();
		}
		/// <summary>
		/// Wires the status callbacks once per component; ChangeGameStatus invokes them without a
		/// null check.
		/// </summary>
		private void Awake()
		{
			OnGameEnd += OnEnd;
			OnGameStart += OnStart;
		}
		/// <summary>
		/// The miss penalty is read from the table before the round is built, so each restart picks
		/// up the current value.
		/// </summary>
		void InitGame()
		{
			MissLostTime = TableManager.GetHammerHuntMissTime();
			CreateGame();
			StartCoroutine(Enter());
		}

		public delegate void GameEnd();
		public delegate void GameStart();

		public GameEnd OnGameEnd;
		public GameStart OnGameStart;

		/// <summary>
		/// Whole seconds taken off the timer by every miss in Attack; InitGame sets it.
		/// </summary>
		[SerializeField]
		private int MissLostTime = 0;
		/// <summary>
		/// Each Hole holds a queue of Mole data (List_MoleList), whose index 0 is the active mole,
		/// and a set of MoleObject scene objects, one per type, that the queue entries are drawn
		/// with.
		/// </summary>
		public List<Hole> HoleList=new List<Hole>();
		/// <summary>
		/// START fires OnGameStart and then recurses to settle on PLAYING; END fires OnGameEnd and
		/// then settles on STOP. Any other value is stored directly.
		/// </summary>
		private void ChangeGameStatus(HammerGame_STATUS status)
		{
			if (status == HammerGame_STATUS.END)
			{
				OnGameEnd();
				ChangeGameStatus(HammerGame_STATUS.STOP);
				return;
			}
			else if (status == HammerGame_STATUS.START)
			{
				OnGameStart();
				ChangeGameStatus(HammerGame_STATUS.PLAYING);
				return;
			}
			else
			{
				GameStatus = status;
			}

		}
		void Update()
		{
			HoleUpdate();
		}
		/// <summary>
		/// Auto-attacks the front mole of each hole once it is shown, alive, Normal or Dia, and has
		/// been up for more than 0.2 seconds. It passes the parent of the mole object because
		/// Attack reads the hole index from HammerHuntIndexer on that object.
		/// </summary>
		void Auto()
		{
			if (HoleList.Count != 0)
			{
				if (GameStatus == HammerGame_STATUS.PLAYING)
				{
					for (int i = 0; i < HoleList.Count; i++)
					{
						if (HoleList[i].List_MoleList.Count != 0)
						{
							if (HoleList[i].List_MoleList[0].isShow == true && HoleList[i].List_MoleList[0].isDead == false)
							{
								if (HoleList[i].List_MoleList[0].Type == MoleType.Dia || HoleList[i].List_MoleList[0].Type == MoleType.Normal)
								{
									if (HoleList[i].List_MoleList[0].ShowAfterTime > 0.2)
									{
										Attack(HoleList[i].List_MoleObj[0].Mole_Obj.transform.parent.gameObject);
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Countdown timeline: wait 0.5 seconds, show the ready panel and zoom in, wait 0.25
		/// seconds and start ReadyAll alongside. Then show 01, 02, 03 and Go 0.8 seconds apart,
		/// each with a sound, and after the final 0.8 seconds start the game. The round therefore
		/// starts about 3.95 seconds after Enter begins.
		/// </summary>
		public IEnumerator Enter()
		{

			yield return new WaitForSeconds(0.5f);
			Obj_ReadyPanel.SetActive(true);
			HammerHunt_GameCamera.isZoomMode = true;
			yield return new WaitForSeconds(0.25f);
			StartCoroutine(ReadyAll());

			Obj_Ready_01_Prefab.SetActive(true);
			SoundManager.Play(SoundCode.COUNT_DOWN);

			yield return new WaitForSeconds(0.8f);
			Obj_Ready_02_Prefab.SetActive(true);
			SoundManager.Play(SoundCode.COUNT_DOWN);
			yield return new WaitForSeconds(0.8f);
			Obj_Ready_03_Prefab.SetActive(true);
			SoundManager.Play(SoundCode.COUNT_DOWN);
			yield return new WaitForSeconds(0.8f);
			Obj_Ready_Go_Prefab.SetActive(true);
			SoundManager.Play(SoundCode.TIME_OVER);
			yield return new WaitForSeconds(0.8f);
			ForceGameStart();


		}
		/// <summary>
		/// Optional shadow slider; the timer setter and both time-loss methods check it for null
		/// before use.
		/// </summary>
		public SliderShadow SSComponent;
		public void CreateGame()
		{
			BGMManager.ChangeBGM(BGMType.Minigame_HammerHunt, true);
			sv_gainPoint.set(0);
			UI.Label_Point.text = "0";
			// Setting the timer through the property also refreshes the label, slider and warning
			// state for the new round.
			m_GameTime = TableManager.GetMiniGameManagerForType(WD_Define.MINIGAME_TYPE.MT_THIEF).PlayTime;
			for (int i = 0; i < HoleList.Count; i++)
			{
				// The int overload of Range excludes its maximum, so each hole waits a whole 0 to
				// 4 seconds before its first mole.
				HoleList[i].StartTime = UnityEngine.Random.Range(0, 5);
				HoleList[i].List_MoleList.Clear();
			}

			// Builds every hole's queue wave by wave: for each entry in the thief table list, each
			// hole appends its own random mole list for that wave. With 3 waves and 9 holes, each
			// hole gets three appended batches, in wave order.
			for (int i = 0; i < MiniGameThiefManager.list.Count; i++)
			{

				List<Mole> arrList = new List<Mole>();
				for (int holeNum = 0; holeNum < HoleList.Count; holeNum++)
				{
					arrList.Clear();

					arrList = stage.GetRandomMoleList(i);

					foreach (Mole mole in arrList)
					{
						HoleList[holeNum].List_MoleList.Add(mole);
					}
				}
			}
			for (int i = 0; i < HoleList.Count; i++)
			{
				SetMoleAnimation(ref HoleList[i].List_MoleObj);
			}

		}
		/// <summary>
		/// Returns true when no hole has a queued mole, including when there are no holes;
		/// HoleUpdate then ends the round.
		/// </summary>
		public bool RoundCheck(ref List<Hole> holeList)
		{
			int isEmpty = 0;
			for (int i = 0; i < holeList.Count; i++)
			{
				if (holeList[i].List_MoleList.Count == 0)
				{
					isEmpty++;
				}
			}
			if (isEmpty == holeList.Count)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Marks the mole shown only once. A mole already dead stays hidden, while a live one is
		/// activated with its Start clip and start sound.
		/// </summary>
		public void Show(Mole mole, MoleObject moleObj)
		{
			if (mole.isShow == false)
			{
				mole.isShow = true;
				if (mole.isDead == false)
				{
					SoundManager.Play(SoundCode.HAMMER_START01);
					moleObj.Mole_Obj.SetActive(true);
					moleObj.Mole_Animation.Play(moleObj.GetMoleAnimation(MoleAnimation.Start));
				}
			}
		}
		/// <summary>
		/// Plays Idle once per mole while it is shown and alive; isIdle guards against restarting
		/// the clip every frame.
		/// </summary>
		public void IdleMode(Mole mole, MoleObject moleObj)
		{
			if (mole.isShow == true && mole.isDead == false && mole.isIdle==false)
			{
				mole.isIdle = true;
				moleObj.Mole_Animation.Play(moleObj.GetMoleAnimation(MoleAnimation.Idle));
			}
		}
		/// <summary>
		/// Same once-only guard as IdleMode, using isAngryMode and the Idle_Angry clip.
		/// </summary>
		public void AngryMode(Mole mole, MoleObject moleObj)
		{
			if (mole.isShow == true && mole.isDead == false && mole.isAngryMode == false)
			{
				mole.isAngryMode = true;
				moleObj.Mole_Animation.Play(moleObj.GetMoleAnimation(MoleAnimation.Idle_Angry));
			}
		}
		/// <summary>
		/// Spawns a "+N" label under the UI camera at the hole's point node and tweens it 60 units
		/// up.
		/// </summary>
		void ShowPoint( int index, int point)
		{
			GameObject obj = Instantiate(Debug_Obj_Label) as GameObject;
			obj.transform.SetParent(UICamera.transform, false);
			obj.GetComponent<UILabel>().text = "+" + point.ToString();
			obj.GetComponent<TweenPosition>().from = UI.PointNode[index].localPosition;
			obj.GetComponent<TweenPosition>().to = UI.PointNode[index].localPosition + Vector3.up * 60;
			obj.SetActive(true);
			obj.GetComponent<TweenPosition>().Play(true);
		}
		/// <summary>
		/// Same floating effect using the time-loss prefab, whose text label is its second child.
		/// </summary>
		void ShowPoint2(int index, int point)
		{
			GameObject obj = Instantiate(Debug_TimeLose_Object) as GameObject;
			obj.transform.SetParent(UICamera.transform, false);
			obj.transform.GetChild(1).GetComponent<UILabel>().text = "+" + point.ToString();
			obj.GetComponent<TweenPosition>().from = UI.PointNode[index].localPosition;
			obj.GetComponent<TweenPosition>().to = UI.PointNode[index].localPosition + Vector3.up * 60;
			obj.SetActive(true);
			obj.GetComponent<TweenPosition>().Play(true);
		}

		/// <summary>
		/// Variant of Show without the start sound.
		/// </summary>
		public void Show(MoleObject moleObj, Mole mole)
		{
			if (mole.isShow == false)
			{
				mole.isShow = true;
				if (mole.isDead == false)
				{
					moleObj.Mole_Obj.SetActive(true);
					moleObj.Mole_Animation.Play(moleObj.GetMoleAnimation(MoleAnimation.Start));
				}
			}
		}

		/// <summary>
		/// Plays one randomly chosen escape clip, Escape_01 or Escape_02, once per mole while it is
		/// shown and alive; isHideAnimating stops the clip restarting each frame.
		/// </summary>
		public void Hide(Mole mole, MoleObject moleObj)
		{
			if (mole.isShow == true && mole.isDead == false && mole.isHideAnimating == false)
			{
				SoundManager.Play(SoundCode.HAMMER_ESCAPE01);
				MoleAnimation MA = (UnityEngine.Random.Range(0, 2) == 1 ? MoleAnimation.Escape_01 : MoleAnimation.Escape_02);
				moleObj.Mole_Animation.Play(moleObj.GetMoleAnimation(MA));
				mole.isHideAnimating = true;
			}
		}

		/// <summary>
		/// Variant with no once-only guard: the escape sound plays whenever the mole is shown, and
		/// Escape_01 only when it is alive.
		/// </summary>
		public void Hide(MoleObject moleObj, Mole mole)
		{
			if (mole.isShow == true)
			{
				SoundManager.Play(SoundCode.HAMMER_ESCAPE01);
				if (mole.isDead == false)
					moleObj.Mole_Animation.Play(moleObj.GetMoleAnimation(MoleAnimation.Escape_01));
			}
		}
		/// <summary>
		/// Subtracts the time through the property, so the result is clamped at 0 and the display
		/// is updated, then starts the shadow slider animation.
		/// </summary>
		public void LoseTime_Value(float time)
		{
			m_GameTime -= time;
			if (SSComponent != null)
			{
				SSComponent.StartShadowSlider();
			}
		}
		/// <summary>
		/// Subtracts the table LostTime for this mole index, for example 10 left minus LostTime 3
		/// leaves 7. It returns false, and changes nothing, when the index is missing from the
		/// table.
		/// </summary>
		public bool LoseTime(int index)
		{
			if (MiniGameThief.map.ContainsKey(index))
			{
				m_GameTime -= MiniGameThief.map[index].LostTime;
				if (SSComponent != null)
				{
					SSComponent.StartShadowSlider();
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// Effect and sound layer for a hit result; it does nothing once the timer is negative or
		/// the status is END or STOP. Every effect is parented to the hole's effect node at zero
		/// local offset.
		/// </summary>
		public void AtkEvent(HammerGame_HIT_MESSAGE msg,int index,int addtional_value=0)
		{
			if (gameTime.get() < 0)
				return;
			if (GameStatus == HammerGame_STATUS.END || GameStatus == HammerGame_STATUS.STOP)
			{
				return;
			}
			GameObject obj=null;
			switch (msg)
			{
				case HammerGame_HIT_MESSAGE.UNKNOWN_FAILED:

					break;
				case HammerGame_HIT_MESSAGE.BOOM:

					obj = Instantiate(Obj_Effect_BOOM, HoleList[index].EffectNode.position, Quaternion.identity) as GameObject;
					obj.transform.SetParent(HoleList[index].EffectNode, false);
					obj.transform.localPosition = Vector3.zero;
					SoundManager.Play(SoundCode.TOUCH_ATK_BOOM);
					break;
				case HammerGame_HIT_MESSAGE.MISS:

					obj = Instantiate(Obj_Effect_MISS, HoleList[index].EffectNode.position, Quaternion.identity) as GameObject;
					obj.transform.SetParent(HoleList[index].EffectNode, false);
					obj.transform.localPosition = Vector3.zero;
					SoundManager.Play(SoundCode.TOUCH_ATK_MISS);
					break;
				case HammerGame_HIT_MESSAGE.SUSCCESS:
					// A success spawns the hit effect and also a diamond at the hole's point node.
					// HammerHuntMagnet gets the UI target, this controller and the gained value;
					// obj is reused for the second instance.
					obj = Instantiate(Obj_Effect_GOOD, HoleList[index].EffectNode.position, Quaternion.identity) as GameObject;
					obj.transform.SetParent(HoleList[index].EffectNode, false);
					obj.transform.localPosition = Vector3.zero;

					obj = Instantiate(Obj_Diamond) as GameObject;

					obj.transform.SetParent(UI.PointNode[index].parent, false);
					obj.transform.localPosition = UI.PointNode[index].localPosition;
					obj.GetComponent<HammerHuntMagnet>().Target = UI.DiamondNode;
					obj.GetComponent<HammerHuntMagnet>().Controller = this;
					obj.GetComponent<HammerHuntMagnet>().add_value = addtional_value;
					SoundManager.Play(SoundCode.TOUCH_ATK_SCSS);
					break;
				case HammerGame_HIT_MESSAGE.DIA:
					obj = Instantiate(Obj_Effect_GREAT, HoleList[index].EffectNode.position, Quaternion.identity) as GameObject;
					obj.transform.SetParent(HoleList[index].EffectNode, false);
					obj.transform.localPosition = Vector3.zero;


					obj = Instantiate(Obj_Diamond) as GameObject;


					obj.transform.SetParent(UI.PointNode[index].parent, false);
					obj.transform.localPosition = UI.PointNode[index].localPosition;
					obj.GetComponent<HammerHuntMagnet>().Target = UI.DiamondNode;
					obj.GetComponent<HammerHuntMagnet>().Controller = this;


					obj.GetComponent<HammerHuntMagnet>().add_value = addtional_value;
					SoundManager.Play(SoundCode.TOUCH_ATK_SCSS);
					break;
				default:break;
			}
		}
		//HIT
		public HammerGame_HIT_MESSAGE Attack(GameObject obj)
		{
			// Hit resolution: taps outside PLAYING are rejected before any index lookup. The hole
			// index comes from HammerHuntIndexer on the tapped object, and only the front mole of
			// that hole is judged.
			if (GameStatus != HammerGame_STATUS.PLAYING)
			{
				return HammerGame_HIT_MESSAGE.UNKNOWN_FAILED;
			}

			int index = obj.GetComponent<HammerHuntIndexer>().Key;
			if (HoleList[index].List_MoleList.Count == 0)
			{
				AtkEvent(HammerGame_HIT_MESSAGE.UNKNOWN_FAILED, index, 0);
				return HammerGame_HIT_MESSAGE.UNKNOWN_FAILED;
			}
			Mole mole = HoleList[index].List_MoleList[0];
			MoleObject obj_mole = FindMoleObjectForType(HoleList[index].List_MoleObj, mole.Type);

			// A front mole whose time has run out counts as a miss: miss shake plus MissLostTime
			// off the clock, for example 20 minus 2 leaves 18.
			if (mole.Time < 0)
			{
				HammerHunt_GameCamera.shakeInfo = MissShakeInfo;
				LoseTime_Value(MissLostTime);

				AtkEvent(HammerGame_HIT_MESSAGE.MISS, index, 0);
				return HammerGame_HIT_MESSAGE.MISS;
				
			}
			if (mole.isDead == true)
			{
				HammerHunt_GameCamera.shakeInfo = MissShakeInfo;
				LoseTime_Value(MissLostTime);

				AtkEvent(HammerGame_HIT_MESSAGE.MISS, index, 0);
				return HammerGame_HIT_MESSAGE.MISS;
			}
			// A Boomber counts as hit whether or not it is shown yet and costs its table time.
			// Normal and Dia moles score only while shown; a hidden one falls through to the miss
			// below.
			if (mole.isDead == false)
			{
				if (mole.Type == MoleType.Boomber)
				{
					HammerHunt_GameCamera.shakeInfo = BoomShakeInfo;
					mole.isDead = true;
					obj_mole.Mole_Animation.Play(obj_mole.GetMoleAnimation(MoleAnimation.Hit01));
					LoseTime(mole.Index);
					AtkEvent(HammerGame_HIT_MESSAGE.BOOM, index, 0);
					return HammerGame_HIT_MESSAGE.BOOM;
				}
				else if (mole.Type == MoleType.Normal && mole.isShow == true)
				{
					mole.isDead = true;
					obj_mole.Mole_Animation.Play(obj_mole.GetMoleAnimation(MoleAnimation.Hit01));
					ShowPoint(index, mole.GainValue);
					AtkEvent(HammerGame_HIT_MESSAGE.SUSCCESS, index, mole.GainValue);
					return HammerGame_HIT_MESSAGE.SUSCCESS;
				}
				else if (mole.Type == MoleType.Dia && mole.isShow == true)
				{
					mole.isDead = true;
					obj_mole.Mole_Animation.Play(obj_mole.GetMoleAnimation(MoleAnimation.Hit01));
					ShowPoint(index, mole.GainValue);
					AtkEvent(HammerGame_HIT_MESSAGE.DIA, index, mole.GainValue);
					return HammerGame_HIT_MESSAGE.DIA;
				}
			}

			HammerHunt_GameCamera.shakeInfo = MissShakeInfo;
			LoseTime_Value(MissLostTime);

			AtkEvent(HammerGame_HIT_MESSAGE.MISS, index, 0);
			return HammerGame_HIT_MESSAGE.MISS;
		}
		/// <summary>
		/// Hides all countdown objects and the ready panel, then goes through START, which sends
		/// the join request and settles on PLAYING.
		/// </summary>
		public void ForceGameStart()
		{
			Obj_Ready_01_Prefab.SetActive(false);
			Obj_Ready_02_Prefab.SetActive(false);
			Obj_Ready_03_Prefab.SetActive(false);
			Obj_Ready_Go_Prefab.SetActive(false);
			Obj_ReadyPanel.SetActive(false);
			ChangeGameStatus(HammerGame_STATUS.START);
		}
		/// <summary>
		/// Ends the round through the END callbacks and then plays the escape clips a second time,
		/// after OnEnd has already called EscapeAll.
		/// </summary>
		public void ForceGameStop()
		{
			ChangeGameStatus(HammerGame_STATUS.END);
			EscapeAll();
		}
		/// <summary>
		/// Returns the front mole of each non-empty hole, so its indices do not line up with
		/// HoleList when a hole is empty.
		/// </summary>
		public List<Mole> GetAllFirst()
		{
			List<Mole> list = new List<Mole>();
			for (int i = 0; i < HoleList.Count; i++)
			{
				if (HoleList[i].List_MoleList.Count != 0)
				{
					list.Add(HoleList[i].List_MoleList[0]);
				}
			}
			return list;
		}
		public List<MoleObject> GetAllFirstObj()
		{
			List<MoleObject> list = new List<MoleObject>();
			for (int i = 0; i < HoleList.Count; i++)
			{
				if (HoleList[i].List_MoleList.Count != 0)
				{
					list.Add(FindMoleObjectForType(HoleList[i].List_MoleObj, HoleList[i].List_MoleList[0].Type));
				}
			}
			return list;
		}

		/// <summary>
		/// Returns the first object of the requested type, and falls back to the first object when
		/// none matches, so the list must not be empty.
		/// </summary>
		public MoleObject FindMoleObjectForType(List<MoleObject> moleList, MoleType Type)
		{
			for (int i = 0; i < moleList.Count; i++)
			{
				if (moleList[i].Type == Type)
				{
					return moleList[i];
				}
			}
			return moleList[0];
		}
		/// <summary>
		/// Looks only in hole 0, which serves as the template for clip lengths; it returns null
		/// when no object of the type exists there.
		/// </summary>
		public MoleObject GetCurObj(Mole mole)
		{
			for (int i = 0; i < HoleList[0].List_MoleObj.Count; i++)
			{
				if (HoleList[0].List_MoleObj[i].Type == mole.Type)
				{
					return HoleList[0].List_MoleObj[i];
				}
			}
			return null;
		}
		public MoleObject FindMoleObjectForType(MoleType Type)
		{
			for (int i = 0; i < HoleList[0].List_MoleObj.Count; i++)
			{
				if (HoleList[0].List_MoleObj[i].Type == Type)
				{
					return HoleList[0].List_MoleObj[i];
				}
			}
			return null;
		}
		/// <summary>
		/// Per-frame round step, run only while PLAYING: the round ends when every queue is empty
		/// or the timer reaches 0, and otherwise the timer drains by deltaTime. Each hole counts
		/// down its StartTime first and then works only on its front mole, because every branch
		/// except removal breaks out of the inner loop.
		/// </summary>
		public void HoleUpdate()
		{
			if (GameStatus != HammerGame_STATUS.PLAYING)
			{
				
				return;
			}
			
			if (!RoundCheck(ref HoleList))
			{
				if (m_GameTime > 0)
				{
					m_GameTime -= UnityEngine.Time.deltaTime;

				}
				else
				{
					if (GameStatus == HammerGame_STATUS.PLAYING)
					{
						ChangeGameStatus(HammerGame_STATUS.END);
					}
					return;
				}
				for (int i = 0; i < HoleList.Count; i++)
				{
					if (HoleList[i].StartTime > 0)
					{
						HoleList[i].StartTime -= UnityEngine.Time.deltaTime;
					}
					else
					{
						for (int j = 0; j < HoleList[i].List_MoleList.Count; j++)
						{
							Mole mole = HoleList[i].List_MoleList[j];
							MoleObject mole_Obj = FindMoleObjectForType(HoleList[i].List_MoleObj, mole.Type);
							
							// A mole whose time is used up waits out its Delay before removal. The
							// break keeps the rest of the queue waiting until this mole is gone.
							if (mole.Time <= 0 && mole.Delay >= 0)
							{
								mole.Delay -= UnityEngine.Time.deltaTime;
								break;
							}
							else if (mole.Time <= 0 && HoleList[i].List_MoleList[j].Delay <= 0)
							{
								HoleList[i].List_MoleList[j].isShow = false;
								FindMoleObjectForType(HoleList[i].List_MoleObj, mole.Type).Mole_Obj.SetActive(false);
								HoleList[i].List_MoleList.Remove(mole);
								j--;
							}
							else
							{



								// In its last stretch, as long as the Escape_01 clip of the hole 0
								// object of this type, the mole plays its escape, and its timers
								// keep running so that it reaches removal.
								if (mole.Time <= GetCurObj(mole).Mole_Animation.GetClip(GetMoleAnimation(GetCurObj(mole), MoleAnimation.Escape_01)).length)
								{
									Hide(mole, mole_Obj);
									mole.Time -= UnityEngine.Time.deltaTime;
									mole.ShowAfterTime += UnityEngine.Time.deltaTime;
									break;
								}
								else
								{
									Show(mole, mole_Obj);
									mole.Time -= UnityEngine.Time.deltaTime;
									mole.ShowAfterTime += UnityEngine.Time.deltaTime;
									// Once it has been up for the length of the Start clip, the
									// mole switches to its loop: angry when AngryUse is 1, idle
									// for any other value.
									if (mole.ShowAfterTime >= GetCurObj(mole).Mole_Animation.GetClip(GetMoleAnimation(GetCurObj(mole), MoleAnimation.Start)).length)
									{
										//AngryMode
										if (mole.AngryUse == 1)
										{
											AngryMode(mole, mole_Obj);
										}
										else
										{
											IdleMode(mole, mole_Obj);
										}
									}
									break;
								}
							}
						}
					}
				}
			}
			else
			{
				if (GameStatus == HammerGame_STATUS.PLAYING)
				{
					ChangeGameStatus(HammerGame_STATUS.END);
				}
			}

		}
	}
}
