/*
 * Counts down the player's shield buff in real time and mirrors the remaining seconds into the
 * user's shield data and the town HUD. SettingActiveBuff arms the countdown and turns the shield
 * on through ObjectManager. While IsStart is set, LateUpdate recomputes the remaining time each
 * frame. At zero it resets the fields and turns the shield off. One instance is kept across scene
 * loads.
 */
using UnityEngine;

public class ShieldControlView : MonoBehaviour {

    public bool IsStart;
    public float Duration = 1f;
    public float NowRemainTime;
    public float _startTime;

    //-------------

    private static ShieldControlView mInstance = null;

    /// <summary>
    /// Looks for an instance already in the scene first, and only if there is none creates one from
    /// the ShieldController prefab in Resources.
    /// </summary>
    public static ShieldControlView Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(ShieldControlView)) as ShieldControlView;
                if (mInstance == null)
                {
                    GameObject Sobj = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Global/ShieldController"));
                    Sobj.name = "ShieldController";
                    mInstance = Sobj.GetComponent<ShieldControlView>();
                    DontDestroyOnLoad(mInstance.gameObject);
                }
            }

            return mInstance;
        }
    }
    //-------------

    void Awake()
    {
        // Keeps the first instance and destroys the whole GameObject of any later duplicate.
        if (mInstance == null || mInstance == this)
        {
            mInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void Init()
    {
        Duration = 1.0f;
        NowRemainTime = 0.0f;
        _startTime = 0.0f;
    }

    void LateUpdate()
    {
        if (IsStart)
        {
            // Real time since startup ignores the time scale. For example, Duration 600 armed at
            // 100 s gives 450 remaining at 250 s.
            NowRemainTime = Duration - (Time.realtimeSinceStartup - _startTime);
            UserDataManager.Instance.MyShield.m_fRemainSec = NowRemainTime;
            SetTime(NowRemainTime);

            // IsStart is cleared first so the expiry steps run only once.
            if (NowRemainTime <= 0.0f)
            {
                if (Debug.isDebugBuild)
                    Debug.Log("");
                IsStart = false;
                UserDataManager.Instance.MyShield.m_fRemainSec = 0.0f;
                Init(); 
                ObjectManager.Instance.OffShield();
            }
        }
    }

    /// <summary>
    /// Needs a town to be present. At zero or below it shows the no-shield text, icon and red
    /// colour; otherwise it shows the formatted time in white.
    /// </summary>
    void SetTime(float Time)
    {
        if (TownMaster.Instance == null)
            return;

        if(TownMaster.Instance.Label_RemainTime != null)
        {
            if (Time <= 0.0f)
            {
                TownMaster.Instance.Label_RemainTime.text = TableManager.GetETCString(350001612);

                TownMaster.Instance.Spr_ShieldIcon.spriteName = "IconShield01";
                TownMaster.Instance.Label_RemainTime.color = new Color(1.0f, 0.0f, 0.0f);
                TownMaster.Instance.LabelAlpha_NoShield.enabled = true;
            }
            else
            {
                if (TownMaster.Instance != null)
                {
                    TownMaster.Instance.Label_RemainTime.text = TownMaster.Instance.SecondToViewTime(Time);
                }


                TownMaster.Instance.Spr_ShieldIcon.spriteName = "IconShield00";
                TownMaster.Instance.Label_RemainTime.color = new Color(1.0f, 1.0f, 1.0f);
                TownMaster.Instance.LabelAlpha_NoShield.enabled = false;
            }
        }
    }

    /// <summary>
    /// A positive remaining time restarts the countdown from now. Zero or less shows the no-shield
    /// HUD state directly and turns the shield off.
    /// </summary>
    public void SettingActiveBuff(WD_Struct.BuffInfo _Buff)
    {
        if (TownMaster.Instance == null)
            return;

        if(_Buff == null)
        {
            return;
        }

        //활성중일 때만 타임적용
        if (_Buff.m_fRemainSec > 0.0f)
        {
            _startTime = Time.realtimeSinceStartup;
            Duration = _Buff.m_fRemainSec;
            IsStart = true;
            ObjectManager.Instance.OnShield();
        }

        else//비활성일 때
        {
            IsStart = false;
            TownMaster.Instance.Label_RemainTime.text = TableManager.GetETCString(350001612);
            TownMaster.Instance.Spr_ShieldIcon.spriteName = "IconShield01";
            TownMaster.Instance.Label_RemainTime.color = new Color(1.0f, 0.0f, 0.0f);
            TownMaster.Instance.LabelAlpha_NoShield.enabled = true;

            ObjectManager.Instance.OffShield();
        }
    }
}
