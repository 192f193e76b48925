using System;
using UnityEngine;

/// <summary>
/// Root of everything the EntityMaster updates: buildings, units, residents, walls and bullets.
/// Unity's Awake and Start are turned into Awake2 and Start2, and Update2 runs once per logic
/// frame with the real time since the last one (the EntityMaster's onUpdate2). The deterministic
/// simulation runs in LogicUpdate (once per logic frame) and FastUpdate (once per fast frame),
/// both called by the EntityMaster on every registered entity.
/// An entity with AutoRegisterToManager set registers itself with the EntityMaster on its first
/// Start, unless it was registered already; spawners that register later clear the flag first.
/// </summary>
public class EntityBase : MonoBehaviour, IDisposable
{
    /// <summary>
    /// What an entity is, as the battle rules tell them apart. The first four follow
    /// WD_Define.ENTITY_TYPE.
    /// </summary>
    public enum EntityType
    {
        ENT_HERO = 0,
        ENT_BUILDING,
        ENT_SOLDIER,
        ENT_RESIDENT,
        ENT_BULLET,
        ENT_NONE,
    }

    [HideInInspector]
    [NonSerialized]
    public Transform OwnerTransform;

    [HideInInspector]
    public bool AutoRegisterToManager = true;

    [HideInInspector]
    public TeamType Team = TeamType.Attacker;

    private bool mDisposed = false;
    private EntityMaster mMaster;

    void Awake()
    {
        OwnerTransform = transform;
        Awake2();
    }

    void Start()
    {
        Start2();

        if (AutoRegisterToManager && EntityMaster.Instance != null && !EntityMaster.Instance.UpdateEntities.Contains(this))
        {
            EntityMaster.Instance.AddEntity(this);
        }

        mMaster = EntityMaster.Instance;
        if (mMaster != null)
        {
            mMaster.onUpdate2 += OnLogicFrame;
        }
    }

    // Update2 runs once per logic frame, where the EntityMaster tells its listeners the real time
    // since the last one (the time CollectBuilding counts), so each second is counted once.
    private void OnLogicFrame(float fDeltaTime)
    {
        if (isActiveAndEnabled)
        {
            Update2(mMaster.CurrentFrame, fDeltaTime);
        }
    }

    void OnDestroy()
    {
        if (mMaster != null)
        {
            mMaster.onUpdate2 -= OnLogicFrame;
        }
        Dispose(true);
    }

    public virtual void Initialize()
    {
    }

    protected virtual void Awake2()
    {
    }

    protected virtual void Start2()
    {
    }

    protected virtual void Update2(int CurFrame, float DeltaTime)
    {
    }

    public virtual void LogicUpdate(int CurFrame, float DeltaTime)
    {
    }

    public virtual void FastUpdate(int CurFrame, float DeltaTime)
    {
    }

    /// <summary>Called by the EntityMaster before it destroys the entity.</summary>
    public virtual void Release()
    {
        Dispose(true);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        mDisposed = true;
    }

    protected bool IsDisposed
    {
        get { return mDisposed; }
    }
}
