/*
 * Holds four string fields, each starting as an empty string rather than null.
 */
using UnityEngine;

public class BotBaseData
{
	public string BotLV = string.Empty;
	public string HaveGold =string.Empty;
	public string HaveMana =string.Empty;
	public string HaveSoul = string.Empty;
}
