/*
 * Plays a hero animation chosen at random from the array for an event type, with an optional sound
 * from the UnitSoundController on the same object. Click, Success and Failure play once and then
 * cross-fade back to the previous default clip. Tired, Special and Idle loop, become the new
 * default clip and set EventName. An empty or null array makes that event do nothing.
 */
using UnityEngine;
using TBLDATA;

[System.Serializable]
public class HeroAniEvent
{
	public AnimationClip AniClip;
}


[RequireComponent(typeof(Animation))]
public class HeroEventController : MonoBehaviour
{
	/// <summary>
	/// Click is pinned to 0 and the others follow in order.
	/// </summary>
	public enum AniEventType
	{
		Click = 0,
		Success,
		Failure,
		Idle,
		Tired,
		Special
	}

	public HeroAniEvent[] Clip_Click;
	public HeroAniEvent[] Clip_Success;
	public HeroAniEvent[] Clip_Failure;

	// 십초 영웅 추가 이벤트(현재는 십초 전용)
	public HeroAniEvent[] Clip_Idle;
	public HeroAniEvent[] Clip_Tired;
	public HeroAniEvent[] Clip_Special;

	public string			EventName = string.Empty;

	/// <summary>
	/// Passing false drops the sound but still plays the animation.
	/// </summary>
	public void PlayAniEvent(AniEventType eType, bool bPlayWithSound = true)
	{
		if (eType == AniEventType.Click)
		{
			if (Clip_Click == null || Clip_Click.Length == 0)
				return;

			// Random.Range with int bounds excludes the upper one, so three clips give index 0, 1
			// or 2.
			int nRandom = Random.Range(0, Clip_Click.Length);

			AudioClip kClip = GetAudioClip(eType);
			if (bPlayWithSound == false)
				kClip = null;

			_PlayAniEvent(Clip_Click[nRandom], kClip, true);
		}else
		if (eType == HeroEventController.AniEventType.Success)
		{
			if (Clip_Success == null || Clip_Success.Length == 0)
				return;

			AudioClip kClip = GetAudioClip(eType);
			if (bPlayWithSound == false)
				kClip = null;

			int nRandom = Random.Range(0, Clip_Success.Length);
			_PlayAniEvent(Clip_Success[nRandom], kClip, true);
		}else
		if (eType == HeroEventController.AniEventType.Failure)
		{
			if (Clip_Failure == null || Clip_Failure.Length == 0)
				return;

			AudioClip kClip = GetAudioClip(eType);
			if (bPlayWithSound == false)
				kClip = null;

			int nRandom = Random.Range(0, Clip_Failure.Length);
			_PlayAniEvent(Clip_Failure[nRandom], kClip, true);
		}else
		if (eType == HeroEventController.AniEventType.Tired)
		{
			if (Clip_Tired == null || Clip_Tired.Length == 0)
				return;

			// GetAudioClip has no Tired or Idle case, so these events get no sound.
			AudioClip kClip = GetAudioClip(eType);
			if (bPlayWithSound == false)
				kClip = null;

			int nRandom = Random.Range(0, Clip_Tired.Length);
			_PlayAniEvent(Clip_Tired[nRandom], kClip, false);
			
			// Only the looping types set EventName; one-shot events leave the earlier value.
			EventName = "Tired";
		}else
		if (eType == HeroEventController.AniEventType.Special)
		{
			if (Clip_Special == null || Clip_Special.Length == 0)
				return;

			AudioClip kClip = GetAudioClip(eType);
			if (bPlayWithSound == false)
				kClip = null;

			int nRandom = Random.Range(0, Clip_Special.Length);
			_PlayAniEvent(Clip_Special[nRandom], kClip, false);
			
			EventName = "Special";
		}else
		if (eType == HeroEventController.AniEventType.Idle)
		{
			if (Clip_Idle == null || Clip_Idle.Length == 0)
				return;

			AudioClip kClip = GetAudioClip(eType);
			if (bPlayWithSound == false)
				kClip = null;

			int nRandom = Random.Range(0, Clip_Idle.Length);
			_PlayAniEvent(Clip_Idle[nRandom], kClip, false);
			EventName = "Idle";
		}
	}

	/// <summary>
	/// Returns null when the object has no sound controller, and the result of GetSound() is used
	/// directly.
	/// </summary>
	private AudioClip GetAudioClip(AniEventType eType)
	{
		UnitSoundController kSndController = GetComponent<UnitSoundController>();
		if (kSndController == null)
			return null;

		if (eType == AniEventType.Click)
		{
			return kSndController.GetSound().Clip_Click;
		}else
		if (eType == HeroEventController.AniEventType.Success)
		{
			return kSndController.GetSound().Clip_Success;
		}else
		if (eType == HeroEventController.AniEventType.Failure)
		{
			return kSndController.GetSound().Clip_Failure;
		}else
		if (eType == HeroEventController.AniEventType.Special)
		{
			return kSndController.GetSound().Clip_Special;
		}

		return null;
	}
	
	private void _PlayAniEvent(HeroAniEvent kEvent, AudioClip kAudioClip, bool bIsOnce)
	{
		// The clip must be assigned and registered by name in the Animation component; otherwise
		// only the sound plays.
		if (kEvent.AniClip != null && animation.GetClip(kEvent.AniClip.name) != null)
		{
			if (true == bIsOnce)
			{		
				// The current default clip is saved first so CrossFadeQueued can queue a return to
				// it after the one-shot ends.
				AnimationClip kOldClip = animation.clip;

				gameObject.animation[kEvent.AniClip.name].wrapMode = WrapMode.Once;
				animation.Play(kEvent.AniClip.name);

				if (kOldClip != null)
					animation.CrossFadeQueued(kOldClip.name);
			}
			else
			{
				gameObject.animation[kEvent.AniClip.name].wrapMode = WrapMode.Loop;
				animation.Play(kEvent.AniClip.name);
				// Making this clip the default means later one-shot events return to this loop.
				animation.clip = kEvent.AniClip;
			}
		}

		if (kAudioClip != null)
		{
			SoundEffectModule.PlayEffect(kAudioClip);
		}
	}
}
