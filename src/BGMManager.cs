/*
 * Plays background music chosen by BGMType: the table row gives a path, the clip is loaded from
 * Sound/BGM/ plus that path, and SoundEffectModule plays it. Static szPrevClip and mCurBGMType
 * hold the last path and type started and are shared by both methods. ChangeBGM skips a path that
 * is already current unless Restart is set, while ChangeBGMForIntroMovie ignores szPrevClip.
 */
using UnityEngine;
using TBL;
using WD;

[System.Serializable]
public class BGMInfo
{
	public AudioClip Clip;
	public bool IsFade = true;
}

[System.Serializable]
public class BGMManager
{
	static BGMType mCurBGMType = BGMType.NONE;
	static string szPrevClip = string.Empty;

	public static void ChangeBGM(BGMType eType, bool Restart = false)
	{
		TBL.WD_BGM.BGMBase.Values content = TableManager.GetBGMPath((int)eType);

		if( null == content ) return;
		
		if ( Restart == false && szPrevClip == content.Path ) 
			return;
		
		AudioClip obj = BundleResources.Load("Sound/BGM/" + content.Path) as AudioClip;
        
		if ( null == obj )
			return;

        // Set only after the clip has loaded, so a missing table row or clip leaves the previous
        // path and type in place.
        szPrevClip = content.Path;

		if( eType == BGMType.BattleDefeat )
			SoundEffectModule.PlayBGMOnce( obj );
		else
			SoundEffectModule.PlayBGM( obj );

		mCurBGMType = eType;
	}
	
	public static void ChangeBGMForIntroMovie(BGMType eType)
	{
		TBL.WD_BGM.BGMBase.Values content = TableManager.GetBGMPath((int)eType);

		if( null == content ) return;
		
		AudioClip obj = BundleResources.Load("Sound/BGM/" + content.Path) as AudioClip;

		if ( null == obj )
				return;
		
		szPrevClip = content.Path;
		
		SoundEffectModule.PlayBGM( obj );
		
		mCurBGMType = eType;
	}
}
