/*
 * Provides the base for tutorial steps. A MainTutorial owner calls these virtual hooks as game
 * events happen, and each subclass overrides only the hooks its step needs. The defaults do
 * nothing, pass their input through unchanged, or return permissive values such as true, so a step
 * that overrides nothing leaves gameplay unaffected. nSubEvent and IsPause hold per-step progress:
 * StartTutorial and ResumeTutorial reset them, and OnClickNextStep advances the counter.
 * EndTutorial, PauseTutorial, OnLoadCompleteBattleScene and OnClickOtherButton reach back into
 * Parent, so Parent must be assigned before any of them runs.
 */
using System;
using UnityEngine;

public class MainTutorialBase
{
    [HideInInspector]
    [System.NonSerialized]
    public MainTutorial Parent;
    [HideInInspector]
    public int nSubEvent = 0;
    [HideInInspector]
    [System.NonSerialized]
    public bool IsPause = false;

    /// <summary>
    /// Passed to Parent.EndTutorial when this step ends. It defaults to true, and a subclass sets
    /// it to false when no step should follow.
    /// </summary>
    protected bool IsExistNextTutorial = true;

    public virtual bool IsEnableToStart()
    {
        return true;
    }
  
    public virtual void OnClickEnterPvP() { }   // Tutorial 80
    /// <summary>
    /// With no override the count passes through uncapped, so a request for 5 units stays 5.
    /// </summary>
    public virtual int GetMaxGeneratorableUnitCount(int iCount)
    {
        return (iCount);
    }

    public virtual byte GetCurStep()
    {
        return (0);
    }

    public virtual void Update2(float fDeltaTime)
    {
        // empty
    }

    public virtual void StartTutorial()
    {
        IsPause = false;
        nSubEvent = 0;
    }

    /// <summary>
    /// The default ignores bSendStep and forwards only IsExistNextTutorial.
    /// </summary>
    public virtual void EndTutorial(bool bSendStep = true)
    {
        Parent.EndTutorial(IsExistNextTutorial);
    }

    /// <summary>
    /// Hides the talk box, the indicator and the background object. Parent.Obj_Background must be
    /// non-null here.
    /// </summary>
    public virtual void PauseTutorial()
    {
        IsPause = true;
        Parent.HideTalkBox();
        Parent.HideIndicator();
        Parent.Obj_Background.gameObject.SetActive(false);
    }

    /// <summary>
    /// StartTutorial resets the same fields again and runs any subclass override. As a result,
    /// resuming restarts the step from sub-event 0 instead of where it was paused.
    /// </summary>
    public virtual void ResumeTutorial()
    {
        IsPause = false;
        nSubEvent = 0;
        StartTutorial();
    }

    public virtual bool IsEnableToClickDefenceBattleEnter()
    {
        // Tutorial 60부터는 GM_FieldBattleEnter/ Exit 명령어를 함부로 사용할 수 없다.
        return (true);
    }

    public virtual void OnCloseCityhallLevelUpWindow() { }
    public virtual void OnUpdateDragonShipUnitCount(byte byDragonNumber,
                                                    int iUnitIndex, byte byUnitCount) { }
    public virtual void OnChangeViewToDragonShip() { }
    /// <summary>
    /// Advances one sub-step per click, for example from 2 to 3. The base class does no bounds
    /// check, so overrides must decide what each value means.
    /// </summary>
    public virtual void OnClickNextStep(GameObject kObject)
    {
        nSubEvent++;
    }
    public virtual void OnHarvestResource(DefaultBuilding kBuilding) { }    // Tutorial 30
    public virtual void OnClickIndicator(GameObject kObject) { }
    public virtual void OnClickUseSkill(SkillController kController) { }
    public virtual void OnSelectSoldierForGenerate(int iUnitIndex) { }
    public virtual void OnClickBackButton(GameObject kObject) { }
    
    public virtual void OnClickStartBuild(GameObject kObject) { }

    public virtual void OnClickAcceptBuild(GameObject kTarget) { }

    public virtual void OnClickCancelBuild(GameObject kTarget) { }

    public virtual void OnClickSelectBuilding(DefaultBuilding kBuilding) { }
    public virtual void OnChangeViewToTownMenu() { }
    public virtual void OnCloseBuildUpgradeWindow(bool bFromNetwork) { } //Tutorial 40
    public virtual void OnRequestUnitGeneration(int iUnitIndex, int iCount) { }
    public virtual void OnCompleteGenerateUnit(int iUnitIndex, int iCount) { }
    public virtual void OnCancelGenerateUnit(int iUnitIndex) { }

    public virtual void OnLoadCompleteTownScene() { }   //Tutorial 40
    public virtual void OnHeroEquipGem(long HeroDBKey, byte SlotIndex, int ItemIndex) { } //Tutorial 120

    /// <summary>
    /// Overrides that do not call the base leave ConfigureBattleButtons uncalled.
    /// </summary>
    public virtual void OnLoadCompleteBattleScene()
    {
        Parent.ConfigureBattleButtons();
    }

    public virtual void OnLoadCompleteFriendScene() { }
    /// <summary>
    /// A click on a button the step does not expect pauses the tutorial through
    /// Parent.PauseTutorial, not through this object's own PauseTutorial.
    /// </summary>
    public virtual void OnClickOtherButton(GameObject kObject)
    {
        Parent.PauseTutorial();
    }

    public virtual void OnGenerationUnit(SoldierUnit kUnit) { }
    public virtual void OnGenerationBunkerUnit(BunkerBuilding kBuilding) { }

