/*
 * Runs a placeable building entity in both the town and battle scenes. Awake2 loads asset
 * references from their stored paths, attaches the construction, hit and state-machine behaviors,
 * and builds the bottom tile and disable-area objects. Start2 expands buff index strings and
 * creates the HP bar. Table rows for base, stats, info, skill, tech tree and produce are looked up
 * lazily by TableIndex and cached in private fields. Construction and upgrade calls spawn a
 * size-based effect model that follows the building and hook completion callbacks on
 * ConstructionBehavior. In battle, hits go through OnPostHit and the Idle, Death and EventWait
 * states, ending in ruin creation and obstacle release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using GameCore;
using TBL;
using EntitySystem;
using WD_Define;

public partial class DefaultBuilding : Entity
{
    public Vector3 ScaleForUI = new Vector3(18.0f, 18.0f, 18.0f);

    /// <summary>
    /// Maps the IsMirror flag to the mirror enum: true reads as M_360 and false as M_180. Setting
    /// any value other than M_360, including M_180, clears IsMirror, so the flag is the only stored
    /// state.
    /// </summary>
    public WD_Define.MIRROR_TYPE MirrorType
    {
        get
        {
            if( IsMirror == true )
            {
                return WD_Define.MIRROR_TYPE.M_360;
            }
            else
            {
                return WD_Define.MIRROR_TYPE.M_180;
            }
        }
        set
        {
            switch(value)
            {
            case WD_Define.MIRROR_TYPE.M_360:
                IsMirror = true;
                break;
            case WD_Define.MIRROR_TYPE.M_180:
            default:
                IsMirror = false;
                break;
            }
        }
    }

    /// <summary>
    /// Excluded from serialization and hidden in the Inspector. It starts at 0 and is passed to the
    /// plunder UI when a mine or storehouse is destroyed in CreateRuinAndDelObstacles.
    /// </summary>
    [NonSerializedAttribute]
    [HideInInspector]
    public Int32    DBKeyForServer = 0;

    [HideInInspector]
    public bool     IsEnableToPlace = true;

    /// <summary>
    /// Stored mirror flag read by CheckMirrorRotate, which turns the building 90 degrees on Y and
    /// negates its Z scale while the flag is true. ChangeUpgradeBuilding copies it onto the
    /// replacement building.
    /// </summary>
    public bool     IsMirror = false;

    public AudioClip    AudioClip_SelectSound;

    public String       AudioClip_SelectSound_path;

    public AnimationClip    IdleAnimation;

    /// <summary>
    /// Read by ChangeColliderToObsSize. In a battle scene, a building with this set to false keeps
    /// its normal box collider unless the caller passes false to skip that check.
    /// </summary>
    public bool     IsObstacle = true;
    /// <summary>
    /// When false, InitBuildGuidePanel and ReInitBuildGuidePanel create no bottom tile and
    /// InitDisableArea creates no disable-area object.
    /// </summary>
    public bool     MakeBottom = true;
    public AnimationClip    DeadAnimation;
    public AnimationClip    CastingAnimation;    
    
    public WD_Define.BUILDING_CATEGORY Category;
    public WD_Define.BUILDING_TYPE Type;
    public WD_Define.BUILDING_STATE BuildingState;
    /// <summary>
    /// The Death state uses this for both the delayed bullet-time shake on entry and the camera
    /// shake on exit.
    /// </summary>
    public ScreenShakeType ShakeScaleAtDestoryType = ScreenShakeType.Large;
    [HideInInspector]
    public Boolean  AlreadyBuildOn = false;
    [HideInInspector]
    public Boolean  FromRebuildView = false;
    public BuildingResource BuildingResources;
    public BuffEffect[] BuffEffectList;
    [HideInInspector]
    public GameObject _Inst_BuildGuidePanel;
    /// <summary>
    /// A negative value, the default, skips the delayed shake in Death.Enter. Zero or more
    /// schedules the shake with this delay.
    /// </summary>
    public float ShakeDelayTime = -1.0f;
    public float RealMakeBuildingTime;

    //-정밀검사 체크 변수들
    public float ShakeTimeAtDestroy;

    /// <summary>
    /// Cleared once the Death state has been set through SetCurrentState. After that, every
    /// SetCurrentState call returns the current state without changing it.
    /// </summary>
    private Boolean FiniteStateChangable = true;
    private Boolean mLayerIsNormal = true;


    protected Dictionary<GameObject, Int32> Dic_Layers = new Dictionary<GameObject, int>();

    /// <summary>
    /// Effect instances made from BuildingManager's construct-effect prefab during construction and
    /// upgrade. This building owns them and destroys them in Initialize, Release and on completion.
    /// SetPosition and SetActive keep them in step with the building.
    /// </summary>
    private GameObject              UnderconstructingModel;
    private GameObject              UpgradingModel;

    /// <summary>
    /// Set by ChangeColliderToObsSize and cleared by ChangeColliderToOriginSize.
    /// IsInsideObstacleArea answers false while this is false.
    /// </summary>
    private Boolean                         ColliderIsObstacle = false;
    /// <summary>
    /// Cached table rows. Each one is filled on first use by the matching getter below and fetched
    /// again while it is null or while its index field is 0.
    /// </summary>
    private TBL.WD_Building.BuildingBase.Values BuildingBase_DB = null;
    private TBL.WD_Building.BuildingUpgrade_Stat.Values BuildingStat_DB = null;
    private TBL.WD_Building.BuildingInfo.Values BuildingInfo_DB = null;
    private TBL.WD_Building.BuildingSkill.Values BuildingSkill_DB = null;
    private TBL.WD_Building.BuildingTechTree.Values BuildingTechTree_DB = null;
    private TBL.WD_Building.BuildingProduce.Values BuildingProduce_DB = null;

    /// <summary>
    /// Scratch list that GetBuffEffectByIndex clears and refills on every call. The buff handlers
    /// read it right after that call, so its contents hold only until the next lookup.
    /// </summary>
    private List<BuffEffect>        mFoundEffects = new List<BuffEffect>();

    public ConstructionBehavior ConstructionBehavior;
    [HideInInspector]
    public HitableBehavior HittableBehavior;
    public GameObject ConstructionProgressBarInst;
    public BattleAcquireItem AcquireItems = new BattleAcquireItem();

    protected Animation AniParent;

#region Database Map
    private BuildingBottom      kBottom;
    private TweenScale[]        kTweenScales;

    private Animation           AnimationParent;

    /// <summary>
    /// Captured in Awake2 before any buff runs. Buff effects with a positive Scale multiply these
    /// values and restore them when the buff is removed, so scaling never compounds.
    /// </summary>
    private Vector3             OriginScale = Vector3.zero;
    private Single              OriginSize = 0f;

    /// <summary>
    /// Handles to the states registered in RegisterFSM. SetCurrentState and PlayAnimationByFSMID
    /// compare against them by reference.
    /// </summary>
    protected State                   mStateIdle;
    protected State                   mStateDeath;
    protected State                   acs;

    public Boolean mIsAlreadyDestroy = false;

    public Global.ShakeInfo ShakeInfo;

    private float OriginSizeX = 1.0f;
    private float OriginSizeY = 1.0f;
    /// <summary>
    /// Y Euler angle captured at the end of Awake2. CheckMirrorRotate builds the mirrored rotation
    /// from this base rather than from the current angle, so repeated calls never keep adding 90
    /// degrees.
    /// </summary>
    private float fOriginYRotation;
    public FiniteStateMachineBehavior FiniteStateMachineBehavior;
    /// <summary>
    /// Created outside the town scene, parented to the HP transform and left inactive until OnHPBar
    /// shows it.
    /// </summary>
    private HPBarController InstanceOfHPBar;
#endregion

    /// <summary>
    /// Resets the building for reuse. It destroys leftover construction or upgrade effect models,
    /// reinitialises BuildingEffect and rebuilds the bottom tile. Outside the town scene it also
    /// creates the HP bar, but only if none exists yet.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();

        if( UnderconstructingModel != null )
        {
            Destroy(UnderconstructingModel);
            UnderconstructingModel = null;
        }

        if( UpgradingModel != null )
        {
            Destroy(UpgradingModel);
            UpgradingModel = null;
        }

        BuildingEffect kEffect = GetComponent<BuildingEffect>();

        if( kEffect != null )
        {
            kEffect.Initialize();
        }

        ReInitBuildGuidePanel();

        // The null check stops a repeated Initialize, or a bar already made in Start2, from
        // producing a second HP bar.
        if( GlobalData.Instance.IsTownScene == false && InstanceOfHPBar == null )
        {
            GameObject kHpbarInst = UnityEngine.Object.Instantiate(ObjectManager.Instance.Prefab_HPBar_Building) as GameObject;
            InstanceOfHPBar = kHpbarInst.GetComponent<HPBarController>();
            InstanceOfHPBar.transform.parent = GetHPTransform();
            InstanceOfHPBar.transform.localPosition = Vector3.zero;
            InstanceOfHPBar.Initialize(this);
            // The bar starts hidden and only appears when OnHPBar calls Show on it.
            InstanceOfHPBar.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Pushes the current HP percentage to BuildingEffect so its visuals match the HP level. It
    /// does not do the wider reset that Initialize performs.
    /// </summary>
    public void InitializeForGuildWar()
    {
        BuildingEffect kEffect = GetComponent<BuildingEffect>();

        if( kEffect != null )
        {
            kEffect.OnHPChanged(GetHPRate());
        }
    }

    /// <summary>
    /// Destroys only the two effect models. Unlike Initialize, it leaves the bottom tile,
    /// BuildingEffect and HP bar untouched.
    /// </summary>
    public void Release()
    {
        if( UnderconstructingModel != null )
        {
            Destroy(UnderconstructingModel);
            UnderconstructingModel = null;
        }

        if( UpgradingModel != null )
        {
            Destroy(UpgradingModel);
            UpgradingModel = null;
        }
    }

    /// <summary>
    /// Starts a short positional shake of ShakeObject, which FastUpdate then plays out. It returns
    /// without starting when a shake is still running (intensity above zero), when there is no
    /// ShakeObject, or when ShakeRestartableTime is positive and later than the current time.
    /// </summary>
    protected void Shake()
    {
        if( ShakeInfo.ShakeIntensity > 0.0f )
        {
            return;
        }

        if( BuildingResources.ShakeObject == null )
        {
            return;
        }

        if( ShakeInfo.ShakeRestartableTime > 0.0f
            && ShakeInfo.ShakeRestartableTime > Time.time )
        {
            return;
        }

        // Origin position and rotation are saved so FastUpdate can put the object back exactly
        // when the shake ends. Intensity 0.1 decaying by 0.001 per frame would last 100 frames. At
        // 60 frames per second, the 0.8 second duration ends the shake first, after about 48
        // frames.
        ShakeInfo.OriginPosition = BuildingResources.ShakeObject.transform.position;
        ShakeInfo.OriginRotation = BuildingResources.ShakeObject.transform.rotation;
        ShakeInfo.ShakeDuration = 0.8f;
        ShakeInfo.ShakeStartTime = 0.0f;
        ShakeInfo.ShakeIntensity = 0.1f;
        ShakeInfo.ShakeDecay = 0.001f;
        ShakeInfo.IsShaking = true;
    }

    public override Boolean CheckBuildingCategory(WD_Define.BUILDING_CATEGORY eCategory)
    {
        return Category == eCategory;
    }

    public override Boolean CheckBuildingType(WD_Define.BUILDING_TYPE eType)
    {
        return Type == eType;
    }

    public override Boolean IsNormalBuilding()
    {
        return true;
    }

    /// <summary>
    /// Drops the references to the attached behaviors before the base disposal runs. The behaviors
    /// themselves are not destroyed here.
    /// </summary>
    protected override void Dispose(Boolean disposing)
    {
        ConstructionBehavior = null;
        HittableBehavior = null;
        FiniteStateMachineBehavior = null;

        base.Dispose(disposing);
    }

    /// <summary>
    /// Swaps the building's own BoxCollider for the ObstacleCollider's collider and marks the
    /// obstacle area active. In a battle scene with the default argument, buildings whose
    /// IsObstacle is false are left as they are; passing false forces the swap.
    /// </summary>
    public void ChangeColliderToObsSize(Boolean bIgnoreObstacle = true)
    {
        if(    GlobalData.Instance.IsBattleScene == true
            && bIgnoreObstacle == true
            && IsObstacle == false )
        {
            return;
        }

        ColliderIsObstacle = true;

        BoxCollider kBox = GetComponent<BoxCollider>();

        if( kBox != null )
        {
            kBox.enabled = false;
        }

        if( BuildingResources.ObstacleCollider != null && BuildingResources.ObstacleCollider.collider != null )
        {
            BuildingResources.ObstacleCollider.collider.enabled = true;
        }
    }

    /// <summary>
    /// Axis-aligned square test on X and Z around the building position, inclusive at the edges; Y
    /// is ignored. Example: Size 3 gives HalfSize 2, so with center (10, 0, 10) any X and Z from 8
    /// to 12 count as inside.
    /// </summary>
    public Boolean IsInsideObstacleArea(Vector3 kPos)
    {
        if( ColliderIsObstacle == false )
        {
            return false;
        }

        // Size minus one is truncated toward zero. Size 1.5 therefore gives HalfSize 0, and only a
        // point exactly on the center passes.
        Int32 HalfSize = (Int32)(Size - 1.0f);
        Vector3 vCenter = GetPosition();

        if(    kPos.x >= vCenter.x - HalfSize
            && kPos.x <= vCenter.x + HalfSize
            && kPos.z >= vCenter.z - HalfSize
            && kPos.z <= vCenter.z + HalfSize )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Recomputes rotation and scale from IsMirror, so calling it again gives the same result.
    /// Mirrored means the origin Y angle plus 90 and a negative Z scale; unmirrored means the
    /// origin angle and a positive Z scale. Abs keeps the Z magnitude, so Z 18 becomes -18 and then
    /// 18 again.
    /// </summary>
    public void CheckMirrorRotate()
    {
        Vector3 vAngles = OwnerTransform.localEulerAngles;
        vAngles.y = ( IsMirror == true ) ? fOriginYRotation + 90.0f : fOriginYRotation;
        OwnerTransform.localEulerAngles = vAngles;

        Vector3 vScale = OwnerTransform.localScale;
        vScale.z = ( IsMirror == true ) ? -Mathf.Abs(vScale.z) : Mathf.Abs(vScale.z);
        OwnerTransform.localScale = vScale;
    }

    /// <summary>
    /// Flips between the two mirror types through the property, which toggles IsMirror, then
    /// applies the new orientation at once.
    /// </summary>
    public void TurnMirrorType()
    {
        if( MirrorType == WD_Define.MIRROR_TYPE.M_360 )
        {
            MirrorType = WD_Define.MIRROR_TYPE.M_180;
        }
        else
        {
            MirrorType = WD_Define.MIRROR_TYPE.M_360;
        }

        CheckMirrorRotate();
    }

    /// <summary>
    /// Reverse of ChangeColliderToObsSize. It re-enables the BoxCollider, disables the obstacle
    /// collider and clears ColliderIsObstacle, so IsInsideObstacleArea returns false afterwards.
    /// </summary>
    public void ChangeColliderToOriginSize()
    {
        BoxCollider kBox = GetComponent<BoxCollider>();

        if( kBox != null )
        {
            kBox.enabled = true;
        }

        if( BuildingResources.ObstacleCollider != null && BuildingResources.ObstacleCollider.collider != null )
        {
            BuildingResources.ObstacleCollider.collider.enabled = false;
        }

        ColliderIsObstacle = false;
    }

    /// <summary>
    /// Fills each building asset reference that is not already assigned by loading it from
    /// BundleResources with its stored path; references set in the prefab are kept. Awake2 calls
    /// this before construction or guide-panel code needs these objects.
    /// </summary>
    private void WriteBuildingResourcesPath()
    {
        if( BuildingResources.UnderconstructObject == null )
        {
            BuildingResources.UnderconstructObject = BundleResources.Load( BuildingResources.UnderconstructObject_path ) as GameObject;
        }

        if( BuildingResources.UpgradingObject == null )
        {
            BuildingResources.UpgradingObject = BundleResources.Load( BuildingResources.UpgradingObject_path ) as GameObject;
        }

        if( BuildingResources.ChangeEndObject == null )
        {
            BuildingResources.ChangeEndObject = BundleResources.Load( BuildingResources.ChangeEndObject_path ) as GameObject;
        }

        if( BuildingResources.BuildGuidePanel == null )
        {
            BuildingResources.BuildGuidePanel = BundleResources.Load( BuildingResources.BuildGuidePanel_path ) as GameObject;
        }

        if( BuildingResources.ShadowObj == null )
        {
            BuildingResources.ShadowObj = BundleResources.Load( BuildingResources.ShadowObj_path ) as GameObject;
        }

        if( BuildingResources.GuideGridTileObj == null )
        {
            BuildingResources.GuideGridTileObj = BundleResources.Load( BuildingResources.GuideGridTileObj_path ) as GameObject;
        }
    }

    /// <summary>
    /// Loads the progress bar prefab the same way. ConstructionBehavior is dereferenced without a
    /// check, so it must be assigned on the prefab before Awake2.
    /// </summary>
    private void WriteConstrunctionPath()
    {
        if( ConstructionBehavior.ProgressbarPrefab == null )
        {
            ConstructionBehavior.ProgressbarPrefab = BundleResources.Load( ConstructionBehavior.ProgressbarPrefab_path ) as GameObject;
        }
    }

#region Unity methods
    /// <summary>
    /// The order here matters. Scale, size and the child Animation are captured before base.Awake2.
    /// Asset references are loaded before the construction behavior is attached. The FSM behavior
    /// is added before RegisterFSM puts states into it. The Y rotation is read only after all of
    /// this setup, for later mirroring.
    /// </summary>
    protected override void Awake2()
    {
        OriginScale = transform.localScale;
        OriginSize = Size;
        AnimationParent = GetComponentInChildren<Animation>();
        // The master buff effects come from BuffEffectManager; Start2 later expands their index
        // fields into BuffIndexes.
        BuffEffectList = BuffEffectManager.Instance.MakeMasterBuffEffects( this).ToArray();

        base.Awake2();

        WriteBuildingResourcesPath();
        WriteConstrunctionPath();

        if( AudioClip_SelectSound == null )
        {
            AudioClip_SelectSound = BundleResources.Load( AudioClip_SelectSound_path ) as AudioClip;
        }

        // Construction is attached only to buildings not yet built in the town scene. The
        // construction and upgrade methods below check GetBehavior for it before doing anything.
        if(    AlreadyBuildOn == false
            && GlobalData.Instance.IsTownScene == true )
        {
            this.AddBehavior( ConstructionBehavior );
        }

        // All five destroy thresholds start at 0. OnPostHit treats 0 as off, so a threshold fires
        // only after it has been set above 0.
        AcquireItems.fDestroyRate1 = 0.0f;
        AcquireItems.fDestroyRate2 = 0.0f;
        AcquireItems.fDestroyRate3 = 0.0f;
        AcquireItems.fDestroyRate4 = 0.0f;
        AcquireItems.fDestroyRate5 = 0.0f;

        // Only hittable buildings get a HitableBehavior, and its post-hit callback is routed to
        // OnPostHit. SendHitMessage drops hits when the behavior is absent.
        if( IsHittable == true )
        {
            HittableBehavior = this.AddBehavior<HitableBehavior>();
            HittableBehavior.onPostHit = new HitableBehavior.OnPostHit(this.OnPostHit);
        }
        FiniteStateMachineBehavior = this.AddBehavior<FiniteStateMachineBehavior>();
        RegisterFSM();
        InitSubObjPosForZFighting();
        InitBuildGuidePanel();
		BuildingEffect kEffect = GetComponent<BuildingEffect>();
		
        if( kEffect != null )
        {
		    kEffect.Initialize();
        }
        fOriginYRotation = transform.localEulerAngles.y;

        CheckRenderer();
        InitDisableArea();
    }

    /// <summary>
    /// Picks the first child Animation whose animation property is set and expands every buff
    /// effect's index fields into BuffIndexes. It then creates the HP bar for hittable buildings
    /// outside the town, and collects the TweenScale components that OnSelectedBuilding plays.
    /// </summary>
    protected override void Start2()
    {
        Animation[] AnimationParents = GetComponentsInChildren<Animation>();
        for( Int32 i = 0; i < AnimationParents.Length; ++i )
        {
            if( AnimationParents[i].animation != null )
            {
                AniParent = AnimationParents[i];
                break;
            }
        }

        // Entries are appended to BuffIndexes without clearing it or removing duplicates.
        // GetBuffEffectByIndex stops at the first match per effect, so a repeated index does not
        // add the effect twice.
        for( Int32 i = 0; i < BuffEffectList.Length; ++i)
        {
            BuffEffect kEffect = BuffEffectList[i];

            if( kEffect.BuffIndex > 0 )
            {
                kEffect.BuffIndexes.Add( kEffect.BuffIndex );
            }

            // BuffIndexMulti is a comma-separated list in which each item is a single index or an
            // inclusive range written start~end. Example: 3,7~9 adds 3, 7, 8 and 9. Values of zero
            // or less are skipped, as are ranges with a non-positive start or end.
            if( kEffect.BuffIndexMulti.Length > 0 )
            {
                String[] BuffIndexes = kEffect.BuffIndexMulti.Split(new char[]{','});

                for( Int32 j = 0; j < BuffIndexes.Length; ++j)
                {
                    if( BuffIndexes[j].Contains( "~" ) == true )
                    {
                        String[] SubStrings = BuffIndexes[j].Split(new char[]{'~'});
                        Int32 StartIndex = Convert.ToInt32(SubStrings[0]);
                        Int32 EndIndex = Convert.ToInt32(SubStrings[1]);

                        // A reversed range such as 9~7 passes this check but adds nothing, because
                        // the loop runs only while k is at most EndIndex.
                        if( StartIndex > 0 && EndIndex > 0 )
                        {
                            for( Int32 k = StartIndex; k <= EndIndex; ++k)
                            {
                                kEffect.BuffIndexes.Add(k);
                            }
                        }
                    }
                    else
                    {
                        Int32 BuffIndex = Convert.ToInt32(BuffIndexes[j]);

                        if( BuffIndex > 0 )
                        {
                            kEffect.BuffIndexes.Add(BuffIndex);
                        }
                    }
                }
            }
        }

        // Same creation as in Initialize, but this path also requires IsHittable.
        if (IsHittable == true && GlobalData.Instance.IsTownScene == false)
        {
            GameObject kHpbarInst = UnityEngine.Object.Instantiate(ObjectManager.Instance.Prefab_HPBar_Building) as GameObject;
            InstanceOfHPBar = kHpbarInst.GetComponent<HPBarController>();
            InstanceOfHPBar.transform.parent = GetHPTransform();
            InstanceOfHPBar.transform.localPosition = Vector3.zero;
            InstanceOfHPBar.Initialize(this);
            InstanceOfHPBar.gameObject.SetActive(false);
        }        

        base.Start2();

        // Until this runs, kTweenScales is null and OnSelectedBuilding returns early.
        kTweenScales = GetComponentsInChildren<TweenScale>();
    }

    // Use this for initialization
    public override void Birth()
    {
        base.Birth();
    }

    /// <summary>
    /// Destroys only the Animation component found in Awake2, not its GameObject.
    /// PlayWorkingAnimation returns early afterwards because AnimationParent is null.
    /// </summary>
    public virtual void RemoveAnimationComponent()
    {
        if( AnimationParent != null )
        {
            Destroy(AnimationParent);
            AnimationParent = null;
        }
    }

    // Update is called once per frame
	protected override void Update2(int iCurFrame, float DeltaTime)
	{
	    base.Update2(iCurFrame, DeltaTime);
	}

    /// <summary>
    /// Empty virtual hook that subclasses can override.
    /// </summary>
    public virtual void UpdateBuilding()
    {
        ;
    }

    /// <summary>
    /// Restarts each child TweenScale from its beginning to give a selection pulse. Null entries
    /// are skipped.
    /// </summary>
    public void OnSelectedBuilding()
    {
        if( kTweenScales == null )
        {
            return;
        }

        for( Int32 i = 0; i < kTweenScales.Length; ++i)
        {
            if( kTweenScales[i] == null )
            {
                continue;
            }
                
            kTweenScales[i].enabled = true;
            kTweenScales[i].Reset();
            kTweenScales[i].Play( true );
        }
    }

    /// <summary>
    /// Reads the bottom type from the BuildingBottom on the obstacle collider object, or returns
    /// Normal when there is no such object. This method and the four after it call the
    /// BuildingBottom component without a null check, so the ObstacleCollider object must carry
    /// one.
    /// </summary>
    public BuildingBottom.BottomType GetBottomType()
    {
        if( BuildingResources.ObstacleCollider != null )
        {
            return BuildingResources.ObstacleCollider.GetComponent<BuildingBottom>().GetBottomType();
        }

        return BuildingBottom.BottomType.Normal;
    }

    public void ChangeBottomType(BuildingBottom.BottomType eType)
    {
        if( BuildingResources.ObstacleCollider != null )
        {
            BuildingResources.ObstacleCollider.GetComponent<BuildingBottom>().ChangeBottomType(eType);
        }
    }

    public void ShowBottom()
    {
        if( BuildingResources.ObstacleCollider != null )
        {
            BuildingResources.ObstacleCollider.GetComponent<BuildingBottom>().ShowBottom();
        }
    }


    public void OnBottomEffect()
    {
        if( BuildingResources.ObstacleCollider != null )
        {
            BuildingResources.ObstacleCollider.GetComponent<BuildingBottom>().OnBottomEffect();
        }
    }

    public void OffBottomEffect()
    {
        if (BuildingResources.ObstacleCollider != null)
        {
            BuildingResources.ObstacleCollider.GetComponent<BuildingBottom>().OffBottomEffect();
        }
    }

    /// <summary>
    /// Plays out a shake started by Shake. Each frame, ShakeObject moves to a random point within a
    /// sphere of the current intensity around its saved origin, and the intensity drops by the
    /// decay. When intensity falls below zero or the elapsed time reaches the duration, the object
    /// snaps back to its saved position and rotation and shaking stops.
    /// </summary>
    public override void FastUpdate(int iCurFrame, float DeltaTime)
    {
        base.FastUpdate(iCurFrame, DeltaTime);

        if( BuildingResources.ShakeObject == null )
        {
            return;
        }

        if( ShakeInfo.IsShaking == false )
        {
            return;
        }

        BattleDebugger.Instance.ShowEntityStats(this, InstanceOfHPBar.DebugStat);
        ShakeInfo.ShakeStartTime += DeltaTime;

        if (ShakeInfo.ShakeIntensity > 0 && BuildingResources.ShakeObject != null)
        {
            float OriginY = BuildingResources.ShakeObject.transform.position.y;

            Vector3 NewPosition = ShakeInfo.OriginPosition + UnityEngine.Random.insideUnitSphere * ShakeInfo.ShakeIntensity;
            // Y is held at the object's current height, so the shake only moves it across the
            // ground plane.
            NewPosition.y = OriginY;

            BuildingResources.ShakeObject.transform.position = NewPosition;

            ShakeInfo.ShakeIntensity -= ShakeInfo.ShakeDecay;
        }

        if( ShakeInfo.ShakeIntensity < 0
           || ShakeInfo.ShakeStartTime >= ShakeInfo.ShakeDuration )
        {
            // Records the end time; Shake compares ShakeRestartableTime with Time.time before
            // letting a new shake begin.
            ShakeInfo.ShakeRestartableTime = Time.time;

            // Intensity is reset to exactly 0 so Shake's first guard no longer blocks the next
            // shake.
            ShakeInfo.ShakeIntensity = 0f;
            BuildingResources.ShakeObject.transform.position = ShakeInfo.OriginPosition;
            BuildingResources.ShakeObject.transform.rotation = ShakeInfo.OriginRotation;

            ShakeInfo.IsShaking = false;
        }
    }

    /// <summary>
    /// Registers the three states by name with their clips and makes Idle both the default and the
    /// current state. It is virtual so subclasses can add states. Overrides should still set
    /// mStateIdle and mStateDeath, because SetCurrentState, PlayAnimationByFSMID and the completion
    /// handlers compare against them.
    /// </summary>
    protected virtual void RegisterFSM()
    {
        mStateIdle = FiniteStateMachineBehavior.AddState<Idle>("Idle", IdleAnimation);
        mStateDeath = FiniteStateMachineBehavior.AddState<Death>("Death", DeadAnimation);
        acs = FiniteStateMachineBehavior.AddState<EventWait>("EventWait", null);
        FiniteStateMachineBehavior.SetDefaultState(mStateIdle);
        FiniteStateMachineBehavior.SetCurrentState(mStateIdle);
    }
#endregion

#region Database methods
    /// <summary>
    /// Unlike the other getters, this one goes through BuildingInfo: it finds the info row for
    /// TableIndex and uses that row's BaseBuilding_Index as the key into the base table. If no info
    /// row exists, the cached value, possibly null, is returned unchanged.
    /// </summary>
    public TBL.WD_Building.BuildingBase.Values GetBase()
    {
        if(    BuildingBase_DB == null
            || BuildingBase_DB.BaseBuildingIndex == 0 )
        {
            TBL.WD_Building.BuildingInfo.Values kInfo = TableManager.GetBuildingInfo(TableIndex);

            if( kInfo != null )
            {
                BuildingBase_DB = TBL.WD_Building.BuildingBase.map[kInfo.BaseBuilding_Index];
            }
        }

        return BuildingBase_DB;
    }

    /// <summary>
    /// Looks up the upgrade stat row by TableIndex and caches it. A missing key leaves the cache as
    /// it was and returns it, so GetMaxHP sees null and falls back to 1.
    /// </summary>
    public TBL.WD_Building.BuildingUpgrade_Stat.Values GetStat()
    {
        if(    BuildingStat_DB == null
            || BuildingStat_DB.BuildingIndex == 0 )
        {
            if( TBL.WD_Building.BuildingUpgrade_Stat.map.ContainsKey( TableIndex ) == true )
            {
                BuildingStat_DB = TBL.WD_Building.BuildingUpgrade_Stat.map[TableIndex];
            }
        }

        return BuildingStat_DB;
    }

    /// <summary>
    /// Same lazy lookup keyed by TableIndex into the info table. GetRemainBuildTime and OnHPBar
    /// read level and time from this row.
    /// </summary>
    public TBL.WD_Building.BuildingInfo.Values GetBuildingInfo()
    {
        if(    BuildingInfo_DB == null
            || BuildingInfo_DB.BuildingIndex == 0 )
        {
            if( TBL.WD_Building.BuildingInfo.map.ContainsKey( TableIndex ) == true )
            {
                BuildingInfo_DB = TBL.WD_Building.BuildingInfo.map[TableIndex];
            }
        }

        return BuildingInfo_DB;
    }

    public TBL.WD_Building.BuildingSkill.Values GetSkill()
    {
        if(    BuildingSkill_DB == null
            || BuildingSkill_DB.BuildingIndex == 0 )
        {
            if( TBL.WD_Building.BuildingSkill.map.ContainsKey( TableIndex ) == true )
            {
                BuildingSkill_DB = TBL.WD_Building.BuildingSkill.map[TableIndex];
            }
        }

        return BuildingSkill_DB;
    }

    /// <summary>
    /// Same lazy lookup keyed by TableIndex, into the tech tree table.
    /// </summary>
    public TBL.WD_Building.BuildingTechTree.Values GetUpgrade()
    {
        if(    BuildingTechTree_DB == null
            || BuildingTechTree_DB.BuildingIndex == 0 )
        {
            if( TBL.WD_Building.BuildingTechTree.map.ContainsKey( TableIndex ) == true )
            {
                BuildingTechTree_DB = TBL.WD_Building.BuildingTechTree.map[TableIndex];
            }
        }

        return BuildingTechTree_DB;
    }

    /// <summary>
    /// Checks the key before the cache. A building whose TableIndex is not in the produce table
    /// therefore always gets null, even if a row was cached earlier.
    /// </summary>
    public TBL.WD_Building.BuildingProduce.Values GetProduce()
    {
        if( TBL.WD_Building.BuildingProduce.map.ContainsKey( TableIndex ) == false )
        {
            return null;
        }

        if(    BuildingProduce_DB == null
            || BuildingProduce_DB.BuildingIndex == 0 )
        {
            BuildingProduce_DB = TBL.WD_Building.BuildingProduce.map[TableIndex];
        }        

        return BuildingProduce_DB;
    }

    /// <summary>
    /// Finds the produce row of the building at max level in the same base family. The row is
    /// read from the table on each call and is not cached.
    /// </summary>
    public TBL.WD_Building.BuildingProduce.Values GetMaxProduce()
    {
        if( TBL.WD_Building.BuildingProduce.map.ContainsKey(TableIndex) == false )
        {
            return null;
        }
        // Scans every info row for one that shares this building's base index and sits at
        // GlobalData's max building level. The first match's BuildingIndex is the key into the
        // produce table. The base lookup is repeated on each pass.
        for( Int32 i = 0 ; i < TBL.WD_Building.BuildingInfo.list.Count ; ++i )
        {
            TBL.WD_Building.BuildingInfo.Values kInfo = TBL.WD_Building.BuildingInfo.list[i];
            if( kInfo.BaseBuilding_Index != TableManager.GetBuildingBaseByTableIndex( TableIndex ).BaseBuildingIndex )
            {
                continue;
            }
            if( kInfo.BuildingLevel != GlobalData.Instance.MaxBuildingLv )
            {
                continue;
            }
            return TBL.WD_Building.BuildingProduce.map[kInfo.BuildingIndex];
        }

        return null;
    }

    /// <summary>
    /// Returns the level of the first building in this base family, in info-table order, whose
    /// produce row lists ItemIndex. It returns -1 when this building has no produce row and 1 when
    /// no family member produces the item. Example: if the level 3 row is the first one listing
    /// item 42, asking for 42 returns 3.
    /// </summary>
    public Int32 GetProduceBuildingLevel(Int32 ItemIndex)
    {
        if( TBL.WD_Building.BuildingProduce.map.ContainsKey(TableIndex) == false )
        {
            return -1;
        }

        for( Int32 i = 0 ; i < TBL.WD_Building.BuildingInfo.list.Count ; ++i )
        {
            TBL.WD_Building.BuildingInfo.Values kInfo = TBL.WD_Building.BuildingInfo.list[i];

            if( kInfo.BaseBuilding_Index != TableManager.GetBuildingBaseByTableIndex( TableIndex ).BaseBuildingIndex )
            {
                continue;
            }

            TBL.WD_Building.BuildingProduce.Values BuildingProduce = TableManager.GetBuildingProduce( kInfo.BuildingIndex );

            foreach(Int32 ProduceItemIndex in BuildingProduce.ItemProduceIndexs)
            {
                if(ItemIndex == ProduceItemIndex)
                {
                    return kInfo.BuildingLevel;
                }
            }
        }

        return 1;
    }

    /// <summary>
    /// Returns CompleteSec from this building's info row as stored in the table. It does not look
    /// at any running construction timer.
    /// </summary>
    public Single GetRemainBuildTime()
    {
        return GetBuildingInfo().CompleteSec;
    }
#endregion

    /// <summary>
    /// Creates (Size*2) squared tiles at the building's position and rotation, as children, and
    /// records them in GuideGridTileList; Size 2 creates 16. A fractional bound rounds up, so Size
    /// 1.25 gives a bound of 2.5 and a 3 by 3 grid.
    /// </summary>
    private void InitGuideGridTile()
    {
        if( BuildingResources.GuideGridTileObj != null )
        {
            for( Int32 i = 0; i < (Size * 2); ++i )
            {
                for( Int32 j = 0; j < (Size * 2); ++j )
                {
                    GameObject whiteTilePrefab = UnityEngine.Object.Instantiate(BuildingResources.GuideGridTileObj, gameObject.transform.position, gameObject.transform.rotation) as GameObject;
                    whiteTilePrefab.transform.parent = gameObject.transform;
                    BuildingResources.GuideGridTileList.Add(whiteTilePrefab);
                }
            }
        }
    }

    /// <summary>
    /// Places the shadow object at a local height of 0.04, above the bottom tile that is placed at
    /// 0.02, so the two flat surfaces do not share a plane.
    /// </summary>
    private void InitSubObjPosForZFighting()
    {
        if( BuildingResources.ShadowObj != null )
        {
            Vector3 v = BuildingResources.ShadowObj.transform.localPosition;
            v.y = 0.04f;
            BuildingResources.ShadowObj.transform.localPosition = v;
        }
    }

    /// <summary>
    /// Creates the bottom tile through TileLayerHelper only when none exists and MakeBottom is set.
    /// The tile is parented 0.02 above the building origin and stored as ObstacleCollider with its
    /// collider disabled; ChangeColliderToObsSize later enables that collider.
    /// </summary>
    private void InitBuildGuidePanel()
    {
        if( BuildingResources.ObstacleCollider == null && MakeBottom == true)
        {
            GameObject obj = TileLayerHelper.Instance.InstantiateBuildingBottom(this);
            if ( obj == null ) return;

            obj.transform.parent = this.transform;
            obj.transform.localPosition = new Vector3(0.0f, 0.02f, 0.0f);
            BuildingResources.ObstacleCollider = obj;
            BuildingResources.ObstacleCollider.collider.enabled = false;
        }
    }

    /// <summary>
    /// Builds a disable-area object sized by Size truncated to an integer and parents it at the
    /// building origin. It starts inactive with its root renderer off. ShowDisableArea toggles only
    /// the active state, not that renderer.
    /// </summary>
    private void InitDisableArea()
    {
        if (BuildingResources.DisableAreaObject == null && MakeBottom == true)
        {
            BuildingResources.DisableAreaObject = BuildingManager.Instance.InstantiateBuildingDisableRenderers((int)Size);
            if (BuildingResources.DisableAreaObject != null)
            {
                BuildingResources.DisableAreaObject.transform.parent = this.transform;
                BuildingResources.DisableAreaObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                BuildingResources.DisableAreaObject.gameObject.SetActive(false);
                var render = BuildingResources.DisableAreaObject.renderer;
                if (render != null)
                {
                    render.enabled = false;
                }
            }
        }
    }

    public void ShowDisableArea(Boolean bShow)
    {
        if (BuildingResources.DisableAreaObject == null)
        {
            return;
        }
        BuildingResources.DisableAreaObject.gameObject.SetActive(bShow);
    }


    /// <summary>
    /// Destroys any existing bottom tile and creates a fresh one at the same local offset. Unlike
    /// InitBuildGuidePanel, it leaves the new collider in whatever enabled state the helper
    /// returns.
    /// </summary>
    public void ReInitBuildGuidePanel()
    {
        if( MakeBottom == false )
        {
            return;
        }

        if( BuildingResources.ObstacleCollider != null )
        {
            Destroy(BuildingResources.ObstacleCollider);
        }

        GameObject obj = TileLayerHelper.Instance.InstantiateBuildingBottom(this);

        if ( obj == null ) return;
        obj.transform.parent = this.transform;
        obj.transform.localPosition = new Vector3(0.0f, 0.02f, 0.0f);
        BuildingResources.ObstacleCollider = obj;
    }

    /// <summary>
    /// Both the prefab reference and the instance must exist. Nothing in this class creates
    /// _Inst_BuildGuidePanel.
    /// </summary>
    public void OnBuildGuidePanel()
    {
        if( BuildingResources.BuildGuidePanel != null && _Inst_BuildGuidePanel != null )
        {
            _Inst_BuildGuidePanel.SetActive(true);
        }
    }

    public void OffBuildGuidePanel()
    {
        if( BuildingResources.BuildGuidePanel != null && _Inst_BuildGuidePanel != null )
        {
            _Inst_BuildGuidePanel.SetActive(false);
        }
    }

    // 건축 시간만큼 건축/업그레이드
    public void StartConstruction(float BuildTime)
    {
        // Build times under one second are raised to 1, so 0.2 becomes 1.0. The behavior starts
        // first, then OnStartConstruct hides the building and shows the effect model, and only
        // then is OnCompleteConstruct hooked as the completion callback.
        if (BuildTime < 1.0f)
        {
            BuildTime = 1.0f;
        }

        if( GetBehavior<ConstructionBehavior>() != null )
        {
            ConstructionBehavior.StartConstruction(BuildTime);
            OnStartConstruct();
            ConstructionBehavior.onCompleteConstruct = OnCompleteConstruct;
        }
    }
    // 건축 시간만큼 건축/업그레이드
    public void StartConstruction(Int32 BuildingIndex, float RemainTime, float TotalTime)
    {
        // Starts construction with server-given remaining and total times. No one-second minimum
        // is applied on this path.
        if( GetBehavior<ConstructionBehavior>() != null )
        {
            ConstructionBehavior.StartConstruction( BuildingIndex, RemainTime, TotalTime);
            OnStartConstruct( RemainTime );
            ConstructionBehavior.onCompleteConstruct = OnCompleteConstruct;
        }
    }

    /// <summary>
    /// Starts the behavior with server times like the overload above. OnAlreadyConstruct then shows
    /// the effect model already at the end of its clip and does not hide the building.
    /// </summary>
    public void AlreadyConstruction(Int32 BuildingIndex, float RemainTime, float TotalTime)
    {
        if( GetBehavior<ConstructionBehavior>() != null )
        {
            ConstructionBehavior.StartConstruction( BuildingIndex, RemainTime, TotalTime);
            OnAlreadyConstruct( RemainTime );
            ConstructionBehavior.onCompleteConstruct = OnCompleteConstruct;
        }
    }

    /// <summary>
    /// Upgrades route completion to OnCompleteUpgrade instead of OnCompleteConstruct. The building
    /// stays visible while the upgrade effect plays.
    /// </summary>
    public void StartUpgrade(float BuildTime)
    {
        if( GetBehavior<ConstructionBehavior>() != null )
        {
            ConstructionBehavior.StartUpgrade(BuildTime);
            OnStartUpgrade(BuildTime);
            ConstructionBehavior.onCompleteConstruct = OnCompleteUpgrade;
        }
    }
    // 건축 시간만큼 건축/업그레이드
    public void StartUpgrade(Int32 BuildingIndex, float RemainTime, float TotalTime)
    {
        // CheckLayerNormalPreview runs after this block even when no ConstructionBehavior is
        // attached.
        if( GetBehavior<ConstructionBehavior>() != null )
        {
            ConstructionBehavior.StartUpgrade( BuildingIndex, RemainTime, TotalTime);
            OnStartUpgrade( RemainTime, BuildingIndex );
            ConstructionBehavior.onCompleteConstruct = OnCompleteUpgrade;
        }

        CheckLayerNormalPreview();
    }

    public void AlreadyUpgrade(Int32 BuildingIndex, float RemainTime, float TotalTime)
    {
        if( GetBehavior<ConstructionBehavior>() != null )
        {
            ConstructionBehavior.StartUpgrade( BuildingIndex, RemainTime, TotalTime);
            OnAlreadyUpgrade( RemainTime, BuildingIndex);
            ConstructionBehavior.onCompleteConstruct = OnCompleteUpgrade;
        }

        CheckLayerNormalPreview();
    }

    /// <summary>
    /// Spawns the size-based construct effect at the building, parents it under the town view's
    /// effects root and makes it follow the building. It does nothing for non-positive times or
    /// when the building has no UpgradingObject asset, although the spawned prefab comes from
    /// BuildingManager rather than that asset.
    /// </summary>
    public void OnStartUpgrade(float fElapsedTime)
    {
        if( fElapsedTime <= 0.0f )
        {
            return;
        }

        if( BuildingResources.UpgradingObject == null )
        {
            return;
        }

        GameObject kEffectPrefab = BuildingManager.Instance.GetBuildingConstructEffectPrefab( (int)Size );

        UpgradingModel = UnityEngine.Object.Instantiate(kEffectPrefab) as GameObject;
        UpgradingModel.transform.position = this.gameObject.transform.position;
        UpgradingModel.transform.parent = TownMaster.Instance.TownMainView.BuildingConstructionEffects.transform;
        UpgradingModel.GetComponent<FollowTarget>().TargetTransform = this.gameObject.transform;
        UpgradingModel.SetActive(true);

        CheckLayerNormalPreview();
    }
    /// <summary>
    /// Same spawn without the UpgradingObject check. It skips instead when BuildingManager has no
    /// prefab for this size.
    /// </summary>
    public void OnAlreadyUpgrade(float fElapsedTime)
    {
        if( fElapsedTime <= 0.0f )
        {
            return;
        }

        GameObject kEffectPrefab = BuildingManager.Instance.GetBuildingConstructEffectPrefab( (int)Size );

        if( kEffectPrefab == null )
        {
            return;
        }

        UpgradingModel = UnityEngine.Object.Instantiate(kEffectPrefab) as GameObject;
        UpgradingModel.transform.position = this.gameObject.transform.position;
        UpgradingModel.transform.parent = TownMaster.Instance.TownMainView.BuildingConstructionEffects.transform;
        UpgradingModel.GetComponent<FollowTarget>().TargetTransform = this.gameObject.transform;
        UpgradingModel.SetActive(true);

        CheckLayerNormalPreview();
    }

    /// <summary>
    /// Same spawn and checks as the single-argument OnStartUpgrade; StartUpgrade with server times
    /// calls this form.
    /// </summary>
    public void OnStartUpgrade(float fElapsedTime, Int32 BuildingIndex)
    {
        if( fElapsedTime <= 0.0f )
        {
            return;
        }

        if( BuildingResources.UpgradingObject == null )
        {
            return;
        }

        GameObject kEffectPrefab = BuildingManager.Instance.GetBuildingConstructEffectPrefab( (int)Size );

        UpgradingModel = UnityEngine.Object.Instantiate(kEffectPrefab) as GameObject;
        UpgradingModel.transform.position = this.gameObject.transform.position;
        UpgradingModel.transform.parent = TownMaster.Instance.TownMainView.BuildingConstructionEffects.transform;
        UpgradingModel.GetComponent<FollowTarget>().TargetTransform = this.gameObject.transform;
        UpgradingModel.SetActive(true);

        CheckLayerNormalPreview();
    }

    /// <summary>
    /// For an upgrade that was already running. After spawning the effect, it jumps the clip to 0.1
    /// seconds before its end, so the model shows its final pose rather than playing from the
    /// start.
    /// </summary>
    public void OnAlreadyUpgrade(float fElapsedTime, Int32 BuildingIndex)
    {
        if( fElapsedTime <= 0.0f )
        {
            return;
        }

        GameObject kEffectPrefab = BuildingManager.Instance.GetBuildingConstructEffectPrefab( (int)Size );

        UpgradingModel = UnityEngine.Object.Instantiate(kEffectPrefab) as GameObject;
        UpgradingModel.transform.position = this.gameObject.transform.position;
        UpgradingModel.transform.parent = TownMaster.Instance.TownMainView.BuildingConstructionEffects.transform;
        UpgradingModel.GetComponent<FollowTarget>().TargetTransform = this.gameObject.transform;
        UpgradingModel.SetActive(true);

        // 남은시간만큼 플레이후 멈춤
        if( UpgradingModel.animation != null )
        {
            String Name = UpgradingModel.animation.clip.name;
            UpgradingModel.animation[Name].time = UpgradingModel.animation[Name].length - 0.1f;
            UpgradingModel.animation.Play(Name);
        }

        CheckLayerNormalPreview();
    }

    /// <summary>
    /// In remodeling mode the effect is destroyed at once. Otherwise its animation is played in
    /// reverse and the object is destroyed after the returned play time. The mirror orientation is
    /// then reapplied, the building shown and the FSM returned to Idle.
    /// </summary>
    public void OnCompleteUpgrade()
    {
        if( this.gameObject == null )
        {
            return;
        }

        // 공사중인 타운홀 제거
        if( UpgradingModel != null )
        {
            if( TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.REMODELING )
            {
                Destroy(UpgradingModel);
            }
            else
            {
                Single fPlayTime = 0.0f;
                fPlayTime = GameCore.Utility.PlayAnimaionReverse(UpgradingModel.animation, null);
                Destroy(UpgradingModel, fPlayTime);
            }
        }

        CheckMirrorRotate();

        this.gameObject.SetActive(true);
        SetCurrentState( mStateIdle );
    }

    //실제 생성된건물과 건축, 업그레이드 상황의 건물이 존재하는 상황에서 건축. 업그레이드가 모두 완료되었을때 서버에서 받아온 정보로 이 메소드를 호출하여 건물을 교체함.
    //! 건축중인 건물을 BASE 건물로 변경.
    public void ChangeUpgradeBuilding(WD_Struct.BuildingInfo kInfo, GameObject BaseBuilding, Boolean IsDestroy = false )
    {
        // 새로운 빌딩 만들기..
        //1. DB키 탐색
        Int64 DBKey = kInfo.m_nBuildingDBKey;

        //2. 피상속 테이블인덱스 힐당..
        Int32 NextTableIndex = TableManager.GetBuildingInfo(TableIndex).NextBuilding_Index;
        //3. 빌딩 생성..

        GameObject ExistPrefab = TownMaster.Instance._BuildController.InstantiateByIndexObstacleOriginal(NextTableIndex);
        // Returns early if the next-level prefab could not be created or has no DefaultBuilding;
        // this building is left unchanged in that case.
        if( ExistPrefab == null )
        {
            return;
        }

        DefaultBuilding ExistBuilding = ExistPrefab.GetComponent<DefaultBuilding>();
        if( ExistBuilding == null )
        {
            return;
        }
        ExistBuilding.transform.position = this.transform.position;

        // Without an UnderconstructObject asset the method returns here. The new building has been
        // created and positioned by then but is not yet set up or registered.
        if( BuildingResources.UnderconstructObject == null )
        {
            return;
        }
        BuildingResources.UnderconstructObject.transform.position = ExistPrefab.transform.position;

        if( BuildingResources.UpgradingObject != null )
        {
            BuildingResources.UpgradingObject.transform.position = ExistPrefab.transform.position;
        }
        //4. 진행중인 공사모델 이동
        if( this.UpgradingModel != null )
        {
            // The running upgrade effect is handed to the new building and retargeted to follow
            // it, so destroying this object at the end leaves the effect in place.
            ExistBuilding.UpgradingModel = this.UpgradingModel;
            this.UpgradingModel.GetComponent<FollowTarget>().TargetTransform = ExistBuilding.transform;
        }
        //5. 상황 갱신 및 종류 중 애니중지.. 건물 오픈
        {
            // Before the tile layer reloads its obstacle, the new building receives the server DB
            // key, its normal collider, its birth setup, the idle building state and this
            // building's mirror flag.
            ExistBuilding.DBKey = DBKey;
            ExistBuilding.ChangeColliderToOriginSize();
            ExistBuilding.Birth();
            ExistBuilding.ChangeState(WD_Define.BUILDING_STATE.BS_IDLE);
            ExistBuilding.IsMirror = this.IsMirror;
            ExistBuilding.CheckMirrorRotate();
            TileLayerHelper.Instance.ReloadObstacle( ExistPrefab.GetComponent<DefaultBuilding>(), Vector3.zero );

            // IsDestroy is acted on only when the new building is a GimmickBuilding.
            if( IsDestroy == true )
            {
                GimmickBuilding Gimmick = ExistBuilding as GimmickBuilding;

                if( Gimmick != null )
                {
                    Gimmick.SetStateDestroy(true);
                }
            }

            // A new collect building starts with zero accumulated time and zero held gold, mana
            // stone and soul, and gets the booster effect if that buff is on. The old
            // BaseBuilding's progress bar and icons are destroyed. BaseBuilding is read as having
            // the same component type as the new prefab.
            if( ExistPrefab.GetComponent<CollectBuilding>() != null )
            {
                CollectBuilding kCollect = ExistPrefab.GetComponent<CollectBuilding>();
                kCollect.RealMakeBuildingTime = Time.time;
                kCollect.AccumulateTime = 0.0f;
                kCollect.AlreadyHaveResourceGold = 0.0f;
                kCollect.AlreadyHaveResourceManaStone = 0.0f;
                kCollect.AlreadyHaveResourceSoul = 0.0f;
                kCollect.HaveResourceGold = 0.0f;
                kCollect.HaveResourceManaStone = 0.0f;
                kCollect.HaveResourceSoul = 0.0f;
                if( TownMaster.Instance._BuffController.IsBoosterBuffOn == true )
                {
                    kCollect.OnBuffEffect();
                }

                if( BaseBuilding.GetComponent<CollectBuilding>().ProductBehavior._progressbarInst != null )
                {
                    Destroy(BaseBuilding.GetComponent<CollectBuilding>().ProductBehavior._progressbarInst);
                }

                if( BaseBuilding.GetComponent<CollectBuilding>().ProductBehavior._resourceIconInst != null )
                {
                    Destroy(BaseBuilding.GetComponent<CollectBuilding>().ProductBehavior._resourceIconInst);
                }

                if( BaseBuilding.GetComponent<CollectBuilding>().ProductBehavior._rewardIconInst != null )
                {
                    Destroy(BaseBuilding.GetComponent<CollectBuilding>().ProductBehavior._rewardIconInst);
                }
            }

            // Same cleanup of the old BaseBuilding's UI instances for production buildings.
            if( ExistPrefab.GetComponent<ProductionBuilding>() != null )
            {
                if( BaseBuilding.GetComponent<ProductionBuilding>().ProductBehavior._progressbarInst != null )
                {
                    Destroy(BaseBuilding.GetComponent<ProductionBuilding>().ProductBehavior._progressbarInst);
                }

                if( BaseBuilding.GetComponent<ProductionBuilding>().ProductBehavior._resourceIconInst != null )
                {
                    Destroy(BaseBuilding.GetComponent<ProductionBuilding>().ProductBehavior._resourceIconInst);
                }

                if( BaseBuilding.GetComponent<ProductionBuilding>().ProductBehavior._rewardIconInst != null )
                {
                    Destroy(BaseBuilding.GetComponent<ProductionBuilding>().ProductBehavior._rewardIconInst);
                }
            }

            // City halls also drop the old building's upgrade-accept button.
            if( ExistPrefab.GetComponent<CityHallBuilding>() != null )
            {
                if( BaseBuilding.GetComponent<CityHallBuilding>().ConstructionBehavior._UpgradeAcceptBtnInst != null )
                {
                    Destroy(BaseBuilding.GetComponent<CityHallBuilding>().ConstructionBehavior._UpgradeAcceptBtnInst);
                }
            }
        }

        //5. 폐기활 건물의 정보를 새로생긴 건물에 넣어주고, 메니져같은 애들에 등록된 자료도 수정해준다.
        WD_Struct.BuildingInfo kNewBuildingInfo = new WD_Struct.BuildingInfo();
        kNewBuildingInfo = kInfo;
        kNewBuildingInfo.m_nBuildingDBKey = ExistBuilding.DBKey;
        kNewBuildingInfo.m_nBuildingIndex = ExistBuilding.TableIndex;

        kNewBuildingInfo.m_eBuildingState = ExistBuilding.BuildingState;

        // Appends three empty gem slots with indexes 0 to 2, each closed and holding no gem or
        // item.
        for( Int32 j = 0; j < 3; j++ )
        {
            WD_Struct.GemSlotInfo kGemSlot = new WD_Struct.GemSlotInfo();
            kGemSlot.m_byOpened = 0;
            kGemSlot.m_nGemIndex = 0;
            kGemSlot.m_nItemIndex = 0;
            kGemSlot.m_nSlotIndex = (Byte)j;
            kNewBuildingInfo.m_kGemSlotList.elementVector.Add(kGemSlot);
        }

        // The mirror flag is converted back to the enum form that the building list stores.
        if( ExistBuilding.IsMirror == true )
        {
           kNewBuildingInfo.m_eMirror = WD_Define.MIRROR_TYPE.M_360;
        }
        else
        {
           kNewBuildingInfo.m_eMirror = WD_Define.MIRROR_TYPE.M_180;
        }

        // The new building is registered with the build controller's lists and the entity master.
        // Only then are this object and its construction progress bar destroyed.
        TownMaster.Instance._BuildController.AddMyBuildingList( kNewBuildingInfo );

        TownMaster.Instance._BuildController.AddMyDefaultBuildingScripts( ExistBuilding );

        EntityMaster.Instance.AddEntity( ExistBuilding );

        if( ConstructionBehavior._progressbarInst != null )
        {
            Destroy(ConstructionBehavior._progressbarInst);
        }

        Destroy( this.gameObject );
    }

    /// <summary>
    /// Shows the construct effect and hides the building itself. Once the effect's clip has played,
    /// Invoke calls OnStartBuildAni to bring the building back. Nothing happens when the building
    /// has no UnderconstructObject asset.
    /// </summary>
    private void OnStartConstruct()
    {
        if( BuildingResources.UnderconstructObject == null )
        {
            return;
        }

        GameObject kEffectPrefab = BuildingManager.Instance.GetBuildingConstructEffectPrefab( (int)Size );

        kEffectPrefab.transform.localPosition = this.gameObject.transform.position;

        UnderconstructingModel = UnityEngine.Object.Instantiate(kEffectPrefab) as GameObject;
        UnderconstructingModel.transform.parent = TownMaster.Instance.TownMainView.BuildingConstructionEffects.transform;
        UnderconstructingModel.GetComponent<FollowTarget>().TargetTransform = this.gameObject.transform;

        this.gameObject.SetActive(false);
        UnderconstructingModel.SetActive(true);

        if( UnderconstructingModel.animation != null )
        {
            if( UnderconstructingModel.animation.clip != null )
            {
                UnderconstructingModel.animation.Play();
                Invoke("OnStartBuildAni", UnderconstructingModel.animation.clip.length);
            }
        }
    }

    /// <summary>
    /// Places the spawned effect at the building before parenting it, hides the building and
    /// schedules OnStartBuildAni for when the clip ends.
    /// </summary>
    private void OnStartConstruct(float BuildingTime)
    {
        if( BuildingResources.UnderconstructObject == null )
        {
            return;
        }

        GameObject kEffectPrefab = BuildingManager.Instance.GetBuildingConstructEffectPrefab( (int)Size );

        UnderconstructingModel = UnityEngine.Object.Instantiate(kEffectPrefab) as GameObject;
        UnderconstructingModel.transform.position = this.gameObject.transform.position;
        UnderconstructingModel.transform.parent = TownMaster.Instance.TownMainView.BuildingConstructionEffects.transform;
        UnderconstructingModel.GetComponent<FollowTarget>().TargetTransform = this.gameObject.transform;

        this.gameObject.SetActive(false);
        UnderconstructingModel.SetActive(true);

        if( UnderconstructingModel.animation != null )
        {
            if( UnderconstructingModel.animation.clip != null )
            {
                UnderconstructingModel.animation.Play();
                Invoke("OnStartBuildAni", UnderconstructingModel.animation.clip.length);
            }
        }
    }

    /// <summary>
    /// For a construction already in progress. The effect jumps to 0.1 seconds before its clip end.
    /// The building is not hidden and OnStartBuildAni is not scheduled here.
    /// </summary>
    private void OnAlreadyConstruct(float BuildingTime)
    {
        if( BuildingResources.UnderconstructObject == null )
        {
            return;
        }

        GameObject kEffectPrefab = BuildingManager.Instance.GetBuildingConstructEffectPrefab( (int)Size );

        UnderconstructingModel = UnityEngine.Object.Instantiate(kEffectPrefab) as GameObject;
        UnderconstructingModel.GetComponent<FollowTarget>().TargetTransform = this.gameObject.transform;
        UnderconstructingModel.transform.parent = TownMaster.Instance.TownMainView.BuildingConstructionEffects.transform;

        if( UnderconstructingModel.animation != null )
        {
            String Name = UnderconstructingModel.animation.clip.name;
            UnderconstructingModel.animation[Name].time = UnderconstructingModel.animation[Name].length - 0.1f;
            UnderconstructingModel.animation.Play(Name);
        }

        UnderconstructingModel.SetActive(true);
    }

    /// <summary>
    /// Runs only while the building is inactive, as OnStartConstruct leaves it. The tween target is
    /// captured first, then the building drops 10 units, so iTween raises it back to where it
    /// started over one second. The progress bar appears after that same second.
    /// </summary>
    public void OnStartBuildAni()
    {
        if( this.gameObject.activeSelf )
        {
            return;
        }

        Vector3 vPos = this.gameObject.transform.position;
        vPos.y -= 10.0f;

        iTween.MoveTo
            (
            this.gameObject,
            iTween.Hash
                (
                "position", this.gameObject.transform.position,
                "time", 1.0f
                )
            );

        // Complete to Show Gui
        Invoke("ShowConstructProgressBar", 1.0f);

        this.gameObject.transform.position = vPos;

        // The building is reactivated unless the rebuild view is in Total mode. With no
        // RebuildUIViewController instance it stays inactive.
        if( RebuildUIViewController.Instance != null && RebuildUIViewController.Instance.m_eRebuildType != RebuildUIViewController.RebuildType.Total )
        {
            this.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Invoked one second after OnStartBuildAni. It shows the bar only if ConstructionBehavior has
    /// created one.
    /// </summary>
    private void ShowConstructProgressBar()
    {
        if(ConstructionBehavior != null && ConstructionBehavior._progressbarInst != null)
        {
            ConstructionBehavior.ShowProgressBar();
        }
    }

    /// <summary>
    /// Moves the upgrade-accept button to the Default layer, makes it follow this building (passing
    /// -1000 as the last argument) and marks the behavior as waiting for acceptance.
    /// </summary>
    public void OnUpgradieAcceptBtn()
    {
        if(ConstructionBehavior != null)
        {
            ConstructionBehavior.ChangeFollowTarget(ConstructionBehavior._UpgradeAcceptBtnInst, this.transform, -1000.0f);
            ConstructionBehavior.IsUpgradeWait = true;
            NGUITools.SetLayer(ConstructionBehavior._UpgradeAcceptBtnInst, LayerMask.NameToLayer("Default"));
            ConstructionBehavior._UpgradeAcceptBtnInst.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the button by moving it to the Hide layer and deactivating it, and clears the waiting
    /// flag. ConstructionBehavior itself is used without a check.
    /// </summary>
    public void OffUpgradieAcceptBtn()
    {
        if(ConstructionBehavior._UpgradeAcceptBtnInst != null)
        {
            NGUITools.SetLayer(ConstructionBehavior._UpgradeAcceptBtnInst, LayerMask.NameToLayer("Hide"));
        }

        ConstructionBehavior.IsUpgradeWait = false;

        if(ConstructionBehavior._UpgradeAcceptBtnInst != null)
        {
            ConstructionBehavior._UpgradeAcceptBtnInst.SetActive(false);
        }
    }

    /// <summary>
    /// Adds one item to the plunder gain UI at the building's top position. OnPostHit calls this
    /// when a destroy threshold is crossed.
    /// </summary>
    public void ShowAcquireItem()
    {
        NewBattleUI_Plunder.Instance.Ctrl_PvPGain.AddItem(1, this.GetTopPosition());
    }

    /// <summary>
    /// Scales the skill clip length by the attack animation rate and rounds through FixedFloat. A 2
    /// second clip at rate 0.5 gives 1 second.
    /// </summary>
    public virtual float GetAnimationPlayTime( Skill usedSkill)
    {
        return FixedFloat.Create(usedSkill.Clip.length * GetAtkAniRate(usedSkill)).ToFloat();
    }

    /// <summary>
    /// When on, cross-fades to the production clip. When off, it rewinds, samples and stops every
    /// clip to reset the pose to the first frame, then snaps to the idle clip with a zero fade.
    /// </summary>
    public void PlayWorkingAnimation(Boolean bPlay)
    {
        if( AnimationParent == null )
        {
            return;
        }

        if( BuildingResources.AnimationProducting == null )
        {
            return;
        }

        if( bPlay == true )
        {
            AnimationParent.CrossFade(BuildingResources.AnimationProducting.name);
        }
        else
        {
            AnimationParent.Rewind();
            AnimationParent.Play();
            AnimationParent.Sample();
            AnimationParent.Stop();

            if( IdleAnimation != null )
            {
                AnimationParent.CrossFade(IdleAnimation.name, 0.0f);
            }            
        }
    }

    /// <summary>
    /// Stores the building state. Farming, recruiting and developing count as working: only those
    /// three show the working instance and play the production animation, and every other state
    /// hides it and resets the animation.
    /// </summary>
    public void ChangeState(WD_Define.BUILDING_STATE eState)
    {
        BuildingState = eState;

        Boolean IsOn = false;

        if(    BuildingState == WD_Define.BUILDING_STATE.BS_FARMING
            || BuildingState == WD_Define.BUILDING_STATE.BS_RECRUITING
            || BuildingState == WD_Define.BUILDING_STATE.BS_DEVELOP )
        {
            IsOn = true;
        }

        if( BuildingResources.WorkingInstance != null )
        {
            BuildingResources.WorkingInstance.SetActive(IsOn);
        }

        PlayWorkingAnimation(IsOn);
    }

    /// <summary>
    /// Shows or hides the building together with its effect models, moving the models to the
    /// building position first. When shown, each model jumps to 0.1 seconds before its clip end so
    /// it appears in its finished pose instead of replaying.
    /// </summary>
    public void SetActive(Boolean bFlag)
    {
        if( UnderconstructingModel != null )
        {
            UnderconstructingModel.SetActive( bFlag );
            UnderconstructingModel.transform.position = this.GetPosition();

            if( bFlag == true )
            {
                if( UnderconstructingModel.animation != null )
                {
                    String Name = UnderconstructingModel.animation.clip.name;
                    UnderconstructingModel.animation[Name].time = UnderconstructingModel.animation[Name].length - 0.1f;
                    UnderconstructingModel.animation.Play(Name);
                }
            }
        }

        if( UpgradingModel != null )
        {
            UpgradingModel.SetActive( bFlag );            
            UpgradingModel.transform.position = this.GetPosition();

            if( bFlag == true )
            {
                if( UpgradingModel.animation != null )
                {
                    String Name = UpgradingModel.animation.clip.name;
                    UpgradingModel.animation[Name].time = UpgradingModel.animation[Name].length - 0.1f;
                    UpgradingModel.animation.Play(Name);
                }
            }
        }

        this.gameObject.SetActive(bFlag);
    }

    /// <summary>
    /// Keeps both effect models at the building's position whenever it is moved.
    /// </summary>
    public override void SetPosition(Vector3 kPos)
    {
        base.SetPosition( kPos );

        if( UnderconstructingModel != null )
        {
            UnderconstructingModel.transform.position = kPos;
        }

        if( UpgradingModel != null )
        {
            UpgradingModel.transform.position = kPos;
        }
    }

    /// <summary>
    /// Reverse-plays and then destroys the construction effect and shows the building. It restores
    /// the normal collider when a bottom object exists, spawns the change-end effect and sets the
    /// idle building state. Finally it reparents the bottom object under this building and returns
    /// the FSM to Idle.
    /// </summary>
    public void OnCompleteConstruct()
    {
        if( UnderconstructingModel != null )
        {
            Single PlayTime = 0.0f;
            PlayTime = Utility.PlayAnimaionReverse(UnderconstructingModel.animation, null);
            Destroy( UnderconstructingModel, PlayTime);
        }

        this.gameObject.SetActive(true);
        if( gameObject.GetComponent<DefaultBuilding>().BuildingResources.ObstacleCollider != null )
        {
            gameObject.GetComponent<DefaultBuilding>().ChangeColliderToOriginSize();
        }

        gameObject.GetComponent<DefaultBuilding>().CreateChangeEndObject();

        // Ready To Idle
        ChangeState(WD_Define.BUILDING_STATE.BS_IDLE);

        if( BuildingResources.ObstacleCollider != null )
        {
            BuildingResources.ObstacleCollider.gameObject.transform.parent = this.transform;
        }

        SetCurrentState(mStateIdle);
    }

    /// <summary>
    /// Hits are forwarded only when a HitableBehavior exists and the building is alive and
    /// hittable; otherwise the message is dropped.
    /// </summary>
    public override void SendHitMessage(HitableBehavior.HitMessage msg)
    {
        if (HittableBehavior != null)
        {
            if (IsAlive() && IsHittable)
                HittableBehavior.GetHitMessage(msg);
        }
    }

    /// <summary>
    /// Callback run by HitableBehavior after a hit. It checks the item-drop thresholds, reflects
    /// damage, applies the skill's target buff and requests a shake.
    /// </summary>
    protected virtual void OnPostHit(HitableBehavior behavior, HitableBehavior.HitMessage msg)
    {
        if (IsAlive() == false)
        {
            return;
        }

        // fPercent is the share of max HP gone once this damage lands. Example: 1000 max, 600
        // current and 100 damage give 100 - 50 = 50. Each threshold above 0 fires once and is then
        // zeroed. The else-if chain lets at most one fire per hit, checking rate 1 first.
        Single fPercent = 100.0f - FixedFloat.Create(((GetCurHP() - msg.Damage) / (Single)GetMaxHP() * 100.0f)).ToFloat();

        if( AcquireItems.fDestroyRate1 > 0.0f
            && AcquireItems.fDestroyRate1 <= fPercent )
        {
            AcquireItems.fDestroyRate1 = 0.0f;
            ShowAcquireItem();
        }
        else if( AcquireItems.fDestroyRate2 > 0.0f
            && AcquireItems.fDestroyRate2 <= fPercent )
        {
            AcquireItems.fDestroyRate2 = 0.0f;
            ShowAcquireItem();
        }
        else if( AcquireItems.fDestroyRate3 > 0.0f
            && AcquireItems.fDestroyRate3 <= fPercent )
        {
            AcquireItems.fDestroyRate3 = 0.0f;
            ShowAcquireItem();
        }
        else if( AcquireItems.fDestroyRate4 > 0.0f
            && AcquireItems.fDestroyRate4 <= fPercent )
        {
            AcquireItems.fDestroyRate4 = 0.0f;
            ShowAcquireItem();
        }
        else if( AcquireItems.fDestroyRate5 > 0.0f
            && AcquireItems.fDestroyRate5 <= fPercent )
        {
            AcquireItems.fDestroyRate5 = 0.0f;
            ShowAcquireItem();
        }

        // Reflection needs a living, hittable attacker, a hit that was not itself reflected, and a
        // positive reflect rate. Marking the returned message as reflected stops two reflecting
        // entities from bouncing damage back and forth.
        if (msg.Attacker != null
            && msg.Attacker.IsHittable == true
            && msg.IsReflected == false
            && msg.Attacker.IsAlive() == true
            && this.BuffList.GetReflectDamageRate() > 0.0f
            )
        {
            // Reflected damage is based on the damage actually absorbed, capped at current HP.
            // With 50 HP left, a 200 hit and a 0.2 rate reflect 10.
            Single _Damage = Mathf.Clamp(msg.Damage, 0f, GetCurHP());

            Single _ReflectDamage = _Damage * BuffList.GetReflectDamageRate();

            HitableBehavior.HitMessage ReflectMsg = new HitableBehavior.HitMessage();

            ReflectMsg.Damage = _ReflectDamage;
            ReflectMsg.UsedSkill = null;
            ReflectMsg.HitPosition = msg.Attacker.GetPosition();
            ReflectMsg.Attacker = this;
            ReflectMsg.IsReflected = true;

            msg.Attacker.SendHitMessage(ReflectMsg);
        }

        // Skills with a timed target buff apply it to this building, keyed by the attacker's
        // unique key.
        if (msg.UsedSkill != null
            && msg.UsedSkill.SkilLTargetBuff.ContinueTime > 0.0f)
        {
            BuffList.AddSkillBuff(msg.Attacker.UniqueKey, msg.UsedSkill.SkillIndex);
        }

        // Instant Shake
        if (msg.Damage > 0.0f)
        {
            // Any positive damage requests a shake; Shake ignores the request while one is still
            // running.
            Shake();
        }
    }

    /// <summary>
    /// After the base handling, hits from a skill are reported to the battle debugger. In a guild
    /// war, GetCurHP minus the damage, floored at 0, is written to the guild war HP list, but only
    /// when the building already has an entry there. Example: 300 HP hit for 450 stores 0.
    /// </summary>
    public override void OnDamage(HitableBehavior behavior, HitableBehavior.HitMessage msg)
    {
        base.OnDamage( behavior, msg );

        if (msg.UsedSkill != null)
        {
            BattleDebugger.Instance.AddDamage(GetTopPosition(), (Int32)msg.Damage, (msg.UsedSkill == null ? true : msg.UsedSkill.IsBaseSkill));

            if( NetBattleData.Instance != null )
            {
                if( NetBattleData.Instance.IsNetGuildWarType() == true )
                {
                    if( NetBattleData.Instance.mBattleGuildBuildingHpList.ContainsKey( this.UniqueKey ) == true )
                    {
                        int Result = this.GetCurHP() - (int)msg.Damage;

                        if( Result < 0 )
                        {
                            Result = 0;
                        }

                        NetBattleData.Instance.mBattleGuildBuildingHpList[ this.UniqueKey ] = Result;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Never shown in observer mode or for elimination-category buildings. Auto hide is turned off
    /// (-1) while debug stats are on or the battle has not ended. While HP is above zero, the bar
    /// shows the building name and level before battle end and an empty label after.
    /// </summary>
    public override void OnHPBar()
    {
        if( BattleDebugger.Instance.IsObserverMode() == true )
        {
            return;
        }

        if (Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
            return;

        if (InstanceOfHPBar != null)
        {
            if( BattleDebugger.Instance.UseDebug == true
                && BattleDebugger.Instance.ShowEntityStat == true )
            {
                InstanceOfHPBar.AutoHideTime = -1;
            }
            else if( NewBattleMaster.Instance != null )
            {
                if( NewBattleMaster.Instance.GetBattleState() < NewBattleMaster.BattleState.BattleEnd )
                {
                    InstanceOfHPBar.AutoHideTime = -1;
                }
            }

			if( GetHPRate() > 0.0f )
			{
				if( NetBattleData.Instance.mBattleState < NewBattleMaster.BattleState.BattleEnd &&
					null != GetBuildingInfo() )
					InstanceOfHPBar.Show(TableManager.GetBuildingNameForTableIndex(TableIndex), GetBuildingInfo().BuildingLevel );
				else
					InstanceOfHPBar.Show(string.Empty, 0);
			}
            
            BattleDebugger.Instance.ShowEntityStats(this, InstanceOfHPBar.DebugStat);
        }
    }

    /// <summary>
    /// Elimination-category buildings are skipped here as they are in OnHPBar.
    /// </summary>
    public override void OffHPBar()
    {
        if (Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
            return;

        if (InstanceOfHPBar != null)
        {
            InstanceOfHPBar.Hide();
        }
    }

    /// <summary>
    /// Spawns the change-end effect at the building position without a parent; nothing here
    /// destroys it.
    /// </summary>
    public virtual void CreateChangeEndObject()
    {
        if( BuildingResources.ChangeEndObject != null )
        {
            GameObject newGameobject = Instantiate(BuildingResources.ChangeEndObject) as GameObject;
            newGameobject.transform.position = this.transform.position;
        }
    }

    /// <summary>
    /// Clears all buffs. The bottom object moves out from under the building into the building
    /// group, or into the effect parent if there is no group, switches to its ruin material and is
    /// recorded with TerrainManager. A destroyed mine or storehouse is then reported to the plunder
    /// UI with value 0, and the obstacle is released from the battle.
    /// </summary>
    public virtual void CreateRuinAndDelObstacles()
    {
        this.BuffList.ClearBuff();

        // Ruin 발판 만들기
        if (BuildingResources.ObstacleCollider != null)
        {
            if (TileLayerHelper.Instance.BuildingGroup != null)
            {
                BuildingResources.ObstacleCollider.transform.parent = TileLayerHelper.Instance.BuildingGroup.transform;
            }
            else
            {
                BuildingResources.ObstacleCollider.transform.parent = ObjectManager.Instance.EffectParent;
            }

            BuildingBottom kEffect = BuildingResources.ObstacleCollider.GetComponent<BuildingBottom>();
            kEffect.ChangeMaterialToRuin();
            TerrainManager.Instance.List_Effects.Add(kEffect.gameObject);
        }

        //Although it might be long lines of code, I put the code here according to three game balances.
        //아래 코드는 긴것 같으나 3가지 게임 밸런스에 맞게 여기에 뒀습니다.
        if(GetBase() != null)
        {
            // BuildingType is stored as a string, so it is compared with the enum member's name.
            if(GetBase().BuildingType == WD_Define.BUILDING_TYPE.BT_CRYSTALMINE.ToString())
            {
                NewBattleUI_Plunder.Instance.Ctrl_PvPGain.CheckDamageCrystalBuilding(DBKeyForServer, 0.0f);
            }
            else if(GetBase().BuildingType == WD_Define.BUILDING_TYPE.BT_GOLDMINE.ToString())
            {
                NewBattleUI_Plunder.Instance.Ctrl_PvPGain.CheckDamageGoldBuilding(DBKeyForServer, 0.0f);
            }
            else if(GetBase().BuildingType == WD_Define.BUILDING_TYPE.BT_STOREHOUSE.ToString())
            {
                NewBattleUI_Plunder.Instance.Ctrl_PvPGain.CheckDamageStorehouse(DBKeyForServer, 0.0f);
            }
        }

        if( NewBattleMaster.Instance != null )
        {
           NewBattleMaster.Instance.ReleaseObstacle( this );
        }
    }

    /// <summary>
    /// Guild war form. It does no buff clearing, plunder report or obstacle release, and it
    /// deactivates the building itself, but only when a bottom object exists.
    /// </summary>
    public void CreateRuinAndDelObstaclesForGuildWar()
    {
        if (BuildingResources.ObstacleCollider != null)
        {
            if (TileLayerHelper.Instance.BuildingGroup != null)
            {
                BuildingResources.ObstacleCollider.transform.parent = TileLayerHelper.Instance.BuildingGroup.transform;
            }
            else
            {
                BuildingResources.ObstacleCollider.transform.parent = ObjectManager.Instance.EffectParent;
            }

            BuildingBottom kEffect = BuildingResources.ObstacleCollider.GetComponent<BuildingBottom>();
            kEffect.ChangeMaterialToRuin();
            TerrainManager.Instance.List_Effects.Add(kEffect.gameObject);

            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only the Death and Idle states have clips played here. EventWait and any state added by a
    /// subclass play nothing unless this is overridden.
    /// </summary>
    public virtual void PlayAnimationByFSMID(State kState)
    {
        if( kState == mStateDeath )
        {
            if( DeadAnimation != null )
            {
                PlayAnimation(mStateDeath.ClipName, DeadAnimation, true);
            }
        }
        else if( kState == mStateIdle )
        {
            if( IdleAnimation != null )
            {
                PlayAnimation(mStateIdle.ClipName, IdleAnimation, true);
            }
        }
    }

    protected virtual void StopAnimation()
    {
        if (AniParent != null)
        {
            AniParent.Stop();
        }
    }

    /// <summary>
    /// Plays by name only: the clip must already be on AniParent under szName, and the fade time is
    /// always 0.
    /// </summary>
    public override void PlayAnimation(String szName, AnimationClip kClip, Boolean bBlending)
    {
        if (AniParent != null)
        {
            AniParent.CrossFade(szName, 0.0f);
        }
    }

    /// <summary>
    /// Alive means current HP is not exactly 0; AddHP clamps at 0, so HP never goes negative
    /// through it.
    /// </summary>
    public override Boolean IsAlive()
    {
        if( GetCurHP() == 0 )
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Once Death has been entered, later calls leave the FSM where it is and return its current
    /// state; this includes Idle from OnCompleteUpgrade. Otherwise the FSM switches, the state's
    /// animation plays and the previous state is returned. Without an FSM the animation still plays
    /// and null is returned.
    /// </summary>
    public virtual State SetCurrentState(State kState)
    {
        State ePrevState = null;

        if( FiniteStateMachineBehavior != null )
        {
            if( this.FiniteStateChangable == false )
            {
                return FiniteStateMachineBehavior.GetCurrentState() as State;
            }

            ePrevState = FiniteStateMachineBehavior.SetCurrentState(kState) as State;
        }

        PlayAnimationByFSMID( kState );

        if( kState == mStateDeath )
        {
            FiniteStateChangable = false;
        }

        return ePrevState;
    }

    public virtual void AfterDeathBehavior()
    {
    }

    // override
    public override int GetCurHP()
    {
        return CurHP;
    }

    /// <summary>
    /// Adds a signed amount, then clamps HP into 0 to GetMaxHP. Example: 80 of 100 plus 50 gives
    /// 100; 30 minus 50 gives 0.
    /// </summary>
    public override void AddHP(Int32 iValue)
    {
        this.CurHP += iValue;

        if( CurHP <= 0 )
        {
            CurHP = 0;
        }

        if( GetCurHP() >= GetMaxHP() )
        {
            CurHP = GetMaxHP();
        }
    }

    /// <summary>
    /// Base HitPoint plus the buffs' flat HP bonus, then multiplied by one plus the buff multiplier
    /// and truncated. Example: 1000 base, +200 flat and a 0.1 multiplier give 1320. Without a stat
    /// row max HP is 1, which keeps GetHPRate from dividing by zero.
    /// </summary>
    public override int GetMaxHP()
    {
        if( GetStat() != null )
        {
            if (BuffList != null)
            {
                Int32 Hp = GetStat().HitPoint + (Int32)this.BuffList.GetAddHP();
                Hp = (Int32)(Hp * (1.0f + this.BuffList.GetMulHP()));
				return Hp;
            }
            return GetStat().HitPoint;
		}

		return 1;
	}

    /// <summary>
    /// Defense grows by the buff fraction of itself and is floored at 1, so DefPoint 50 with a 0.2
    /// bonus gives 60. A stat row must exist.
    /// </summary>
    public override Single GetDefPoint()
    {
        Single defPoint = GetStat().DefPoint;
        defPoint += defPoint * BuffList.GetDefencePoint();

        if (defPoint < 1.0f)
            defPoint = 1.0f;

        return FixedFloat.Create(defPoint).ToFloat();
    }

    /// <summary>
    /// Buildings never move, so move speed is always 0.
    /// </summary>
    public override Single GetMoveSpeed()
    {
        return 0.0f;
    }

    /// <summary>
    /// Attack speed bonuses shorten the delay by division: a 2.0 delay with 0.25 attack speed gives
    /// 1.6.
    /// </summary>
    public override Single GetAtkDelay()
    {
        Single fAtkDelay = GetStat().AtkDelay;

        Single fAttackSpeed = BuffList.GetAttackSpeed();

        fAtkDelay = FixedFloat.Create(fAtkDelay / (1.0f + fAttackSpeed)).ToFloat();

        return fAtkDelay;
    }

    /// <summary>
    /// Skills that are not base skills always use rate 1. Base skills divide the table AtkRate by
    /// one plus attack speed, the same way as GetAtkDelay.
    /// </summary>
    public override Single GetAtkAniRate(Skill usedSkill)
    {
        if (usedSkill == null || usedSkill.IsBaseSkill == false)
            return 1.0f;

        Single fAtkRate = GetStat().AtkRate;

        Single fAttackSpeed = BuffList.GetAttackSpeed();

        fAtkRate = FixedFloat.Create(fAtkRate / (1.0f + fAttackSpeed)).ToFloat();

        return fAtkRate;
    }

    /// <summary>
    /// Percentage of max HP from 0 to 100, rounded through FixedFloat; 250 of 1000 gives 25.
    /// </summary>
    public override Single GetHPRate()
    {
        if( GetCurHP() == 0.0f )
        {
            return 0.0f;
        }

        return FixedFloat.Create((((Single)GetCurHP() / (Single)GetMaxHP()) * 100.0f)).ToFloat();
    }

    /// <summary>
    /// A building at full HP before the global buffs apply is refilled to the new max afterwards,
    /// so a max HP increase does not leave it looking damaged. A damaged building keeps its HP
    /// value.
    /// </summary>
    public override void ApplyBuffs()
    {
        Boolean IsLastHeal = ( GetHPRate() >= 100.0f ) ? true : false;

        GlobalBuffManager.Instance.ApplyBuffs(this);

        if( IsLastHeal == true )
        {
            CurHP = GetMaxHP();
        }
    }

    /// <summary>
    /// The table reduction plus the buffs' reduction, added directly with no clamp.
    /// </summary>
    public override Single GetReduceRangeDmgRate()
    {
        return GetStat().RangeDmg_Reduce + this.BuffList.GetRangeDmgReduce();
    }

    /// <summary>
    /// Fills mFoundEffects with every non-null effect whose BuffIndexes contains the index. The
    /// break adds each effect at most once. The result is passed back through the field rather than
    /// returned.
    /// </summary>
    private void GetBuffEffectByIndex(Int32 iBuffIndex)
    {
        mFoundEffects.Clear();

        for( Int32 i = 0; i < BuffEffectList.Length; ++i)
        {
            BuffEffect kEffect = BuffEffectList[i];

            if( kEffect == null )
            {
                continue;
            }
            
            for( Int32 j = 0; j < kEffect.BuffIndexes.Count; ++j)
            {
                if( kEffect.BuffIndexes[j] == iBuffIndex )
                {
                    mFoundEffects.Add(kEffect);
                    break;
                }
            }
        }     
    }

    /// <summary>
    /// For each matching effect, this sizes its effect info to twice the building Size and creates
    /// a particle only if the buff has none yet. It swaps in the replacement materials while
    /// remembering the originals. When Scale is positive, it scales the building and Size from the
    /// saved origin values.
    /// </summary>
    public override void OnAddBuff(BuffActive kInfo)
    {
        base.OnAddBuff(kInfo);
        ChangeMoveAndAtkSpeed();
        GetBuffEffectByIndex(kInfo.Index.get());

        if( mFoundEffects.Count > 0 )
        {
            for (int i = 0; i < mFoundEffects.Count; ++i)
            {
                BuffEffect kEffect = mFoundEffects[i];

                if( kEffect.EffInfo != null)
                {
                    kEffect.EffInfo.Scale = Size * 2.0f;
                }

                if( kInfo.ActiveParticle == null )
                {
                    GameObject effect = EffectManager.Instance.CreateEffect(kEffect.EffInfo, null, false, true, true);

                    if( effect != null )
                    {
                        kInfo.ActiveParticle = effect;
                    }
                }

                // Originals are recorded fresh on each add, so removal restores the materials that
                // were on the renderers just before this swap.
                kEffect.OriginMaterial.Clear();

                if (kEffect.ChangeMaterials != null && kEffect.ChangeMaterials.Length > 0)
                {
                    foreach (ChangeMatertialInfo cmi in kEffect.ChangeMaterials)
                    {
                        ChangeMatertialInfo kNew = new ChangeMatertialInfo();
                        kNew.TargetNode = cmi.TargetNode;
                        kNew.TargetMeterial = cmi.TargetNode.renderer.sharedMaterial;

                        cmi.TargetNode.renderer.sharedMaterial = cmi.TargetMeterial;

                        kEffect.OriginMaterial.Add(kNew);
                    }
                }

                if (kEffect.Scale > 0.0f)
                {
                    this.gameObject.transform.localScale = OriginScale * kEffect.Scale;
                    this.Size = OriginSize * kEffect.Scale;
                }
            }
        }
    }

    /// <summary>
    /// Undoes OnAddBuff. The buff's particle goes back to MasterPool once, the remembered materials
    /// are restored and cleared, and scale and Size return to the values captured in Awake2.
    /// </summary>
    public override void OnDelBuff(BuffActive kInfo)
    {
        base.OnDelBuff(kInfo);
        Int32 BuffIndex = kInfo.Index.get();
        ChangeMoveAndAtkSpeed();

        GetBuffEffectByIndex(BuffIndex);

        if( mFoundEffects.Count > 0 )
        {
            for (int i = 0; i < mFoundEffects.Count; ++i)
            {
                BuffEffect kEffect = mFoundEffects[i];

                if (kInfo.ActiveParticle != null )
                {
                    MasterPool.Instance.Recycle(kInfo.ActiveParticle);
                    kInfo.ActiveParticle = null;
                }

                if (kEffect.OriginMaterial != null && kEffect.OriginMaterial.Count > 0)
                {
                    foreach (ChangeMatertialInfo cmi in kEffect.OriginMaterial)
                    {
                        cmi.TargetNode.renderer.sharedMaterial = cmi.TargetMeterial;
                    }

                    kEffect.OriginMaterial.Clear();
                }

                if (kEffect.Scale > 0.0f)
                {
                    this.gameObject.transform.localScale = OriginScale;
                    this.Size = OriginSize;
                }
            }
        }
    }

    /// <summary>
    /// Works like OnAddBuff, but the effect's scale and attach node depend on whether this building
    /// owns the skill. The scale mode gives twice HitArea plus Size, twice Size, or 0. Observer
    /// mode blocks particle creation while materials and scale still change.
    /// </summary>
    public override void OnAddSkillBuff(SkillBuffActive kInfo, Boolean bCreateEffect)
    {
        base.OnAddSkillBuff(kInfo, bCreateEffect);

        ChangeMoveAndAtkSpeed();

        if( BattleDebugger.Instance.IsObserverMode() == true )
        {
            bCreateEffect = false;
        }

        GetBuffEffectByIndex(kInfo.Index.get());

        if (mFoundEffects.Count > 0)
        {
            for (Int32 i = 0; i < mFoundEffects.Count; ++i)
            {
                BuffEffect kEffect = mFoundEffects[i];

                if (kEffect.EffInfo != null)//이펙트를 생성해준다.
                {
                    if( kInfo.IsOwner == true )
                    {
                        if( kEffect.EffInfo.OwnerBuffScale == BuffEffectScaleType.None )
                        {
                            // Example: HitArea 3 and Size 2 give a scale of 10.
                            kEffect.EffInfo.Scale = (kInfo.SkillRange.HitArea + Size) * 2.0f;
                        }
                        else if( kEffect.EffInfo.OwnerBuffScale == BuffEffectScaleType.ScaleByEntitySize )
                        {
                            kEffect.EffInfo.Scale = (Size * 2.0f);
                        }
                        else
                        {
                            kEffect.EffInfo.Scale = 0.0f;
                        }




                        // Buff effects attach to the top, bottom or center node chosen by the
                        // owner node setting; any other value leaves Parent as it was.
                        if (kEffect.EffInfo.IsBuffEffect == true)
                        {
                            if( kEffect.EffInfo.Node == EffectNode.NodeTop )
                            {
                                kEffect.EffInfo.Parent = NodeTop;
                            }
                            else if( kEffect.EffInfo.Node == EffectNode.NodeBottom )
                            {
                                kEffect.EffInfo.Parent = NodeBottom;
                            }
                            else if( kEffect.EffInfo.Node == EffectNode.NodeCenter )
                            {
                                kEffect.EffInfo.Parent = NodeCenter;
                            }
                        }

                        kEffect.EffInfo.ScaleWithYPos = kEffect.EffInfo.ScaleWithYPos;                    }
                    else
                    {
                        // Targets use the Target settings for scale, node and Y-position scaling
                        // instead of the owner ones.
                        if (kEffect.EffInfo.TargetBuffScale == BuffEffectScaleType.None)
                        {
                            kEffect.EffInfo.Scale = (kInfo.SkillRange.HitArea + Size) * 2.0f;
                        }
                        else if (kEffect.EffInfo.TargetBuffScale == BuffEffectScaleType.ScaleByEntitySize)
                        {
                            kEffect.EffInfo.Scale = (Size * 2.0f);
                        }
                        else
                        {
                            kEffect.EffInfo.Scale = 0.0f;
                        }



                        if (kEffect.EffInfo.IsBuffEffect == true)
                        {
                            if (kEffect.EffInfo.TargetNode == EffectNode.NodeTop)
                            {
								kEffect.EffInfo.Parent = NodeTop;
                            }
                            else if (kEffect.EffInfo.TargetNode == EffectNode.NodeBottom)
                            {
								kEffect.EffInfo.Parent = NodeBottom;
                            }
                            else if (kEffect.EffInfo.TargetNode == EffectNode.NodeCenter)
                            {
								kEffect.EffInfo.Parent = NodeCenter;
                            }
                        }

                        kEffect.EffInfo.ScaleWithYPos = kEffect.EffInfo.TargetBuff_ScaleWithYPos;                    }

                    if (bCreateEffect == true)
                    {
						// Without a parent node, the effect is placed at the building position.
						if (kEffect.EffInfo.Parent == null)
                        {
							kEffect.EffInfo.Pos = GetPosition();
                        }

                        if (kInfo.ActiveParticle == null)
                        {
                            GameObject effect = EffectManager.Instance.CreateEffect(kEffect.EffInfo, null, false, kInfo.IsOwner, true);

                            if (effect != null)
                            {
                                kInfo.ActiveParticle = effect;
                            }
                        }
                    }
                }

                kEffect.OriginMaterial.Clear();
                if (kEffect != null && kEffect.ChangeMaterials != null && kEffect.ChangeMaterials.Length > 0)
                {
                    foreach (ChangeMatertialInfo cmi in kEffect.ChangeMaterials)
                    {
                        ChangeMatertialInfo kNew = new ChangeMatertialInfo();
                        kNew.TargetNode = cmi.TargetNode;
                        kNew.TargetMeterial = cmi.TargetNode.renderer.sharedMaterial;

                        cmi.TargetNode.renderer.sharedMaterial = cmi.TargetMeterial;

                        kEffect.OriginMaterial.Add(kNew);
                    }
                }

                if (kEffect.Scale > 0.0f)
                {
                    this.gameObject.transform.localScale = OriginScale * kEffect.Scale;
                    this.Size = OriginSize * kEffect.Scale;
                }
            }
        }
    }

    /// <summary>
    /// Same undo as OnDelBuff, applied to skill buffs.
    /// </summary>
    public override void OnDelSkillBuff(SkillBuffActive kInfo)
    {
        base.OnDelSkillBuff(kInfo);

        Int32 BuffIndex = kInfo.Index.get();

        ChangeMoveAndAtkSpeed();

        GetBuffEffectByIndex(BuffIndex);

        if( mFoundEffects.Count > 0 )
        {
            for (int i = 0; i < mFoundEffects.Count; ++i)
            {
                BuffEffect kEffect = mFoundEffects[i];

                if (kInfo.ActiveParticle != null)
                {
                    MasterPool.Instance.Recycle(kInfo.ActiveParticle);
                    kInfo.ActiveParticle = null;
                }

                if (kEffect.OriginMaterial != null && kEffect.OriginMaterial.Count > 0)
                {
                    foreach (ChangeMatertialInfo cmi in kEffect.OriginMaterial)
                    {
                        cmi.TargetNode.renderer.sharedMaterial = cmi.TargetMeterial;
                    }

                    kEffect.OriginMaterial.Clear();
                }

                if (kEffect.Scale > 0.0f)
                {
                    this.gameObject.transform.localScale = OriginScale;
                    this.Size = OriginSize;
                }
            }
        }
    }

    /// <summary>
    /// Sets the flag that Death reads to skip the shake and onDead callback for already destroyed
    /// buildings, enters Death, and informs the tutorial if one is playing. It always returns
    /// false, which Idle.Execute passes back to the FSM.
    /// </summary>
    public virtual Boolean ReqUnitDeath(Boolean bAlreadyDestroy = false)
    {
        mIsAlreadyDestroy = bAlreadyDestroy;
        SetCurrentState(mStateDeath);

        if( GlobalData.Instance.IsTutorialPlaying == true )
        {
            MainTutorial.Instance.OnEntityEnterDeath( this );
        }
        
        return false;
    }

    public virtual void ReqUnitIdle()
    {
        SetCurrentState(mStateIdle);
    }

    /// <summary>
    /// Picks a corner offset by Size on X and Z from a random value: 0 gives +X -Z, 1 gives +X +Z,
    /// 2 gives -X -Z, and any other value returns the building position unchanged. Example: Size 2
    /// at (10, 0, 10) with 1 gives (12, 0, 12).
    /// </summary>
    public Vector3 GetBuilderPos()
    {
        Vector3 vPos = transform.position;
        Int32 Quatro = GameCore.Utility.RandomRange(0, 3);

        if( Quatro == 0 )
        {
            vPos.x += Size;
            vPos.z -= Size;
        }
        else if( Quatro == 1 )
        {
            vPos.x += Size;
            vPos.z += Size;
        }
        else if( Quatro == 2 )
        {
            vPos.x -= Size;
            vPos.z -= Size;
        }

        return vPos;
    }

    /// <summary>
    /// Base for the building's states. SetFSM stores the FSM owner cast to DefaultBuilding so
    /// states can call back into it; Owner is null if the FSM belongs to another entity type.
    /// </summary>
    public class State : FiniteStateMachineBehavior.IState
    {
        public State() {}

        protected DefaultBuilding Owner;
        public override void SetFSM(FiniteStateMachineBehavior fsm)
        {
            base.SetFSM(fsm);
            Owner = fsm.Owner as DefaultBuilding;
        }
    }

    /// <summary>
    /// Checks HP on every update and requests death once it reaches 0.
    /// </summary>
    class Idle : State
    {
        public Idle() { }

        public override Boolean Enter()
        {
            return true;
        }

        public override Boolean Execute(Int32 CurFrame, Single DeltaTime)
        {
            if (Owner.IsAlive() == false)
            {
                return Owner.ReqUnitDeath();
            }

            return true;
        }
    }

    /// <summary>
    /// Holds for the death clip's length, or only until the first update with time passed when
    /// there is no clip. Exit then fires the dead callback and camera shake and builds the ruin.
    /// </summary>
    private class Death : State
    {
        public Death() { }

        public Single HoldingTime;
        Single ElapsedTime;

        /// <summary>
        /// ElapsedTime is reset so the hold starts at entry. The HP bar is hidden and, unless the
        /// building was already destroyed, the delayed shake is queued when ShakeDelayTime is not
        /// negative.
        /// </summary>
        public override Boolean Enter()
        {
            ElapsedTime = 0.0f;

            {
                if( Owner.DeadAnimation != null )
                {
                    HoldingTime = Owner.DeadAnimation.length;
                }
                else
                {
                    HoldingTime = 0.0f;
                }
            }

            ElapsedTime = 0.0f;
            Owner.OffHPBar();

            if( Owner.mIsAlreadyDestroy == false
                && Owner.ShakeDelayTime >= 0.0f )
            {
                BulletTime.Instance.ShakeWithDelay( Owner.ShakeScaleAtDestoryType, Owner.ShakeDelayTime );
            }

            return true;
        }

        /// <summary>
        /// Returns false once elapsed time passes HoldingTime. The test is strictly greater, so a
        /// hold of 0 ends on the first update with a positive DeltaTime.
        /// </summary>
        public override Boolean Execute(Int32 CurFrame, Single DeltaTime)
        {
            ElapsedTime += DeltaTime;

            if (ElapsedTime > HoldingTime)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Buildings flagged as already destroyed skip the onDead callback and camera shake but
        /// still become ruins.
        /// </summary>
        public override void Exit(Int32 CurFrame, Single DeltaTime)
        {
            if( Owner.mIsAlreadyDestroy == false )
            {
                if (Owner.HittableBehavior != null && Owner.HittableBehavior.onDead != null)
                    Owner.HittableBehavior.onDead();
                CameraShaker.Instance.Shake(Owner.ShakeScaleAtDestoryType, Owner.ShakeTimeAtDestroy);
            }

            Owner.CreateRuinAndDelObstacles();
        }
    }

    /// <summary>
    /// Holds until HP reaches 0, then requests death and returns false.
    /// </summary>
    class EventWait : State
    {
        public EventWait() { }

        public override Boolean Execute(Int32 CurFrame, Single DeltaTime)
        {
            if (Owner.IsAlive() == false)
            {
                Owner.ReqUnitDeath();
                return false;
            }

            return true;
        }
    }
}
