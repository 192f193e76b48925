using UnityEngine;

/// <summary>
/// Crystal energy settings (GameData.InfoEnergy): how much a fallen hero of each star rank drops,
/// how often a world crystal appears and how much it gives in the first, second and later
/// minutes, how long crystals lie, and the sounds.
/// </summary>
[System.Serializable]
public class CrystalEneryInfo
{
    public float HeroStar1_Amount = 1.0f;
    public float HeroStar2_Amount = 2.0f;
    public float HeroStar3_Amount = 3.0f;
    public float HeroStar4_Amount = 4.0f;
    public float HeroStar5_Amount = 5.0f;

    public float AutoGenTime60Sec = 10.0f;      // world crystal interval in the first minute
    public float AutoGenTime120Sec = 8.0f;      // ... up to two minutes
    public float AutoGenTime180Sec = 6.0f;      // ... after that

    public float WorldGaugeAmount60Sec = 1.0f;
    public float WorldGaugeAmount120Sec = 1.5f;
    public float WorldGaugeAmount180Sec = 2.0f;

    public float DisappearTime = 10.0f;

    public AudioClip Clip_MakeEnergy;
    public AudioClip Clip_GainEnergy;
}
