// Stands in for the publisher SDK's web views (NFreeUIView, also called SolriTroUIView): notice,
// promotion, agreement, customer-support and plain web pages. Compiled into the game library
// (src/Game.csproj includes stubs/SDK) because it uses the game's SDK controller. Like the SDK's
// other wrappers it hands the request to the native side and gets the view's state back through
// SolriTroUnityController.
global using SolriTroUIView = NFreeUIView; // the SDK's newer name

public class NFreeUIView
{
	public enum NFreeUIViewState
	{
		OPENED = 0,
		DISPLAYED = 1,
		CLOSED = 2,
		FAILED = 3,
		REWARDED = 4,
		Showed = 5,
	}

	public delegate void DelegateUIView(NFreeUIViewState eViewState);

	/// Registers the callback with the SDK controller and returns its handler (0 when there is none);
	/// the coupon box and device helpers register theirs here too.
	internal static int Register(object callback)
	{
		if (callback == null) return 0;
		int nHandler = SolriTroUnityController.IncrementHandler();
		SolriTroUnityController.HANDLER_DIC.Add(nHandler, callback);
		return nHandler;
	}

	public static void ShowNoticeView(bool bIgnoreDontShowForToday, string szTitle, DelegateUIView callback)
	{
		SolriTroUnityController.solritro_show_notice(Register(callback), bIgnoreDontShowForToday, szTitle);
	}

	public static void ShowPromotionView(bool bIgnoreDontShowForToday, DelegateUIView callback)
	{
		SolriTroUnityController.solritro_show_promotion(Register(callback), bIgnoreDontShowForToday);
	}

	public static void ShowAgreementView(string szTitle, string szTermsURL, string szPrivacyURL, DelegateUIView callback)
	{
		SolriTroUnityController.solritro_show_agreement(Register(callback), szTitle, szTermsURL, szPrivacyURL);
	}

	public static void ShowCSInquiryView(string szTitle, DelegateUIView callback)
	{
		SolriTroUnityController.solritro_show_cs_inquiry(Register(callback), szTitle);
	}

	public static void ShowBaseView(string szTitle, string szURL, bool bUseSpinner, bool bUseCancelable, DelegateUIView callback)
	{
		SolriTroUnityController.solritro_show_base(Register(callback), szTitle, szURL, bUseSpinner, bUseCancelable);
	}
}
