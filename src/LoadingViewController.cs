/*
 * Drives the intermediate loading screen. Awake sorts tooltip-table rows into three tip pools,
 * resets the progress display and picks a background sprite. Start clears terrain, shadows,
 * buildings and entities left from the previous scene, then starts a coroutine that shows one of
 * four panels with a random tip and asynchronously loads LevelLoadManager.NextLevelName. Update
 * then mirrors that load's progress on the slider and percent label each frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingViewController : MonoBehaviour
{
	void Awake()
	{
		LoadTipTable();

		if (LoadingBar != null)
		{
			LoadingBar.sliderValue = 0.0f;
		}

		if (LoadingPercent != null)
		{
			LoadingPercent.text = "0%";
		}

		if (SpriteBG != null)
		{
			string atlasName	= "";
			string spriteName	= "";
			
			// nGroupIndex comes back from the same lookup and is later used by GetRandomTip. The
			// sprite is swapped only when an atlas name was returned.
			TableManager.GetLoadingImage(GlobalData.Instance.Type_LoadingImage, out atlasName, out spriteName, out nGroupIndex);
			
			if (atlasName.Length > 0)
			{
				SpriteBG.atlas		= BundleResources.Load("Atlases/" + atlasName, typeof(UIAtlas)) as UIAtlas;
				SpriteBG.spriteName	= spriteName;
			}
		}
	}

	void Start()
	{
		if (TerrainManager.Instance.mPvETerrain != null)
		{
			// DestroyImmediate rather than Destroy, so the terrain object is gone at once instead
			// of at the end of the frame.
			DestroyImmediate(TerrainManager.Instance.mPvETerrain.gameObject);
			TerrainManager.Instance.mPvETerrain = null;
		}

		if (TileLayerHelper.Instance != null)
		{
			TileLayerHelper.Instance.FreeAllDisableAreas();
			TileLayerHelper.Instance.ShowDisableArea(false, 0.0f);
		}

		if (ShadowRenderer.Instance != null)
		{
			ShadowRenderer.Instance.ClearShadow(true);
		}

		BuildingManager.Instance.UnloadAllBuildings();
		EntityMaster.Instance.ClearEntity();

		NetBattleData.Instance.Initialize();

		StartCoroutine(LoadLevel());
	}

	void LoadTipTable()
	{
		int nCnt = 0;
		
		eRegionCode RegionCode	= GlobalData.Instance.mRegionCode;
		
		nCnt = TBL.WD_String.TooltipMessage.list.Count;

		LoadingTip.Clear();
		GotoPvPTip.Clear();
		GotoTownTip.Clear();

		// Each row is checked against every category, so it lands in at most one pool. Battle,
		// invade, conquest and defense rows all share GotoPvPTip.
		for (int i = 0; i < nCnt; i++)
		{
			TBL.WD_String.TooltipMessage.Values TValue = TBL.WD_String.TooltipMessage.list[i];
			
			if (TValue.TooltipMessageType == "TMT_LOGIN")
			{
				LoadingTip.Add(TValue.TooltipMessageIndex);
			}

			if (TValue.TooltipMessageType == "TMT_BATTLE")
			{
				GotoPvPTip.Add(TValue.TooltipMessageIndex);
			}
			
			if (TValue.TooltipMessageType == "TMT_INVADE")
			{
				GotoPvPTip.Add(TValue.TooltipMessageIndex);
			}
			
			if (TValue.TooltipMessageType == "TMT_CONQUEST")
			{
				GotoPvPTip.Add(TValue.TooltipMessageIndex);
			}
			
			if (TValue.TooltipMessageType == "TMT_DEFENSE")
			{
				GotoPvPTip.Add(TValue.TooltipMessageIndex);
			}
			
			if (TValue.TooltipMessageType == "TMT_TOWN")
			{
				GotoTownTip.Add(TValue.TooltipMessageIndex);
			}
		}
	}
	
	/// <summary>
	/// Returns -1 for an empty pool. With nGroupIndex 0 any entry is drawn; otherwise only entries
	/// equal to nGroupIndex are eligible, falling back to the whole pool when none match. Example:
	/// pool {3, 7, 7} with nGroupIndex 7 draws 7, while nGroupIndex 5 draws any of the three.
	/// </summary>
	int GetRandomTip(List<int> container)
	{
		if (container.Count == 0)
		{
			return -1;
		}

		if (nGroupIndex == 0)
		{
			int nRandVal = UnityEngine.Random.Range(0, container.Count);
			
			return container[nRandVal];
		}
		else
		{
			List<int> selectable_list = new List<int>(container);
			selectable_list.RemoveAll(x => x != nGroupIndex);

			if (selectable_list.Count == 0)
			{
				int nRandVal = UnityEngine.Random.Range(0, container.Count);
				
				return container[nRandVal];
			}
			else
			{
				int nRandVal = UnityEngine.Random.Range(0, selectable_list.Count);
				
				return selectable_list[nRandVal];
			}
		}
	}
	
	public void ChangeRandomLable(LoadingTableType Type)
	{
		// Reseeds from whole seconds since startup; for example, Time.time 12.7 gives seed 12.
		UnityEngine.Random.seed = (int)Time.time;

		int nMessageIndex = -1;

		switch (Type)
		{
		case LoadingTableType.TMT_LOGIN:
			{
				nMessageIndex = GetRandomTip(LoadingTip);
			}
			break;

		case LoadingTableType.TMT_BATTLE:
		case LoadingTableType.TMT_INVADE:
		case LoadingTableType.TMT_CONQUEST:
		case LoadingTableType.TMT_DEFENSE:
			{
				nMessageIndex = GetRandomTip(GotoPvPTip);
			}
			break;
		case LoadingTableType.TMT_TOWN:
			{
				nMessageIndex = GetRandomTip(GotoTownTip);
			}
			break;
		}

		// A -1 index (an empty pool, or a type outside the switch) leaves the label unchanged.
		if (nMessageIndex != -1 && Label_Target != null)
		{
			Label_Target.text = AddFrontString + TableManager.GetToolTipString(nMessageIndex,eRegionCode.NONE) + AddRearString;
		}
	}

	void OnLevelWasLoaded(int level)
	{
		// Runs once the new level has loaded, collecting garbage and unloading assets no longer
		// referenced after the previous scene's objects were released.
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers();
		Resources.UnloadUnusedAssets();
	}

	IEnumerator LoadLevel()
	{
		// The first load always shows the first-loading panel with a login tip, whatever the
		// target level. It then clears the flag so later loads go through the switch.
		if (GlobalData.Instance.IsFirstLoading)
		{
			if (Obj_FirstLoading != null)
			{
				Obj_FirstLoading.SetActive(true);
				
				ChangeRandomLable(LoadingTableType.TMT_LOGIN);
			}

			if (Obj_ForBattle != null)
			{
				Obj_ForBattle.SetActive(false);
			}

			if (Obj_Normal != null)
			{
				Obj_Normal.SetActive(false);
			}

			if (Obj_ForDefenceBattle != null)
			{
				Obj_ForDefenceBattle.SetActive(false);
			}

			GlobalData.Instance.IsFirstLoading = false;
		}
		else
		{
			switch (LevelLoadManager.NextLevelName)
			{
			case "NewBattle":
				{
					if (Obj_FirstLoading != null)
					{
						Obj_FirstLoading.SetActive(false);
					}

					// Within "NewBattle", the defence panel is chosen only when the loading-image
					// type is LOADING_DEFENCE; both panels use battle tips.
					if (GlobalData.Instance.Type_LoadingImage == LoadingImageType.LOADING_DEFENCE)
					{
						if (Obj_ForDefenceBattle != null)
						{
							Obj_ForDefenceBattle.SetActive(true);
							
							ChangeRandomLable(LoadingTableType.TMT_BATTLE);
						}
						
						if (Obj_ForBattle != null)
						{
							Obj_ForBattle.SetActive(false);
						}
					}
					else
					{
						if (Obj_ForDefenceBattle != null)
						{
							Obj_ForDefenceBattle.SetActive(false);
						}

						if (Obj_ForBattle != null)
						{
							Obj_ForBattle.SetActive(true);
							
							ChangeRandomLable(LoadingTableType.TMT_BATTLE);
						}
					}

					if (Obj_Normal != null)
					{
						Obj_Normal.SetActive(false);
					}
				}
				break;

			case "Town":
				{
					if (Obj_FirstLoading != null)
					{
						Obj_FirstLoading.SetActive(false);
					}
					
					if (Obj_ForBattle != null)
					{
						Obj_ForBattle.SetActive(false);
					}
					
					if (Obj_ForDefenceBattle != null)
					{
						Obj_ForDefenceBattle.SetActive(false);
					}
					
					if (Obj_Normal != null)
					{
						Obj_Normal.SetActive(true);
						
						ChangeRandomLable(LoadingTableType.TMT_TOWN);
					}

					// Only "Town" resets the loading-image type to normal; "FriendTown" leaves it
					// unchanged.
					GlobalData.Instance.SetLoadingImageType(LoadingImageType.LOADING_NORMAL);
				}
				break;

			case "FriendTown":
				{
					if (Obj_FirstLoading != null)
					{
						Obj_FirstLoading.SetActive(false);
					}
					
					if (Obj_ForBattle != null)
					{
						Obj_ForBattle.SetActive(false);
					}
					
					if (Obj_ForDefenceBattle != null)
					{
						Obj_ForDefenceBattle.SetActive(false);
					}
					
					if (Obj_Normal != null)
					{
						Obj_Normal.SetActive(true);
						
						ChangeRandomLable(LoadingTableType.TMT_TOWN);
					}
				}
				break;

			default:
				{
					if (Obj_FirstLoading != null)
					{
						Obj_FirstLoading.SetActive(true);
						
						ChangeRandomLable(LoadingTableType.TMT_LOGIN);
					}
					
					if (Obj_ForBattle != null)
					{
						Obj_ForBattle.SetActive(false);
					}
					
					if (Obj_ForDefenceBattle != null)
					{
						Obj_ForDefenceBattle.SetActive(false);
					}
					
					if (Obj_Normal != null)
					{
						Obj_Normal.SetActive(false);
					}
				}
				break;
			}
		}

		// The target name must already have been set by LevelLoadManager.LoadLevel. From here on,
		// Update polls mAsync.
		mAsync = Application.LoadLevelAsync(LevelLoadManager.NextLevelName);

		yield return mAsync;
	}

	void Update()
	{
		if ((mAsync != null) && mAsync.isDone)
		{
			if (LoadingBar != null)
			{
				LoadingBar.sliderValue = 1.0f;
			}

			if (LoadingPercent != null)
			{
				LoadingPercent.text = "100%";
			}

			if(SpriteBG.atlas != null)
			{
				SpriteBG.atlas = null;
				
				SpriteBG.spriteName = string.Empty;
			}
		}
		else
		{
			// Unity reports async load progress only up to 0.9 before scene activation, so
			// progress is rescaled to 0..1. Example: progress 0.45 gives rate 0.5 and 50%;
			// progress 0.86 gives 0.956, which rounds to 96 and is snapped to 100% with a full
			// bar.
			float rate = mAsync.progress / 0.9f;
			
			if (rate > 1.0f)
			{
				rate = 1.0f;
			}
			
			int nLoadingIconPercent = Mathf.RoundToInt(rate * 100);
			
			if (nLoadingIconPercent >= 95)
			{
				nLoadingIconPercent	= 100;
				rate				= 1.0f;
			}
			
			LoadingPercent.text	= nLoadingIconPercent.ToString() + "%";
			LoadingBar.sliderValue	= rate;
		}
	}
	
	private AsyncOperation mAsync;

	public UILabel		LoadingPercent;
	public UISprite		SpriteBG;
	public UISlider		LoadingBar;

	public GameObject	Obj_FirstLoading;
	public GameObject	Obj_ForBattle;
	public GameObject	Obj_Normal;
	public GameObject	Obj_ForDefenceBattle;

	public UILabel		Label_Target;
	
	public string AddFrontString = string.Empty;
	public string AddRearString = string.Empty;

	/// <summary>
	/// Tip pools hold tooltip message indices and are rebuilt by LoadTipTable on each Awake.
	/// </summary>
	private List<int> LoadingTip = new List<int>();
	private List<int> GotoPvPTip = new List<int>();
	private List<int> GotoTownTip = new List<int>();
	/// <summary>
	/// 0 means GetRandomTip applies no group filter.
	/// </summary>
	private int nGroupIndex = 0;
}
