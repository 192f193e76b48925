/*
 * Controls a city hall's town-view effects. Awake2 loads any prefab reference left empty from its
 * bundle path. The challenge-clear effect is a single icon instance held in
 * Obj_ChallengeClearEffectInst. MakeChallengeClearEffect replaces that icon,
 * ShowChallengeClearEffect hides or shows it and RemoveChallengeClearEffect destroys it.
 * MakeChangeTerrainEffect spawns an upgrade effect at the building's ground position.
 */
using UnityEngine;

public class CityHallBuilding : DefaultBuilding
{
    public GameObject Prefab_Upgrade;
    public string Prefab_Upgrade_path;

    public GameObject Obj_LevelUp;
    public string Obj_LevelUp_path;

    // 염력 사원 관련
    public GameObject Obj_ChallengeClearEffect;
    public string Obj_ChallengeClearEffect_path;

    public GameObject Obj_ChallengeClearEffectInst;
    public string Obj_ChallengeClearEffectInst_path;

    protected override void Awake2()
    {
        base.Awake2();

        if (Prefab_Upgrade == null)
        {
            Prefab_Upgrade = BundleResources.Load(Prefab_Upgrade_path) as GameObject;
        }

        if (Obj_LevelUp == null)
        {
            Obj_LevelUp = BundleResources.Load(Obj_LevelUp_path) as GameObject;
        }

        // The Inst field only holds the scene instance MakeChallengeClearEffect creates.
        if (Obj_ChallengeClearEffect == null)
        {
            Obj_ChallengeClearEffect = BundleResources.Load(Obj_ChallengeClearEffect_path) as GameObject;
        }

        if (Obj_ChallengeClearEffect == null)
        {
            Obj_ChallengeClearEffect = BundleResources.Load(Obj_ChallengeClearEffectInst_path) as GameObject;
        }
    }

    /// <summary>
    /// 염력사원 이펙트 삭제
    /// </summary>
    public void RemoveChallengeClearEffect()
    {
        if (gameObject == null)
        {
            return;
        }

        if (Obj_ChallengeClearEffectInst != null)
        {
            Destroy(Obj_ChallengeClearEffectInst);
        }
    }

    /// <summary>
    /// 염력사원 이펙트 만들기.
    /// </summary>
    public void MakeChallengeClearEffect()
    {
        if (gameObject == null)
        {
            return;
        }

        if (GlobalData.Instance.IsTownScene == false)
        {
            return;
        }

        if (GlobalData.Instance.IsTutorialPlaying == true)
        {
            return;
        }

        if (Obj_ChallengeClearEffectInst != null)
        {
            // 이미 만들어져 있으면
            // 한번 지운다.
            Destroy(Obj_ChallengeClearEffectInst);
        }

        if (Obj_ChallengeClearEffect != null)
        {

            Obj_ChallengeClearEffectInst = (GameObject)Instantiate(Obj_ChallengeClearEffect);
            // Clicks on the effect are sent to the town main view, and the icon follows the
            // building as seen from the main camera.
            Obj_ChallengeClearEffectInst.GetComponent<UIButtonMessage>().target = TownMaster.Instance.TownMainView.gameObject;

            if (TownMaster.Instance.BuildingIcons != null)
            {
                Obj_ChallengeClearEffectInst.transform.parent = TownMaster.Instance.BuildingIcons;
            }
            
            FollowTarget kFollowTarget = Obj_ChallengeClearEffectInst.GetComponent<FollowTarget>();

            kFollowTarget.TargetTransform = gameObject.transform;
            kFollowTarget.FromCamera = Camera.main;
            kFollowTarget.ToCamera = Camera.main;
        }
    }

    /// <summary>
    /// 염력사원 이펙트 보여줌
    /// </summary>
    /// <param name="bShow"></param>
    public void ShowChallengeClearEffect(bool bShow)
    {
        if (Obj_ChallengeClearEffectInst == null)
        {
            return;
        }

        Obj_ChallengeClearEffectInst.SetActive(bShow);
    }

    /// <summary>
    /// 땅변화 이펙트
    /// </summary>
    public void MakeChangeTerrainEffect()
    {
        GameObject GameObjectInstance = (GameObject)Instantiate(Prefab_Upgrade);
        Vector3 pos = GameObjectInstance.transform.position;
        // Keeps the prefab's own height and takes only x and z from the building, so the effect
        // sits at ground level under it.
        pos = new Vector3(GetPosition().x, pos.y, GetPosition().z);
        GameObjectInstance.transform.position = pos;

        PassCallbackAtkHitTime passCallback = GameObjectInstance.GetComponent<PassCallbackAtkHitTime>();
        // The hit-time callback, if the effect has one, reports to the ObjectManager object.
        if (passCallback != null)
            passCallback.NotiParent = ObjectManager.Instance.gameObject;
    }
    /// <summary>
    /// 레벨업 이펙트
    /// </summary>
    public void OnLevelUpEffect()
    {
    }
}
