// Stands in for the publisher SDK's device helpers (SolriTroUtils, also called NFreeUtils). Compiled
// into the game library (src/Game.csproj includes stubs/SDK) because it uses the game's SDK
// controller; each call goes to the native side through SolriTroUnityController.
global using NFreeUtils = SolriTroUtils; // the SDK's older name

public class SolriTroUtils
{
	public delegate void DelegatePermissionAccount(bool bGranted);

	public static void QuitApp()
	{
		SolriTroUnityController.solritro_quit_app();
	}

	public static bool IsNetworkUsable()
	{
		return SolriTroUnityController.solritro_network_usable();
	}

	public static void CopyToClipBoard(string szData, string szToastMessage)
	{
		SolriTroUnityController.solritro_copy_to_clipboard(szData, szToastMessage);
	}

	public static void ShowToastMessage(string szMessage, int nDuration)
	{
		SolriTroUnityController.solritro_show_toast_message(szMessage, nDuration);
	}

	/// Asks for the device-accounts permission; the answer comes back through the callback.
	public static void RequestPermissionGetAccount(string szErrorToastMsg, DelegatePermissionAccount callback)
	{
		SolriTroUnityController.solritro_permission_account(NFreeUIView.Register(callback), szErrorToastMsg);
	}

	public static int GetURLFileSize(string szURL)
	{
		return SolriTroUnityController.solritro_get_url_file_size(szURL);
	}

	public static string GetProvisioning()
	{
		return SolriTroUnityController.solritro_get_provisioning();
	}

	public static string GetLanguageCode()
	{
		return SolriTroUnityController.solritro_get_language_code();
	}
}
