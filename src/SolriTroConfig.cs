/*
 * Passes a zone name or custom SDK URL to the native layer; reading Controller first finds or
 * creates the scene controller object.
 */
global using NFreeConfig = SolriTroConfig; // the SDK's older name
using UnityEngine;

public class SolriTroConfig
{
	public SolriTroConfig()
	{
	}

	public static void SetZone(string zone)
	{
		if (SolriTroUnity.Instance.Controller == null) return;
		SolriTroUnityController.solritro_config_set_zone(zone);
	}

	public static void SetCustomURL(string url)
	{
		if (SolriTroUnity.Instance.Controller == null) return;
		SolriTroUnityController.solritro_config_set_custom_sdk_url(url);
	}
}
