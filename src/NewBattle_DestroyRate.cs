using UnityEngine;

/// <summary>
/// The attacker's destroy-rate panel: the rate, the three stars it earns (50 %, 75 % and 100 %,
/// the same steps the stage result is graded by) and the challenge list: 1 destroy everything,
/// 2 take the city hall, 3 destroy more than half. A challenge stays done once done.
/// </summary>
public class NewBattle_DestroyRate : MonoBehaviour
{
    public static NewBattle_DestroyRate Instance
    {
        get { return NewBattleMaster.Instance != null ? NewBattleMaster.Instance.Inst_DestroyRate : null; }
    }

    public UILabel Label_DestroyRate;
    public UISlider Slider_DestroyRate;

    public GameObject Obj_Star;                 // the attacker's star row
    public GameObject[] Obj_StarOn;             // lit stars, one per step
    public GameObject Obj_StarForDefender;

    public GameObject ChannelgeParent;          // challenge list
    public GameObject[] Obj_ChallengeDone;      // done marks of challenges 1 to 3
    public AudioClip Clip_ChallengeDone;

    public static readonly float[] StarRates = new float[] { 50.0f, 75.0f, 100.0f };

    bool[] mChallengeDone = new bool[3];

    public void Awake2()
    {
        for (int i = 0; i < mChallengeDone.Length; i++)
            mChallengeDone[i] = false;
        OnUpdateDestroyRate(0.0f);
        UpdateChallenges();
    }

    public void OnUpdateDestroyRate(float fPercent)
    {
        if (Label_DestroyRate != null)
            Label_DestroyRate.text = ((int)fPercent).ToString() + "%";
        if (Slider_DestroyRate != null)
            Slider_DestroyRate.sliderValue = Mathf.Clamp01(fPercent * 0.01f);

        if (Obj_StarOn != null)
        {
            for (int i = 0; i < Obj_StarOn.Length && i < StarRates.Length; i++)
            {
                if (Obj_StarOn[i] != null)
                    Obj_StarOn[i].SetActive(fPercent >= StarRates[i]);
            }
        }
    }

    /// <summary>
    /// 1 is checked against the current destroy rate on every update; 2 (city hall taken) and
    /// 3 (over half destroyed) are reported by the battle when they happen.
    /// </summary>
    public void OnCheckChallenge(int iChallenge)
    {
        if (iChallenge < 1 || iChallenge > mChallengeDone.Length || mChallengeDone[iChallenge - 1])
            return;

        if (iChallenge == 1 && NetBattleData.Instance.BattleDestroyRate.get() < 100)
            return;

        mChallengeDone[iChallenge - 1] = true;
        UpdateChallenges();

        if (Clip_ChallengeDone != null && ChannelgeParent != null && ChannelgeParent.activeInHierarchy)
            SoundEffectModule.PlayEffect(Clip_ChallengeDone, 0.0f, 1);
    }

    void UpdateChallenges()
    {
        if (Obj_ChallengeDone == null)
            return;
        for (int i = 0; i < Obj_ChallengeDone.Length && i < mChallengeDone.Length; i++)
        {
            if (Obj_ChallengeDone[i] != null)
                Obj_ChallengeDone[i].SetActive(mChallengeDone[i]);
        }
    }

    public void ShowStar(bool bShow)
    {
        if (Obj_Star != null)
            Obj_Star.SetActive(bShow);
    }

    public void ShowStarForDefender(bool bShow)
    {
        if (Obj_StarForDefender != null)
            Obj_StarForDefender.SetActive(bShow);
    }
}
