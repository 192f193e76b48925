/*
 * Restarts the TweenAlpha blink by deactivating and reactivating its object in the same call.
 */
using UnityEngine;

public class NPCImageController : MonoBehaviour
{
	public	TweenAlpha			_TweenAlpha			= null;

	public void EndBlink()
	{
		if ( _TweenAlpha != null )
		{
			_TweenAlpha.gameObject.SetActive( false );
			_TweenAlpha.gameObject.SetActive( true );
		}
	}
}
