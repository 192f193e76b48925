/*
 * A Bullet subclass that adds nothing, so it behaves as Bullet.
 */
using UnityEngine;
using TBL;
using EntitySystem;
using WD_Define;
using GameCore;

public class BoltBullet : Bullet 
{
}
