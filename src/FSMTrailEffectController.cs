/*
 * Shows a set of trail objects only while the legacy Animation component plays one of the listed
 * clips. Start does nothing unless the object also has a SoldierUnit; otherwise it hides the
 * trails and takes a snapshot of the animation states. Each Update, GetCurrentAniClip finds the
 * first playing listed clip, and OnChangedAnimatinoClip turns the trails on or off. mCurClip is
 * kept so that a clip which keeps playing causes no further switching.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Animation))]
public class FSMTrailEffectController : MonoBehaviour
{
	public	List<Transform>			ListTrails				= new List<Transform>();
	public	List<AnimationClip>		ListAnimations			= new List<AnimationClip>();
	List<AnimationState>			ListAniStates			= new List<AnimationState>();
	AnimationClip					mCurClip;
	Animation						mAnimation				= null;

	/// <summary>
	/// Only hides trails; passing false changes nothing. A later Update may show the trails again
	/// if a listed clip plays.
	/// </summary>
	public void SetDisable( bool bDisable )
	{
		if ( bDisable )
		{
			for ( int i=0; i < ListTrails.Count; i++ )
			{
				if ( ListTrails[i] != null )
				{
					ListTrails[i].gameObject.SetActive( !bDisable );
				}
			}
		}
	}

    // Use this for initialization
    void Start()
    {
		SoldierUnit		soldierUnit	= GetComponent<SoldierUnit>();
		// Without a SoldierUnit, mAnimation stays null and Update returns at once, so the
		// component stays idle.
		if ( soldierUnit == null )			return;

		for ( int i=0; i < ListTrails.Count; i++ )
		{
			if ( ListTrails[i] != null )
			{
				ListTrails[i].gameObject.SetActive( false );
			}
		}

		mAnimation			= GetComponent<Animation>();
		// Iterating an Animation yields its AnimationState entries. The list is taken once, so
		// states added later are never checked.
		foreach ( AnimationState curState in mAnimation )
		{
			ListAniStates.Add( curState );
		}

		mCurClip			= null;
    }

	public AnimationClip GetCurrentAniClip()
	{
		AnimationClip	animeClip	= null;

		for ( int i=0; i < ListAniStates.Count; i++ )
		{
			AnimationState	tempState	= ListAniStates[i];
			// A null entry ends the search and reports no clip, even if a later state is playing.
			if ( tempState == null )	return null;

			if ( mAnimation.IsPlaying( tempState.name ) && ListAnimations.Contains( ListAniStates[i].clip ) )
			{
				return ListAniStates[i].clip;
			}
		}

		return null;
	}

	void Update()
	{
		if ( mAnimation == null )		return;

		AnimationClip		clip			= GetCurrentAniClip();
		
		OnChangedAnimatinoClip( clip );
	}

	void OnChangedAnimatinoClip( AnimationClip kClip )
	{
		if ( kClip == null )
		{
			for ( int i=0; i < ListTrails.Count; i++ )
			{
				if ( ListTrails[i] != null )
				{
					ListTrails[i].gameObject.SetActive( false );
				}
			}

			mCurClip				= null;
			return;
		}

		// Clips are compared by name, so the same clip continuing leaves the trails untouched.
		if ( mCurClip != null && mCurClip.name == kClip.name )			return;

		if ( !ListAnimations.Contains( kClip ) )
		{
			for ( int i=0; i < ListTrails.Count; i++ )
			{
				if ( ListTrails[i] != null )
				{
					ListTrails[i].gameObject.SetActive( false );
				}
			}
		}
		else
		{
			for ( int i=0; i < ListTrails.Count; i++ )
			{
				if ( ListTrails[i] != null )
				{
					ListTrails[i].gameObject.SetActive( true );
				}
			}
			mCurClip			= kClip;
		}
	}
}
