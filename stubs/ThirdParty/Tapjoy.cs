// Stands in for the Tapjoy analytics SDK: purchase and level tracking, which this build reports
// nowhere.
namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static void TrackPurchase(string productId, string currencyCode, double productPrice, string campaignId)
		{
		}

		public static void SetUserLevel(int userLevel)
		{
		}
	}
}
