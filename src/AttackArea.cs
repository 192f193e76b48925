/*
 * Shows an area marker by activating its object and tweening its scale from FirstScale to the
 * given end scale.
 */
using UnityEngine;

public class AttackArea : MonoBehaviour
{
	public TweenScale _TweenScale;
	public Vector3 FirstScale = new Vector3(0.1f, 1f, 0.1f);

	public void Show(Vector3 EndScale)
	{
		if(_TweenScale != null) {
			gameObject.SetActive(true);
			_TweenScale.from = FirstScale;
			_TweenScale.to = EndScale;
			_TweenScale.Play(true);
		}
	}
}
