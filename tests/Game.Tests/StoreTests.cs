/*
 * Tests the coin store two ways. Tapping its buttons must call billing and show the failure text
 * when nothing is paid. Raising purchase-succeeded events directly must credit coins once, and
 * only for the product being bought. Each test then starts a new game to see what a purchase
 * carries over.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StoreTests : Play
    {
        const string failed = "購買失敗，請確認您的網路連線正常，稍候再試。";

        [Fact]
        public void StoreAsksBillingWhichAnswersUnpaid()
        {
            var s = Run();
            s.Command("tap " + Control(s, "buyMenuOnBtn"));
            Assert.True(Globals.showBuy);
            s.Command("tap " + Control(s, "buyIAP1Btn"));
            Assert.Contains("[billing] purchase 50000coins", s.log);
            Assert.True(Shows(s, failed));
            s.Command("wait 2");
            s.Command("tap " + Control(s, "buyIAP2Btn"));
            Assert.Contains("[billing] purchase 100000coins", s.log);
            Assert.True(Shows(s, failed));
            s.Command("wait 2");
            s.Command("tap " + Control(s, "buyTapjoyBtn"));
            Assert.Contains("[ad] type 2", s.log);
            Assert.Equal(0, Globals.iap1 + Globals.iap2);
            Assert.False(PlayerPrefs.HasKey("iap1") || PlayerPrefs.HasKey("iap2") || PlayerPrefs.HasKey("tapMoney"));
            // The exit button has no background image to find it by name, so it is taken as the
            // last plain button drawn.
            GUI.Control exit = s.Gui.Last(c => c.kind == "button" && c.background == null);
            s.Command("tap " + exit.index);
            Assert.False(Globals.showBuy);
            Assert.Equal(0, Globals.adType);
            // n marks the log length, so only entries after the new game are searched for the ad.
            int n = s.log.Count;
            s.Command("tap " + Control(s, "newgameMenuBtn"));
            Assert.Equal(Globals.initMoney, Globals.money);
            s.Command("wait 1");
            Assert.Contains("[ad] show", s.log.Skip(n));
            NoErrors(s);
        }

        [Fact]
        public void ARaisedSuccessCreditsTheProductBeingBoughtOnceAndEndsTheBanner()
        {
            var s = Run();
            int money = Globals.money;
            // Only the product whose buying flag is set is credited: with buyingIAP2Btn set, a
            // 50000coins success changes nothing.
            Globals.buyingIAP2Btn = true;
            IABAndroidManager.RaisePurchaseSucceeded("50000coins", "");
            Assert.Equal(money, Globals.money);
            Globals.buyingIAP1Btn = true;
            IABAndroidManager.RaisePurchaseSucceeded("50000coins", "");
            // The second raise is a duplicate and must not credit again, so iap1 stays at 1.
            IABAndroidManager.RaisePurchaseSucceeded("50000coins", "");
            Assert.Equal(money + 50000, Globals.money);
            Assert.Equal(1, PlayerPrefs.GetInt("iap1"));
            Assert.True(Globals.transactionCompleted);
            s.Command("frames 1");
            Assert.True(Shows(s, "感謝您的購買。"));
            s.Command("tap " + Control(s, "newgameMenuBtn"));
            // The purchase survives a new game on top of initMoney, and no ad follows it.
            Assert.Equal(50000 + Globals.initMoney, Globals.money);
            s.Command("wait 1");
            Assert.DoesNotContain("[ad] show", s.log);
        }
    }
}