    public virtual void OnDefenceBattleEnd() { }
    public virtual void OnAttackBattleEnd() { }
    public virtual void OnGenerationRentUnit(SoldierUnit kUnit) { }
    // End. Battle Tutorial(B)

    // Back Tutorial(B)
    public virtual void OnFinishedTerrainClose() { }
    // End. Back Tutorial(B)

    public virtual void OnFinishedDelayCall(int iElement) { }

    // Tutorial.120
    public virtual int GetSoldierCount(int iUnitIndex, int iUnitCount) { return iUnitCount; }
    /// <summary>
    /// Together with GetTutorialSoldierCount, this returns 0 by default, meaning no tutorial
    /// soldier is set.
    /// </summary>
    public virtual int GetTutorialSoldierIndex() { return 0; }
    public virtual int GetTutorialSoldierCount() { return 0; }
    public virtual void RemoveRemainSoldierCount(int iUnitIndex) { }

	public virtual void OnFinishedBattleEndEffect() { } // Tutorial 140
	public virtual void OnChangeBuildingState(DefaultBuilding kBuilding) { } //Tutorial 150

    // buildingmaster에서
    public virtual void OnBuildingUpgradeStart(DefaultBuilding kBuilding) { }    // Tutorial 170
    public virtual void OnBuildingUpgradeFinished(DefaultBuilding kBuilding) { }    // Tutorial 170
    
	public virtual void OnBattleFinished(){} // Tutorial 190
	public virtual void OnCreatedNick(){} // Tutorial.200
    public virtual void OnDisconnectedNetwork() { } // Tutorial.240

    // AltarWindow
    public virtual void OnSetAltarHero() { } // Tutorial 280
    public virtual void OnResetAltarHero() { } // Tutorial 280

    // NetworkManager
    public virtual void OnEntityEnterDeath(EntitySystem.Entity kEntity) { } // Tutorial.330

    // EntitySystem.Entity
    public virtual void OnEntityDeath(EntitySystem.Entity kEntity) { }  // // Tutorial.340
    public virtual void OnEntityDamage(EntitySystem.Entity kAttacker, 
                                       EntitySystem.Entity kEntity, float fHPRate) { } // Tutorial.340
    public virtual void OnUsedGimmickSkill(int iSkillIndex) { } // Tutorial.341
    public virtual void OnUsedAttackSkill(SoldierUnit kOwner, int iSkillIndex) { } // Tutorial.342
    public virtual void OnStartDefenceSkillAttack(EntitySystem.Entity kAttacker) { } // Tutorial.350
    public virtual void OnEndDefenceSkillAttack(EntitySystem.Entity kAttacker) { } // Tutorial.350
    public virtual void OnDestoryDefenceSkill(int iSkillIndex) { } // Tutorial.350

    // Tutorial.360
    public virtual Vector3 GetSecurityAreaPos(Vector3 kPos) { return (kPos); }
    public virtual void OnSetSecurityArea(Vector3 kPos, DefaultBuilding kBuilding) { }

    /// <summary>
    /// Returns true, so the player keeps control of the defence tower unless a step overrides this.
    /// </summary>
    public virtual bool IsEnableToDefenceTowerControl() { return (true); } // Tutorial.360

    // Tutorial.370
    public virtual void OnUsedDefenceSkill(int iSkillIndex) { }
    public virtual void OnDefenceSkillFinished(EntitySystem.Entity kAttacker) { }

    public virtual void OnClickSkipTutorial() { } // Tutorial.400

    // Tutorial.420
    public virtual void OnUserCtrlMove(EntitySystem.Entity kEntity) { }
    public virtual void OnUserCtrlAttack(EntitySystem.Entity kEntity) { }

    public virtual void OnCompleteHeroLevelUp(bool MaxLevel) { }
    public virtual void OnCompleteEffect() { }

    /// <summary>
    /// Any hero index is accepted by default.
    /// </summary>
    public virtual bool CheckHeroIndex(int heroIndex) { return true; }
    public virtual void OnClick3DIndicator(Vector3 kMousePos) { }

    // Tutorial.0200
    public virtual void OnClickWorldPosition(Vector3 kMousePos) { }

    // TutorialA
    public virtual void OnClickTownMenuButton(GameObject kObject) { }
    public virtual void OnClickGoToRememberance(GameObject kObject) { }
    public virtual void OnClickEndRememberance(GameObject kObject) { }

    public virtual bool CheckUsableDefenceSkill(EntitySystem.Entity kTarget, Vector3 kPos) { return true; } //Tutorial.30000

    public virtual void OnChangeBattleState(NewBattleMaster.BattleState eState) { } //Tutorial_3

    public virtual void OnRealStartBattle() { }

    public virtual void OnSelectLobbyHero(WD_Struct.HeroInfo kInfo) { } //30500
    public virtual void OnOpenTeamPosMyHeroList() { }   //30500

    public virtual void OnUpdateDestroyRate(float fRate) { } // Tutorial1

    public virtual void OnGainCrystalEnergy(float fAmount) { }

    public virtual void OnEndMiniGame1() { }
    public virtual void OnCloseMiniGame1Window() { }

    // The shown button that sends szFunction.
    protected static GameObject FindButton(string szFunction)
    {
        // Scans every UIButtonMessage in the scene and returns the first one whose functionName
        // matches and that is active in the hierarchy. If several buttons match, the order of
        // FindObjectsOfType decides which one is returned. Returns null when none matches.
        foreach (UIButtonMessage kMsg in UnityEngine.Object.FindObjectsOfType<UIButtonMessage>())
        {
            if (kMsg.functionName == szFunction && kMsg.gameObject.activeInHierarchy)
                return kMsg.gameObject;
        }
        return null;
    }
}
