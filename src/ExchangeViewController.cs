/*
 * Declares an exchange view controller that adds nothing to the GameViewController base.
 */
using UnityEngine;

public class ExchangeViewController : GameViewController
{
	public ExchangeViewController() {
	}
}
