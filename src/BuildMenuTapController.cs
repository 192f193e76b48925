/*
 * Holds one editable integer tab index; no behaviour is defined here.
 */
using UnityEngine;

public class BuildMenuTapController : MonoBehaviour {
	public int TapIndex;
}
