/*
 * Drives one soldier slot used both for runtime reinforcement in battle and on the battle-setting
 * screen. SettingInformation stores the soldier index and count, and Refresh redraws the slot as
 * empty, usable or greyed out from the soldier table and the user's soldier count.
 * SetGlobalCooltime starts a cooldown that Update counts down and draws as a shrinking fill. The
 * lock toggle also locks or unlocks the matching soldier buttons in NewBattleUI_BattleSetting.
 */
using UnityEngine;
using TBL;
using TBL.WD_Soldier;

public class NewBattle_RuntimeSoldierItem : MonoBehaviour {

	public int Index;

	public UICheckbox			Check_Base;

	public UISprite				Spr_UnitImage;
	public UISprite				Spr_Frame;
	public UISprite				Spr_Black;
    public UILabel              Label_UnitCount;

    public UISprite Spr_Cooltime;
    public UILabel Label_Remain;


    public UISprite             Spr_Lock;

    public BoxCollider          BoxCol_Check;

    public GameObject Obj_IsNotUse;


    public UISprite Spr_CheckBox;
    public UISprite Spr_Checker;

    /// <summary>
    /// UnitIndex and UnitCount are set only at runtime by SettingInformation. Until then UnitIndex
    /// is 0, so the Refresh called from Awake draws the empty, locked look.
    /// </summary>
    [System.NonSerialized]
    public int UnitIndex;
    [System.NonSerialized]
    public int UnitCount;

    /// <summary>
    /// Starts true, so the checker is shown on first Refresh. ClickBattleSettingRuntimeSolider
    /// toggles it.
    /// </summary>
    public bool bLockChecked = true;

    /// <summary>
    /// RemainTime counts down toward 0, and TotalTime keeps the length the fill is measured
    /// against. A value of 0 in RemainTime means no cooldown.
    /// </summary>
    NFreeSV.NFreeSVFloat RemainTime = new NFreeSV.NFreeSVFloat();           // 남은 시간   
    NFreeSV.NFreeSVFloat TotalTime = new NFreeSV.NFreeSVFloat();           // 전체 쿨타임

    void Awake()
    {
        Refresh();
    }
	
	public void SettingInformation(int iUnitIndex, int iCount)
	{
		UnitIndex = iUnitIndex;
        UnitCount = iCount;

        // Zeroing both clears any cooldown left from a previous soldier in this slot.
        RemainTime.set(0);
        TotalTime.set(0);


        // During a tutorial attack the slot is forced into the locked state before it is redrawn.
        if(GlobalData.Instance.IsTutorialPlaying == true && NetBattleData.Instance.IsTutorialAttack() == true)
        {
            DoChangeRuntimeSoldierLock(true);
        }

		Refresh();
	}
	
	public void SetCheck(bool bFlag)
	{
		Check_Base.Set(bFlag);
	}

	public void UpdateInformation()
	{
		Refresh();
	}

    /// <summary>
    /// Both values take the larger of the current and the new time. With 3 s remaining, a new 5 s
    /// cooldown makes remaining and total 5, while a new 2 s cooldown changes neither.
    /// </summary>
    public void SetGlobalCooltime(float fCooltime)
    {
        RemainTime.set(Mathf.Max(RemainTime.get(), fCooltime));  // 같은 공용쿨타임 스킬이 있어서 더 긴시간을 가진 스킬의 쿨타임을 따른다.
        TotalTime.set(Mathf.Max(TotalTime.get(), fCooltime));

        Spr_Cooltime.gameObject.SetActive(true);
    }

    /// <summary>
    /// Usable only when no cooldown is running and UnitCount is not zero.
    /// </summary>
    public bool IsUsable()
    {
        if (RemainTime.get() > 0)
        {
            return false;
        }

        if (UnitCount == 0)
        {
            return false;
        }
        
        return true;
    }

