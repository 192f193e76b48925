/// <summary>
/// What a look for a target found: a target to attack now, one to walk to first, or nothing.
/// </summary>
public class DetectResult
{
    public enum ResultType
    {
        None,
        AttackTarget,
        MoveTarget,
        Roam,
        NotFound,
        Patrol,
    }

    public EntitySystem.Entity Target;
    public ResultType Type = ResultType.None;

    public static DetectResult None()
    {
        return new DetectResult();
    }
}

/// <summary>How far a knocked-back unit is pushed.</summary>
public class KnockInfo
{
    public float Distance;
}

/// <summary>Marks an attack whose hits knock their targets back.</summary>
public class KnockIgnore
{
}
