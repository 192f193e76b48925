/*
 * Runs the hero-summon reveal. Each GetHeroStoneView holds one received hero behind a closed
 * stone. GetHeroesControllerView reveals the stones one at a time or all together, and for each
 * revealed hero it shows the name, grade, type icon, 3D model and an effect. The usual order is
 * OpneUI to reset the panel, then SettingHeroStoneList to load heroes, then taps or AllOpen to
 * reveal. Every reveal goes through the stone's OpenHeroStone and the controller's SettingGetHero.
 * When a counter reaches 10, the finish buttons appear, CloseUI is registered for the back key and
 * BackButtonLock is cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TBL;

/// <summary>
/// One stone slot: loaded with a hero in the closed state, then swapped to the hero's face by
/// OpenHeroStone.
/// </summary>
public class GetHeroStoneView : MonoBehaviour
{
	/// <summary>
	/// Hero stored by SettingHeroStone; the controller reads it back when this stone is selected or
	/// opened.
	/// </summary>
	public WD_Struct.HeroInfo GetHeroInfo;
	/// <summary>
	/// Index passed to OpenHeroStoneAlone by SelectOpenHeroStone, so it must equal this stone's
	/// position in GetHeroStoneViewList.
	/// </summary>
	public int HeroStoneNumber;
	/// <summary>
	/// Set by OpenHeroStone and cleared by SettingHeroStone. The AllOpen coroutines use it to skip
	/// stones already opened.
	/// </summary>
	public bool IsAlreadyOpen;
	
	public string NormalHeroStoneSprName;
	public string AdvancedHeroStoneSprName;

	public GameObject Obj_HeroStone;
	public GameObject Obj_SpecialStone;
	public GameObject Obj_NormalStone;
	
	public GameObject Obj_HeroFace;
	public UISprite Spr_HeroType;
	public UILabel Label_HeroClass;
	public UISprite Spr_HeroFace;
	
	public UISprite Spr_NormalHeroStone;
	public UISprite Spr_SpecialHeroStone;
	
	public void SettingHeroStone(WD_Struct.HeroInfo SetHero, bool IsNormalGetHero)
	{
		if(SetHero==null)
			return;
		
        // Missing table rows end the method before GetHeroInfo is assigned, so the stone keeps its
        // previous hero and open state.
        WD_Hero.HeroBase.Values _H_Base = TableManager.GetHeroBase(SetHero.m_nUnitIndex);
		
		if(_H_Base==null)
		{
			return;
		}
		
        WD_Hero.HeroResource.Values _H_Resource = TableManager.GetHeroResource(SetHero.m_nUnitIndex);
		
		if(_H_Resource==null)
		{
			return;
		}
		
		GetHeroInfo = SetHero;
		
		// The two thresholds differ. Class 2 gets the normal sprite and normal object. Class 3
		// gets the advanced sprite but still the normal object. Class 4 or above gets the advanced
		// sprite and the special object.
		if(_H_Base.Class >= 3)
		{
			Spr_NormalHeroStone.spriteName = AdvancedHeroStoneSprName;
		}
		else
		{
			Spr_NormalHeroStone.spriteName = NormalHeroStoneSprName;
		}
		
		if(_H_Base.Class > 3)
		{
			if(Obj_SpecialStone!=null)
				Obj_SpecialStone.SetActive(true);
			
			if(Obj_NormalStone!=null)
				Obj_NormalStone.SetActive(false);
		}
		else
		{
			if(Obj_SpecialStone!=null)
				Obj_SpecialStone.SetActive(false);
			
			if(Obj_NormalStone!=null)
				Obj_NormalStone.SetActive(true);
		}
		
		// Face, stars and type icon are filled now but hidden until OpenHeroStone. This runs only
		// when Obj_HeroFace is assigned, and it uses Label_HeroClass, Spr_HeroFace and
		// Spr_HeroType without checks, so those must be assigned too.
		if(Obj_HeroFace!=null)
		{
			TownMaster.Instance.SetSpriteImage(ref Spr_HeroFace, _H_Resource.SpriteName1, _H_Resource.AtlasName);
			Label_HeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(_H_Base.Class, _H_Base.MaxClass);
			
			TownMaster.Instance.SetHeroTypeImg(ref Spr_HeroType, SetHero);
			
			Obj_HeroFace.SetActive(false);
		}
		
		IsAlreadyOpen = false;
		
		if(Obj_HeroStone!=null)
			Obj_HeroStone.SetActive(true);
	}
	
	/// <summary>
	/// Marks the stone open and swaps the closed stone object for the face object. It does not
	/// touch the controller's counters.
	/// </summary>
	public void OpenHeroStone()
	{
		IsAlreadyOpen = true;
		
		if(Obj_HeroStone != null)
			Obj_HeroStone.SetActive(false);
		
		if(Obj_HeroFace!=null)
			Obj_HeroFace.SetActive(true);
	}
}

public class GetHeroesControllerView : MonoBehaviour 
{
	/// <summary>
	/// Stones in display order. The finish checks compare counters with 10, so the sequence only
	/// completes after ten slots have been counted.
	/// </summary>
	public List<GetHeroStoneView> GetHeroStoneViewList = new List<GetHeroStoneView>();
	
    public Transform HeroPrefab_Parent;
    /// <summary>
    /// Current 3D model; Set3DHeroObjForUI receives it by ref and replaces it for each shown hero.
    /// </summary>
    GameObject HeroPrefab_Inst;
	
	/// <summary>
	/// Delay in seconds between reveals. In all-at-once mode, stone i waits OpenDelaytime × i
	/// seconds.
	/// </summary>
	public float OpenDelaytime = 1f;
	/// <summary>
	/// True means the player taps stones one at a time and AllOpen reveals the rest in sequence.
	/// False means AllOpen schedules every stone at once.
	/// </summary>
	public bool IsOneOpen = false;
	
	public Transform GetHeroEffectPrefab_Parent;
	GameObject GetHeroEffectPrefab_Inst;
	public GameObject Obj_GetHeroEffectPrefab;
	
	public GameObject Obj_GetHeroData;
	public UILabel Label_HeroName;
	public UILabel Label_HeroSubName;
	public UILabel Label_HeroClass;
	public UISprite Spr_HeroType;
	
	/// <summary>
	/// Shown while an AllOpen sequence runs and hidden again when the finish state is reached.
	/// </summary>
	public GameObject Obj_ClickDefender;
	
	public ObjTouchRotate _ObjTouchRotate;
	
	public UIImageButton Btn_AllOpen;
	
	public UIImageButton Btn_Close;
	public UIImageButton Btn_OneMoreBuy;
	public UIImageButton Btn_GoHeroLobby;
	public UIImageButton Btn_FaceBook;
	
	public UILabel Label_OneMorePrice;
	public UISprite Spr_OneMorePriceIcon;
	
	/// <summary>
	/// Becomes true once any shown hero has Class above 3 and stays true until OpneUI. It is one of
	/// the conditions for showing the Facebook button.
	/// </summary>
	public bool IsFindSpecialHero;
	
	/// <summary>
	/// Counts stones opened by taps and by the all-at-once coroutines. It is reset by
	/// SettingHeroStoneList.
	/// </summary>
	private int OpenHeroCount;
	/// <summary>
	/// Counts slots visited by OpenHeroStoneAuto, including slots skipped because they were already
	/// open.
	/// </summary>
	private int AutoOpenHeroCount;
	
	/// <summary>
	/// Key of the hero being shown. SelectHero compares against it to avoid rebuilding the same
	/// model.
	/// </summary>
	private long SelectedHeroDBIndex;
	
	public List<GameObject> List_TempHeroHouse = new List<GameObject>();
	public Transform TempHeroHouseParent;
	
	public AudioClip Clip_NormalHero;
	public AudioClip Clip_SpecialHero;
	
	/// <summary>
	/// Resets the panel to its pre-reveal state: old models and effects removed, only the AllOpen
	/// button visible, special-hero flag cleared.
	/// </summary>
	public void OpneUI()
	{
		// Destroy is deferred to the end of the frame, so children stay in place during the loop
		// and indexing by i reaches each one.
		for(int i=0; i<HeroPrefab_Parent.childCount; i++)
        {
            Destroy(HeroPrefab_Parent.GetChild(i).gameObject);
        }
		
		for(int i=0; i<GetHeroEffectPrefab_Parent.childCount; i++)
        {
            Destroy(GetHeroEffectPrefab_Parent.GetChild(i).gameObject);
        }
		
		// Deactivating first and reactivating at the end puts the object and its children through
		// OnDisable and OnEnable.
		gameObject.SetActive(false);
		
		if(Btn_AllOpen!=null)
			Btn_AllOpen.gameObject.SetActive(true);
		
		if(Btn_Close!=null)
			Btn_Close.gameObject.SetActive(false);
		
		if(Btn_OneMoreBuy!=null)
			Btn_OneMoreBuy.gameObject.SetActive(false);
		
		if(Btn_GoHeroLobby!=null)
			Btn_GoHeroLobby.gameObject.SetActive(false);
		
		if(Obj_GetHeroData!=null)
			Obj_GetHeroData.SetActive(false);
		
		if(Obj_ClickDefender!=null)
			Obj_ClickDefender.SetActive(false);
		
		if(Btn_FaceBook!=null)
			Btn_FaceBook.gameObject.SetActive(false);
		
		IsFindSpecialHero = false;
		
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Asks CashShopViewController to show its hero-buy contents when it exists, then hides this
	/// panel.
	/// </summary>
	public void CloseUI()
	{
        if (CashShopViewController.Instance != null)
            CashShopViewController.Instance.OpenBuyHeroContents();
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Fills stones pairwise by index. GetHeroList needs at least as many entries as there are
	/// stones, and a null entry leaves that stone as it was.
	/// </summary>
	public void SettingHeroStoneList(List<WD_Struct.HeroInfo> GetHeroList, bool IsNormalGetHero)
	{
		OpenHeroCount = 0;
		
		for(int i=0; i<GetHeroStoneViewList.Count; i++)
		{
			if(GetHeroList[i] == null)
				continue;
			
			GetHeroStoneViewList[i].SettingHeroStone(GetHeroList[i], IsNormalGetHero);
		}
	}
	
	/// <summary>
	/// Shows one hero in the detail area: labels, type icon, 3D model and a freshly spawned effect.
	/// </summary>
	public void SettingGetHero(WD_Struct.HeroInfo GetHero)
	{
		if(Obj_GetHeroData!=null)
			Obj_GetHeroData.SetActive(false);
		
		// The model's grandparent object is hidden during the swap and shown again at the end.
		if(HeroPrefab_Parent != null)
			HeroPrefab_Parent.transform.parent.gameObject.SetActive(false);
	
		Label_HeroSubName.text = TableManager.GetHeroTypeName(GetHero.m_nUnitIndex);
		Label_HeroName.text = TableManager.GetHeroName(GetHero.m_nUnitIndex);
		Label_HeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(GetHero.m_nUnitIndex).Class,TableManager.GetHeroBase(GetHero.m_nUnitIndex).MaxClass);
		
		// Only ever sets the flag, never clears it, so one high-class hero in the batch is enough.
		if(TableManager.GetHeroBase(GetHero.m_nUnitIndex).Class>3)
		{
			IsFindSpecialHero = true;
		}
		
		TownMaster.Instance.SetHeroTypeImg(ref Spr_HeroType, GetHero);
		
		if(Obj_GetHeroData!=null)
			Obj_GetHeroData.SetActive(true);
		
		TownMaster.Instance.Set3DHeroObjForUI(ref HeroPrefab_Inst, HeroPrefab_Parent, GetHero.m_nUnitIndex);
		
		//이펙트 설정
		if(GetHeroEffectPrefab_Parent != null && Obj_GetHeroEffectPrefab != null)
        {
			// Removes the previous effect before spawning a new one, so at most one effect from
			// this method sits under the parent.
			for(int i=0; i<GetHeroEffectPrefab_Parent.childCount; i++)
	        {
	            Destroy(GetHeroEffectPrefab_Parent.GetChild(i).gameObject);
	        }
			
			GetHeroEffectPrefab_Inst = Instantiate(Obj_GetHeroEffectPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			
			// Class above 3 gets Clip_SpecialHero and the rest get Clip_NormalHero. This happens
			// only if the effect prefab carries a SoundClipPlayer.
			if(GetHeroEffectPrefab_Inst.GetComponent<SoundClipPlayer>() != null)
			{
				if(TableManager.GetHeroBase(GetHero.m_nUnitIndex).Class>3)
				{
					GetHeroEffectPrefab_Inst.GetComponent<SoundClipPlayer>().Clip = Clip_SpecialHero;
				}
				else
				{
					GetHeroEffectPrefab_Inst.GetComponent<SoundClipPlayer>().Clip = Clip_NormalHero;
				}
			}
			
			// Moved to the GUI layer and reparented with zero local position and unit scale, so
			// the effect sits at the parent's origin whatever the prefab's own transform was.
			NGUITools.SetLayer(GetHeroEffectPrefab_Inst,LayerMask.NameToLayer("GUI"));
			GetHeroEffectPrefab_Inst.transform.parent = GetHeroEffectPrefab_Parent.transform;
			GetHeroEffectPrefab_Inst.transform.localPosition = new Vector3(0f, 0f, 0f);
			GetHeroEffectPrefab_Inst.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        // Points the touch-rotate component at the model just created by Set3DHeroObjForUI.
        if (_ObjTouchRotate != null)
            _ObjTouchRotate.target = HeroPrefab_Inst.transform;

        if (HeroPrefab_Parent != null)
	        HeroPrefab_Parent.transform.parent.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// The tapped button sits two levels below its GetHeroStoneView. Tapping the hero already shown
	/// (same m_nUnitDBKey) does nothing.
	/// </summary>
	public void SelectHero(GameObject Btn)
	{
		GetHeroStoneView SelectedHero = Btn.transform.parent.parent.GetComponent<GetHeroStoneView>();
		
		if(SelectedHero != null)
		{
			if(SelectedHeroDBIndex != SelectedHero.GetHeroInfo.m_nUnitDBKey)
			{
				SelectedHeroDBIndex = SelectedHero.GetHeroInfo.m_nUnitDBKey;
				SettingGetHero(SelectedHero.GetHeroInfo);
			}
		}
	}
	
	/// <summary>
	/// Works only in one-by-one mode. Here the button is a direct child of the GetHeroStoneView.
	/// </summary>
	public void SelectOpenHeroStone(GameObject Btn)
	{
		if (IsOneOpen==false)
			return;
		
		GetHeroStoneView SelectedHero = Btn.transform.parent.GetComponent<GetHeroStoneView>();
		
		if(SelectedHero != null)
		{
			SelectedHeroDBIndex = SelectedHero.GetHeroInfo.m_nUnitIndex;
			OpenHeroStoneAlone(SelectedHero.HeroStoneNumber);
		}
	}
	
	/// <summary>
	/// Starts the reveal of all remaining stones. AutoOpenHeroCount restarts at slot 0, but
	/// OpenHeroCount is not reset, so stones tapped earlier still count.
	/// </summary>
	public void AllOpen()
	{
		if(Obj_ClickDefender!=null)
			Obj_ClickDefender.SetActive(true);
		
		Btn_AllOpen.gameObject.SetActive(false);
		AutoOpenHeroCount = 0;

        if (IsOneOpen == true)
        {
            StartCoroutine(OpenHeroStoneAuto());
        }
        else
        {
            for (int i = 0; i < GetHeroStoneViewList.Count; i++)
            {
                // One coroutine per stone, all started in the same frame. The delay inside each
                // coroutine spaces out the reveals.
                StartCoroutine(OpenHeroStone(i));
            }
        }
	}
	
	#region One
	/// <summary>
	/// Reveals one tapped stone and counts it. The tenth counted reveal switches to the finish
	/// state.
	/// </summary>
	public void OpenHeroStoneAlone(int NumberCount)
	{
		GetHeroStoneViewList[NumberCount].OpenHeroStone();
		SettingGetHero(GetHeroStoneViewList[NumberCount].GetHeroInfo);
		OpenHeroCount ++;
		
		if(OpenHeroCount>=10)
		{
			if(Obj_ClickDefender!=null)
				Obj_ClickDefender.SetActive(false);
			
			if(Btn_Close!=null)
				Btn_Close.gameObject.SetActive(true);
			
			if(Btn_OneMoreBuy!=null)
			{
                // The price text always shows NeedCash. The icon follows the first true flag among
                // IsGold, IsMana, IsSoul and IsCrystal and stays unchanged if none is set.
                // Spr_OneMorePriceIcon is used without a check.
                if (CashShopViewController.Instance != null 
			        && Label_OneMorePrice!=null
                    && CashShopViewController.Instance.GetSelectItem() != null)
				{
					Label_OneMorePrice.text = TownMaster.Instance.NumberFormatConverter(CashShopViewController.Instance.GetSelectItem().NeedCash);
                    if (CashShopViewController.Instance.GetSelectItem().IsGold == true)
					{
						Spr_OneMorePriceIcon.spriteName = "IconGold00";
					}
                    else if (CashShopViewController.Instance.GetSelectItem().IsMana == true)
					{
						Spr_OneMorePriceIcon.spriteName = "IconManaStone00";
					}
                    else if (CashShopViewController.Instance.GetSelectItem().IsSoul == true)
					{
						Spr_OneMorePriceIcon.spriteName = "IconSoul00";
					}
                    else if (CashShopViewController.Instance.GetSelectItem().IsCrystal == true)
					{
						Spr_OneMorePriceIcon.spriteName = "IconCrystal00";
					}
				}
				
				Btn_OneMoreBuy.gameObject.SetActive(true);
			}
			
			// The Facebook button needs an enabled session, a connected Facebook account, a
			// special hero in this batch, an assigned button and the posting config flag.
			if(SolriTroSDKManager.Instance.IsEnableNFreeSession() && SolriTroSDKManager.Instance.IsConnectFaceBook() && IsFindSpecialHero && Btn_FaceBook!=null && SolriTroSDKManager.Instance.Conf.facebookpost_yn)
			{
				Btn_FaceBook.gameObject.SetActive(true);
			}
			
			Btn_AllOpen.gameObject.SetActive(false);
			
			if(Btn_GoHeroLobby!=null)
				Btn_GoHeroLobby.gameObject.SetActive(true);
			
            // Registers CloseUI so the back key closes the panel once the reveal is finished.
            BackButtonManager.Instance.AddBackMessage(gameObject, "CloseUI");

            GlobalData.Instance.BackButtonLock = false;
		}
	}
	
	/// <summary>
	/// Walks slots from AutoOpenHeroCount upward. Each step starts a new coroutine for the next
	/// slot after the delay instead of looping.
	/// </summary>
	IEnumerator OpenHeroStoneAuto()
	{	
		if(GetHeroStoneViewList[AutoOpenHeroCount].IsAlreadyOpen==false)
		{
			GetHeroStoneViewList[AutoOpenHeroCount].OpenHeroStone();
			SettingGetHero(GetHeroStoneViewList[AutoOpenHeroCount].GetHeroInfo);
			// Counts visited slots, not opened heroes, so slot ten ends the walk even if some were
			// opened earlier by taps.
			AutoOpenHeroCount ++;
			
			if(AutoOpenHeroCount>=10)
			{
				if(Obj_ClickDefender!=null)
					Obj_ClickDefender.SetActive(false);
				
				if(Btn_Close!=null)
					Btn_Close.gameObject.SetActive(true);
				
				if(Btn_OneMoreBuy!=null)
				{
                    if (CashShopViewController.Instance != null 
						&& Label_OneMorePrice!=null
                        && CashShopViewController.Instance.GetSelectItem() != null)
					{
						Label_OneMorePrice.text = TownMaster.Instance.NumberFormatConverter(CashShopViewController.Instance.GetSelectItem().NeedCash);
                        if (CashShopViewController.Instance.GetSelectItem().IsGold == true)
						{
							Spr_OneMorePriceIcon.spriteName = "IconGold00";
						}
                        else if (CashShopViewController.Instance.GetSelectItem().IsMana == true)
						{
							Spr_OneMorePriceIcon.spriteName = "IconManaStone00";
						}
                        else if (CashShopViewController.Instance.GetSelectItem().IsSoul == true)
						{
							Spr_OneMorePriceIcon.spriteName = "IconSoul00";
						}
                        else if (CashShopViewController.Instance.GetSelectItem().IsCrystal == true)
						{
							Spr_OneMorePriceIcon.spriteName = "IconCrystal00";
						}
					}
					
					Btn_OneMoreBuy.gameObject.SetActive(true);
				}
				
				if(SolriTroSDKManager.Instance.IsEnableNFreeSession() && SolriTroSDKManager.Instance.IsConnectFaceBook() && IsFindSpecialHero && Btn_FaceBook!=null && SolriTroSDKManager.Instance.Conf.facebookpost_yn)
				{
					Btn_FaceBook.gameObject.SetActive(true);
				}
				
				if(Btn_GoHeroLobby!=null)
					Btn_GoHeroLobby.gameObject.SetActive(true);
				
				BackButtonManager.Instance.AddBackMessage(gameObject,"CloseUI");

                GlobalData.Instance.BackButtonLock = false;
			}
			else
			{
				yield return new WaitForSeconds(OpenDelaytime);
				StartCoroutine(OpenHeroStoneAuto());
			}
		}
		else
		{
			// An already-open slot yields once, is counted, and leads to the same delayed step.
			yield return new WaitForSeconds(0);
			AutoOpenHeroCount++;
			if(AutoOpenHeroCount>=10)
			{
				if(Obj_ClickDefender!=null)
					Obj_ClickDefender.SetActive(false);
				
				if(Btn_Close!=null)
					Btn_Close.gameObject.SetActive(true);
				
				if(Btn_OneMoreBuy!=null)
				{
                    if (CashShopViewController.Instance != null 
						&& Label_OneMorePrice!=null
                        && CashShopViewController.Instance.GetSelectItem() != null)
					{
						Label_OneMorePrice.text = TownMaster.Instance.NumberFormatConverter(CashShopViewController.Instance.GetSelectItem().NeedCash);
                        if (CashShopViewController.Instance.GetSelectItem().IsGold == true)
						{
							Spr_OneMorePriceIcon.spriteName = "IconGold00";
						}
                        else if (CashShopViewController.Instance.GetSelectItem().IsMana == true)
						{
							Spr_OneMorePriceIcon.spriteName = "IconManaStone00";
						}
                        else if (CashShopViewController.Instance.GetSelectItem().IsSoul == true)
						{
							Spr_OneMorePriceIcon.spriteName = "IconSoul00";
						}
                        else if (CashShopViewController.Instance.GetSelectItem().IsCrystal == true)
						{
							Spr_OneMorePriceIcon.spriteName = "IconCrystal00";
						}
					}
					
					Btn_OneMoreBuy.gameObject.SetActive(true);
				}
				
				if(Btn_GoHeroLobby!=null)
					Btn_GoHeroLobby.gameObject.SetActive(true);
				
				if(SolriTroSDKManager.Instance.IsEnableNFreeSession() && SolriTroSDKManager.Instance.IsConnectFaceBook() && IsFindSpecialHero && Btn_FaceBook!=null && SolriTroSDKManager.Instance.Conf.facebookpost_yn)
				{
					Btn_FaceBook.gameObject.SetActive(true);
				}
				
				BackButtonManager.Instance.AddBackMessage(gameObject,"CloseUI");

                GlobalData.Instance.BackButtonLock = false;
			}
			else
			{
				// Skipped slots also wait OpenDelaytime. With a 1 s delay and slots 0–2 already
				// tapped, slot 3 opens about 3 s after AllOpen.
				yield return new WaitForSeconds(OpenDelaytime);
				StartCoroutine(OpenHeroStoneAuto());
			}
		}
	}
	#endregion
	
	#region All
	/// <summary>
	/// With a 1 s delay, stone 0 opens at once and stone 9 after 9 s. A stone that is already open
	/// when the coroutine starts only waits and then does nothing.
	/// </summary>
	IEnumerator OpenHeroStone(int NumberCount)
	{
		if(GetHeroStoneViewList[NumberCount].IsAlreadyOpen==true)
		{
			yield return new WaitForSeconds(OpenDelaytime);
		}
		else
		{
			yield return new WaitForSeconds(OpenDelaytime*NumberCount);
			
			// Checked again after the wait. If the stone was opened in the meantime, it is
			// revealed and shown again without being counted.
			if(GetHeroStoneViewList[NumberCount].IsAlreadyOpen==false)
			{
				OpenHeroCount ++;
			}

			GetHeroStoneViewList[NumberCount].OpenHeroStone();
			SettingGetHero(GetHeroStoneViewList[NumberCount].GetHeroInfo);
		
			// Whichever coroutine brings the count to 10 runs the finish block.
			if(OpenHeroCount>=10)
			{
				if(Obj_ClickDefender!=null)
					Obj_ClickDefender.SetActive(false);
				
				if(Btn_Close!=null)
					Btn_Close.gameObject.SetActive(true);
				
				if(Btn_OneMoreBuy!=null)
				{
	                if (CashShopViewController.Instance != null 
						&& Label_OneMorePrice!=null
	                    && CashShopViewController.Instance.GetSelectItem() != null)
					{
						Label_OneMorePrice.text = TownMaster.Instance.NumberFormatConverter(CashShopViewController.Instance.GetSelectItem().NeedCash);
	                    if (CashShopViewController.Instance.GetSelectItem().IsGold == true)
						{
							Spr_OneMorePriceIcon.spriteName = "IconGold00";
						}
	                    else if (CashShopViewController.Instance.GetSelectItem().IsMana == true)
						{
							Spr_OneMorePriceIcon.spriteName = "IconManaStone00";
						}
	                    else if (CashShopViewController.Instance.GetSelectItem().IsSoul == true)
						{
							Spr_OneMorePriceIcon.spriteName = "IconSoul00";
						}
	                    else if (CashShopViewController.Instance.GetSelectItem().IsCrystal == true)
						{
							Spr_OneMorePriceIcon.spriteName = "IconCrystal00";
						}
					}
					
					Btn_OneMoreBuy.gameObject.SetActive(true);
				}
				
				if(SolriTroSDKManager.Instance.IsEnableNFreeSession() && SolriTroSDKManager.Instance.IsConnectFaceBook() && IsFindSpecialHero && Btn_FaceBook!=null && SolriTroSDKManager.Instance.Conf.facebookpost_yn)
				{
					Btn_FaceBook.gameObject.SetActive(true);
				}
				
				if(Btn_GoHeroLobby!=null)
					Btn_GoHeroLobby.gameObject.SetActive(true);
				
	            BackButtonManager.Instance.AddBackMessage(gameObject, "CloseUI");

	            GlobalData.Instance.BackButtonLock = false;
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Posts the FacebookUpdate.HeroGet status through SolriTroSDKManager.
	/// </summary>
	public void HeroGetToFacebookFunction()
	{
		SolriTroSDKManager.Instance.PostStatusUpdateToFacebook(FacebookUpdate.HeroGet);
	}
}
