// Stands in for the publisher SDK's native dialogs (SolriTroDialog, also called NFreeDialog).
// Compiled into the game library (src/Game.csproj includes stubs/SDK) because it uses the game's SDK
// controller. The native side returns a dialog id; the choice comes back later through
// SolriTroUnityController.solritro_dialog_result_callback, which calls OnDialogResult.
global using NFreeDialog = SolriTroDialog; // the SDK's older name
using System.Collections.Generic;

public class SolriTroDialog
{
	public enum SolriTroDialogResult
	{
		DECIDE = 0,
		CANCEL = 1,
		CLOSE = 2,
	}

	/// Told true when the player picked the decide button.
	public delegate void DelegateDialog(bool bDecided);

	static Dictionary<int, DelegateDialog> mCallbacks = new Dictionary<int, DelegateDialog>();

	/// Labels of the decide, cancel and close buttons of the next dialogs.
	public static void SetLabel(string szDecide, string szCancel, string szClose)
	{
		SolriTroUnityController.solritro_dialog_set_label(szDecide, szCancel, szClose);
	}

	public static void ShowProcess(bool bShow)
	{
		SolriTroUnityController.solritro_dialog_show_process(bShow);
	}

	public static int ShowSelectDialog(string szTitle, string szMessage, bool bCancelable, DelegateDialog callback)
	{
		return Wait(SolriTroUnityController.solritro_dialog_show_select_dialog_with_title(szTitle, szMessage, bCancelable), callback);
	}

	public static int ShowSubmitDialog(string szMessage, bool bCancelable, DelegateDialog callback)
	{
		return Wait(SolriTroUnityController.solritro_dialog_show_submit_dialog(szMessage, bCancelable), callback);
	}

	public static int ShowSubmitDialog(string szTitle, string szMessage, bool bCancelable, DelegateDialog callback)
	{
		return Wait(SolriTroUnityController.solritro_dialog_show_submit_dialog_with_title(szTitle, szMessage, bCancelable), callback);
	}

	static int Wait(int nDialogID, DelegateDialog callback)
	{
		if (callback != null) mCallbacks[nDialogID] = callback;
		return nDialogID;
	}

	/// The choice made in dialog nDialogID; its callback runs once.
	public static void OnDialogResult(int nDialogID, SolriTroDialogResult eResult)
	{
		DelegateDialog callback;
		if (!mCallbacks.TryGetValue(nDialogID, out callback)) return;
		mCallbacks.Remove(nDialogID);
		callback(eResult == SolriTroDialogResult.DECIDE);
	}
}
