using System.Linq;
using WD_ProtocolShop;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Shops (jobs 22, 23 and the crystal purchase of §4), from the start: the town's shop
    /// buttons, the list rows the views build from the shop sheets, and the stand-in servers.
    /// </summary>
    public class ShopJobTests
    {
        const string CrystalRow = "CashShopViewController/menuRootObject/MenuCashShop/Category_Zen/01/Buttons/Msg";
        const string ItemRow = "ItemShopViewController/menuRootObject/MenuWholeSaleShop(Clone)/ItemShopListGrid/200001/Buttons/MessageBtn";

        static int Cash { get { return UserDataManager.Instance.GetCash(); } }

        // The crystals come only with the server's verify reply: the store stand-in answers unpaid,
        // and when a test makes it pay, the stand-in server refuses the receipt.
        [Fact]
        public void CrystalPurchaseCreditsNothingWithoutTheServersVerifyReply()
        {
            using (TownSession s = TownSession.InTown())
            {
                int iCash = Cash;
                s.Command("Btn_Shop OnClick");
                s.Command(CrystalRow + " OnClick");
                s.Command("CashShopViewController BuyCashAccept");
                Assert.True(s.Until(() => TownSession.Received<CGS_BUY_CASHITEM_REQ>().Count == 1, 3000));
                s.Frames(60);

                Assert.Equal("crystal_100", TownSession.Received<CGS_BUY_CASHITEM_REQ>()[0].kInfo.m_szProductID);
                Assert.Empty(TownSession.Received<CGS_VERIFY_CASHITEM_REQ>());
                Assert.Equal(iCash, Cash);
                Assert.False(SolriTroIAPImplement.IsBlockBuy());

                SolriTroUnityPlayerActivity.StorePaysPurchases = true;
                try
                {
                    s.Command("CashShopViewController BuyCashAccept");
                    Assert.True(s.Until(() => TownSession.Received<CGS_VERIFY_CASHITEM_REQ>().Count == 1, 3000));
                    Assert.True(s.Until(() => !SolriTroIAPImplement.IsBlockBuy(), 3000));
                    s.Frames(60);
                }
                finally
                {
                    SolriTroUnityPlayerActivity.StorePaysPurchases = false;
                }

                // The verify request carries the transaction the server issued for this purchase.
                WD_Struct.ReqVerifyCashItemInfo kVerify = TownSession.Received<CGS_VERIFY_CASHITEM_REQ>()[0].m_kInfo;
                Assert.Equal("TID-1001", kVerify.m_szTransactionID);
                Assert.Equal("crystal_100", kVerify.m_szProductID);
                Assert.Single(TownSession.Sent<GSC_VERIFY_CASHITEM_NAK>());
                Assert.Equal(iCash, Cash);
            }
        }

        // The item shop sends the chosen row and count; the ACK's totals and the count bought land
        // in the player's gold and storehouse.
        [Fact]
        public void ItemPurchaseSendsTheRowAndCountAndTheAckFillsTheStorehouse()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_BT_WHOLESALE_SHOP OnClick");
                s.Command(ItemRow + " OnClick");
                s.Command("ItemShopViewController PlusBuyItem");
                s.Command("ItemShopViewController BuyItemAccept");
                Assert.True(s.Until(() => UserDataManager.Instance.GetItemCountByCode(200001) > 0, 3000));

                CGS_BUY_ITEM_REQ kReq = TownSession.Received<CGS_BUY_ITEM_REQ>().Single();
                Assert.Equal(1, kReq.m_nShopIndex);
                Assert.Equal(2, kReq.m_nCount);
                Assert.Equal(2, UserDataManager.Instance.GetItemCountByCode(200001));
                Assert.Equal(TownSession.Sent<GSC_BUY_ITEM_ACK>().Single().m_kUserPoint.m_nTotalGold, UserDataManager.Instance.GetGold());
            }
        }
    }
}
