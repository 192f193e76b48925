// Stands in for the publisher SDK's coupon box (SolriTroCoupon and SolriTroCouponInfo, also called
// NFreeCoupon/NFreeCouponInfo). Compiled into the game library (src/Game.csproj includes stubs/SDK)
// because it uses the game's SDK types; the list comes back through SolriTroUnityController.
global using NFreeCoupon = SolriTroCoupon; // the SDK's older names
global using NFreeCouponInfo = SolriTroCouponInfo;
using System.Collections.Generic;

public class SolriTroCouponInfo
{
	long mKey;
	int mState;
	bool mAlreadyConsumed;
	string mName;

	public SolriTroCouponInfo(long nKey, int nState, bool bAlreadyConsumed, string szName)
	{
		mKey = nKey;
		mState = nState;
		mAlreadyConsumed = bAlreadyConsumed;
		mName = szName;
	}

	public long GetKey()
	{
		return mKey;
	}
}

public class SolriTroCoupon
{
	public delegate void DelegateCoupon(SolriTroResult result, SolriTroCouponInfo kCoupon);
	public delegate void DelegateCouponList(SolriTroResult result, List<SolriTroCouponInfo> kCouponList);

	/// Opens the coupon box; the coupons entered there come back in the list.
	public static void ShowCouponView(string szTitle, bool bWithConsume, DelegateCouponList callback)
	{
		SolriTroUnityController.solritro_show_coupon(NFreeUIView.Register(callback), szTitle, bWithConsume);
	}

	/// Coupons entered earlier whose reward has not been handed out yet.
	public static void GetRemainTransaction(bool bWithConsume, DelegateCouponList callback)
	{
		SolriTroUnityController.solritro_get_coupon_remain_transaction(NFreeUIView.Register(callback), bWithConsume);
	}
}
