/*
 * Holds UI references and a HeroStoneControlView link set in the Inspector; it has no behaviour of
 * its own.
 */
using UnityEngine;

public class HeroStone10 : MonoBehaviour
{
	public	UILabel			Label_Title		= null;
	public	UILabel			Label_HeroClass	= null;
	public	Transform		HeroPrefab_Parent = null;
	public	UISprite		Spr_HeroType	= null;

	public HeroStoneControlView _HeroStoneControlView = null;
}