    void Update()
    {
        if (RemainTime.get() <= 0)
        {
            return;
        }

        // The clamp keeps RemainTime within 0 and TotalTime. Once it reaches 0, both times are
        // reset and the overlay is hidden, so Update returns early from then on.
        RemainTime.set(Mathf.Clamp(RemainTime.get() - Time.deltaTime, 0.0f, TotalTime.get()));

        if (RemainTime.get() == 0)
        {
            TotalTime.set(0);
            RemainTime.set(0);
            Spr_Cooltime.gameObject.SetActive(false);
            return;
        }

        // The fill is the fraction of the cooldown still left. With a total of 10 s and 4 s
        // remaining it is 0.4.
        float fFillAmount = RemainTime.get() / TotalTime.get();
        Spr_Cooltime.fillAmount = fFillAmount;
    }
    public bool IsAvailableUseSoldier()
    {
        // 컨텐츠별 설정
        if (NetBattleData.Instance.IsSingleTest() == true)       // 임시로 추가됨
        {
            return true;
        }

        int iSoldierCountInUse = UserDataManager.Instance.GetSoldierCount(UnitIndex);  // 전체 소속된 유닛의 수

        // Available when the user's count for this soldier index is at least UnitCount. Single
        // test mode always counts as available.
        if (UnitCount <= iSoldierCountInUse)
        {   
            return true;
        }

        return false;
    }
	/// <summary>
	/// Redraws the slot in one of four looks: no table entry, count of zero or less, available, or
	/// not available. The first two return early with the collider off and the image hidden. The
	/// other two load the unit sprite and fill in the count and remain labels.
	/// </summary>
	void Refresh()
    {
		SoldierResource.Values SoldierResourceTable = null;

        if (UnitIndex > 0 )
        {
            SoldierResourceTable = TableManager.GetSoldierResource(UnitIndex, 1);
        }

	    // A UnitIndex of 0 or less never reaches the table lookup, so it lands here too.
	    if(SoldierResourceTable == null)
	    {
            Spr_UnitImage.gameObject.SetActive(false);
            Spr_Lock.enabled = true;
            
            if (BoxCol_Check != null)
            {
                BoxCol_Check.enabled = false;
            }

            if (Spr_Frame != null)
            {
                Spr_Frame.color = new Color32(128, 128, 128, 255);
            }

            if (Spr_Black != null)
            {
                Spr_Black.enabled = true;
            }
            
            if (Spr_CheckBox != null)
            {
                Spr_CheckBox.enabled = false;
            }

            if (Spr_Checker != null)
            {
                Spr_Checker.enabled = false;
            }

            if (Label_UnitCount != null)
            {
                Label_UnitCount.text = string.Empty;
            }

	   	    return;
	    }

        if (UnitCount <= 0)
        {
            Spr_UnitImage.gameObject.SetActive(false);
            Spr_Lock.enabled = true;

            if (BoxCol_Check != null)
            {
                BoxCol_Check.enabled = false;
            }

            if (Spr_Frame != null)
            {
                Spr_Frame.color = new Color32(128, 128, 128, 255);
            }

            if (Spr_Black != null)
            {
                Spr_Black.enabled = true;
            }

            if (Spr_CheckBox != null)
            {
                Spr_CheckBox.enabled = false;
            }

            if (Spr_Checker != null)
            {
                Spr_Checker.enabled = false;
            }

            if (Label_UnitCount != null)
            {
                Label_UnitCount.text = string.Empty;
            }

            return;
        }

        // The available look has a white frame, no black overlay and the lock hidden.
        if (IsAvailableUseSoldier() == true) // 사용 가능한 유닛이면...
        {       
            Spr_UnitImage.enabled = true;
            Spr_Lock.enabled = false;          // 잠김 이미지는 활성화(비활성화) 유닛이 배치되어 있음(없음) 의미    

            if (BoxCol_Check != null)
            {
                BoxCol_Check.enabled = true;
            }

            if (Spr_Frame != null)
            {
                Spr_Frame.color = new Color32(255, 255, 255, 255);
            }

            if (Spr_Black != null)
            {
                Spr_Black.enabled = false;
            }
            
            if (Spr_CheckBox != null)
            {
                Spr_CheckBox.enabled = true;
            }
        }
        else
        {
            // The unavailable look keeps the collider enabled but greys the frame, shows the black
            // overlay and unchecks any UICheckbox2 on this object. Spr_Lock is not changed in this
            // branch.
            Spr_UnitImage.enabled = true;

            if (BoxCol_Check != null)
            {
                BoxCol_Check.enabled = true;
            }

            if (Spr_Frame != null)
            {
                Spr_Frame.color = new Color32(128, 128, 128, 255);
            }

            if (Spr_Black != null)
            {
                Spr_Black.enabled = true;
            }

            if (Spr_CheckBox != null)
            {
                Spr_CheckBox.enabled = true;
            }

        	if(gameObject.GetComponent<UICheckbox2>() != null)
        		gameObject.GetComponent<UICheckbox2>().Set(false);
        }

        
        Spr_UnitImage.atlas = BundleResources.Load("Atlases/" + SoldierResourceTable.AtlasName, typeof(UIAtlas)) as UIAtlas;
        Spr_UnitImage.spriteName = SoldierResourceTable.SpriteName1;
        // Reactivates the image object that the early-return branches may have deactivated.
        Spr_UnitImage.gameObject.SetActive(true);

        Label_UnitCount.text = "*" + UnitCount.ToString();

        int iSoldierCountInUse = UserDataManager.Instance.GetSoldierCount(UnitIndex);  // 전체 소속된 유닛의 수
		string localizedString = TableManager.GetETCString(350002602);

		if(UnitCount <= 0)
		{
			localizedString = localizedString.Replace("%1", "0");
		}
		else
		{
	        // "%1" is replaced by the integer quotient of the soldier count in use over UnitCount.
	        // For example, 7 in use with a UnitCount of 3 gives "2".
	        localizedString = localizedString.Replace("%1", (iSoldierCountInUse / UnitCount).ToString());
	    }

        Label_Remain.text = localizedString;

        if (Spr_Checker != null)
        {
            if (bLockChecked)
            {
                Spr_Checker.enabled = true;
            }
            else
            {
                Spr_Checker.enabled = false;
            }
        }

        // An unavailable soldier always shows the checker, whatever bLockChecked says.
        if (IsAvailableUseSoldier() == false)
        {
            if (Spr_Checker != null)
            {
                Spr_Checker.enabled = true;
            }
        }
    }

