/*
 * A Bullet whose Initialize runs the base setup first, then resets its two fixed-point
 * interpolation values to zero.
 */
using UnityEngine;
using TBL;
using EntitySystem;
using WD_Define;
using GameCore;

public class ArrowBullet : Bullet 
{
    public float HighestPoint = 0.8f;                              //Y 축 최고점

    private FixedFloat _lerpPos;
    private FixedFloat _prelerpPos;

    public override void Initialize()
    {
        base.Initialize();
        _lerpPos = FixedFloat.Create(0f);
        _prelerpPos = FixedFloat.Create(0f);
    }
}
