/*
 * Holds the gem mix menu's reference to its board view.
 */
using UnityEngine;

public class MenuGemMix : MonoBehaviour {
	public GemMixBoardView _GemMixBoardView;
}