    public void ProcessAfterUse()
    {
        // Clears the in-battle selection before the slot hides itself, so the used slot stays
        // unselected.
        NewBattleUI_InBattle.Instance.SelectedRuntimeSoldier = null;
        this.gameObject.SetActive(false);

    }

    public void ClickBattleSettingRuntimeSolider()
    {
        if (bLockChecked)
        {
            DoChangeRuntimeSoldierLock(false);
        }
        else
        {
            DoChangeRuntimeSoldierLock(true);
        }
    }

    /// <summary>
    /// Stores the lock state, shows or hides the checker, and passes the state on to the
    /// battle-setting soldier buttons that share this UnitIndex.
    /// </summary>
    public void DoChangeRuntimeSoldierLock(bool bLock)
    {
        bLockChecked = bLock;

        if (bLock)
        {
            if (Spr_Checker != null)
            {
                Spr_Checker.enabled = true;
            }

            for (int i = 0; i < NewBattleUI_BattleSetting.Instance.SoldierButtonList.Count; i++)
            {
                // Locking affects only buttons whose RealCount does not exceed this slot's
                // UnitCount.
                if (NewBattleUI_BattleSetting.Instance.SoldierButtonList[i].Index == this.UnitIndex && NewBattleUI_BattleSetting.Instance.SoldierButtonList[i].RealCount.get() <= this.UnitCount)
                {
                    NewBattleUI_BattleSetting.Instance.SoldierButtonList[i].RuntimeSoldierSettingLock(true);
                }
            }
        }
        else
        {
            if (Spr_Checker != null)
            {
                Spr_Checker.enabled = false;
            }

            //유닛 체크 해제시 겹치는 대기 유닛들 다 찾아서 체크 풀기
            //이유는 런타임 보충유닛 체크시 대기 유닛은 전부 해제되는데
            //대기 유닛을 만약 체크해제하지 않고 런타임 체크 풀었을때 체크되있던 대기유닛들이 자동으로 다 체크되는 문제가 있기 때문에
            //런타임해제시 대기유닛 전부 체크 해제
            for (int i = 0; i < NewBattleUI_BattleSetting.Instance.SoldierButtonList.Count; i++)
            {
                // Unlocking releases every button with this index, whatever its RealCount.
                if (NewBattleUI_BattleSetting.Instance.SoldierButtonList[i].Index == this.UnitIndex)
                {
                    NewBattleUI_BattleSetting.Instance.SoldierButtonList[i].RuntimeSoldierSettingLock(false);
                }
            }
        }
    }
}
