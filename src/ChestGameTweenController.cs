/*
 * Component holding two wait durations and two private step methods.
 */
using UnityEngine;

public class ChestGameTweenController : MonoBehaviour
{
	public float WaitStep1;
	public float WaitStep2;
	private void EventStep_1()
	{
	}
	private void EventStep_2()
	{
	}
}
