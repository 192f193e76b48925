/*
 * Stores per-language voice clips for a unit and picks the set for the sound region. GetSound
 * chooses a UnitSoundInfo by language, and GetSkillSound uses that choice to find the sound paired
 * with an animation clip. OnDestroy clears the references held in the lists.
 */
using UnityEngine;
using System.Collections.Generic;
using DevelopLogSystem;
using GameDefine;
using DashFire;


[System.Serializable]
public class UnitAnimationSoundInfo
{
    public AnimationClip AniClip;
    public AudioClip Clip_Sound;
}


[System.Serializable]
public class UnitSoundInfo
{
    public eRegionCode      Language;

    public AudioClip       Clip_Success;
    public AudioClip       Clip_Failure;
    public AudioClip       Ciip_Tired;
    public AudioClip       Clip_Death;
    public AudioClip       Clip_Click;
    public AudioClip       Clip_Special;

    public List<UnitAnimationSoundInfo> Clip_Skills = new List<UnitAnimationSoundInfo>();    
}

//-------------------------------------------------
//영웅찜 + 후원사 대사 사운드 저장용 컨트롤러
//-------------------------------------------------
public class UnitSoundController : MonoBehaviour 
{
    public List<UnitSoundInfo> LanguageSounds = new List<UnitSoundInfo>();

    //---------------------------------------------------------------------------
    void OnDestroy()
    {
        // Nulls the clip references on each entry and on its skill pairs, then empties the list,
        // so GetSound returns null afterwards.
        foreach( UnitSoundInfo Info in LanguageSounds )
        {
            Info.Clip_Success = null;
            Info.Clip_Failure = null;
            Info.Ciip_Tired = null;
            Info.Clip_Death = null;
            Info.Clip_Click = null;

            foreach( UnitAnimationSoundInfo kAniInfo in Info.Clip_Skills )  
            {                
                kAniInfo.AniClip = null;
                kAniInfo.Clip_Sound = null;
            }
        }

        LanguageSounds.Clear();
    }
    //---------------------------------------------------------------------------

    /// <summary>
    /// 원하는 언어에 대한 대사 사운드 정보 얻어내기
    /// </summary>
    /// <returns></returns>
    public UnitSoundInfo GetSound()
    {
        string szCurRegion = GlobalData.Instance.mRegionCode.ToString();
        // The language is mSoundReginCode, replaced by SndDebugRegion when BattleDebugger exists
        // and UseDebug is on.
        eRegionCode eLang = GlobalData.Instance.mSoundReginCode;
        if( BattleDebugger.Instance != null && BattleDebugger.Instance.UseDebug == true )
        {
            eLang = BattleDebugger.Instance.SndDebugRegion;
        }

        // Fallback order is the exact language, then the first ENG entry, then the first entry of
        // any language, then null for an empty list. For example, a language with no entry in a
        // list holding another language and ENG returns the ENG set.
        for( int nInfoIdx=0; nInfoIdx<LanguageSounds.Count; nInfoIdx++ )
        {
            if ( LanguageSounds[nInfoIdx].Language == eLang )
            {
                return LanguageSounds[nInfoIdx];
            }
        }

        for( int nInfoIdx=0; nInfoIdx<LanguageSounds.Count; nInfoIdx++ )
        {
            if ( LanguageSounds[nInfoIdx].Language == eRegionCode.ENG )
            {
                return LanguageSounds[nInfoIdx];
            }
        }

        if (LanguageSounds.Count > 0)
        {
            return LanguageSounds[0];
        }

        return null;
    }

    public AudioClip GetSkillSound( AnimationClip kClip )
    {
        if ( kClip == null )
            return null;

        UnitSoundInfo kSoundInfo = GetSound();
        if ( kSoundInfo == null )
        {
            return null;
        }

        // Matches by clip reference using Unity's equality, and only the first match counts. A
        // null clip, no language set or no pairing yields null.
        UnitAnimationSoundInfo kAniInfo = kSoundInfo.Clip_Skills.Find(x => x.AniClip == kClip);
        if (kAniInfo == null)
        {
            return null;
        }
                
        return kAniInfo.Clip_Sound;        
    }
}
