/*
 * Drives the main page through PhoneTest: StoreSettings fills the settings store, Start launches
 * the app with a chosen license, and Do returns only the output printed since the last read, so
 * each assertion sees just its own commands. Several tests flip LicenseInformation.Trial after
 * start to check that a tap reads the license when it happens, not at launch.
 */
using System;
using Xunit;

namespace WindowsPhoneApplication1.Tests
{
    /// <summary>The main page's app bar, tiles, hidden areas, buy button, back key and hand start.</summary>
    public class MainPageTests : PhoneTest
    {
        [Fact]
        public void StatisticsComputesThePastInTheFullVersionAndDescribesItInTheTrial()
        {
            StoreSettings(DateTime.Now.AddDays(-3));
            Start(trial: false);
            // Whole days since the stored start date, rounded to nearest by Convert.ToInt32; with
            // 20 stored per day the expected total is days * 20.
            int days = Convert.ToInt32((DateTime.Now - new DateTime(2000, 5, 19)).TotalDays);
            string shown = Do("tap statistics");
            Assert.Contains("message: Until now you have smoked approximately " + days * 20 + " cigarettes", shown);
            // days * 20 / 20 is integer division back to packs of 20, times the stored price 5.00;
            // for example 100 days gives 500.00, formatted N2 in the invariant culture PhoneTest
            // sets.
            Assert.Contains("costs you an estimate of ¤" + (days * 20 / 20 * 5.0).ToString("N2"), shown);

            Microsoft.Phone.Marketplace.LicenseInformation.Trial = true;
            Assert.Contains("message: Here you´ll see detailed statistics", Do("tap statistics"));
        }

        [Fact]
        public void EachTileOpensItsPageInTheFullVersion()
        {
            StoreSettings(DateTime.Now.AddDays(-3));
            Start(trial: false);
            var tiles = new[,]
            {
                { "recBloodPressure", "blood pressure" }, { "recOxygen", "oxygen" }, { "recCarbon", "carbon monoxide" },
                { "recNicotine", "nicotine" }, { "recImprovements", "improvements" }, { "recCirculation", "circulation" },
                { "recBreathing", "breathing" }, { "recCDHDisease", "heart disease" }, { "recHeartAttack", "heart attack" },
                { "recLungCancer", "lung cancer" }
            };
            for (int i = 0; i < tiles.GetLength(0); i++)
            {
                // The trailing newline makes the whole title match, so a title that merely starts
                // with the expected text fails.
                Assert.Contains("PageTitle: " + tiles[i, 1] + "\n", Do("tap " + tiles[i, 0], "show"));
                // Going back first means every tile is tapped from the main page.
                Assert.Contains("page /MainPage.xaml", Do("back", "show"));
            }
        }

        [Fact]
        public void TileInTheTrialShowsThePurchaseMessage()
        {
            StoreSettings(DateTime.Now.AddDays(-3));
            Start(trial: true);
            string shown = Do("tap recLungCancer", "show");
            Assert.Contains("message: If you purchase this app", shown);
            Assert.Contains("page /MainPage.xaml", shown);
        }

        [Fact]
        public void GuideAndBenefitsOpenInTheFullVersionAndAreDescribedInTheTrial()
        {
            StoreSettings(DateTime.Now.AddDays(-3));
            Start(trial: false);
            Assert.Contains("PageTitle: guide", Do("tap guide", "show"));
            Assert.Contains("PageTitle: benefits", Do("back", "tap benefits", "show"));

            Microsoft.Phone.Marketplace.LicenseInformation.Trial = true;
            Assert.Contains("message: In the full version here you´ll find a report", Do("back", "tap guide"));
            Assert.Contains("message: You are not sure why to quit smoking?", Do("tap benefits"));
        }

        [Fact]
        public void SettingsButtonAndHiddenAreasOpenSettingsWhichInTheTrialRefillsTheSample()
        {
            StoreSettings(DateTime.Now.AddDays(-3));
            Start(trial: true);
            foreach (string opener in new[] { "settings", "Hide4", "Hide6" })
            {
                // Reset to the stored text each round so that the 16 checked below proves a fresh
                // refill by this opener; the refill stores an int, not a string.
                Store["NumberOf"] = "20";
                Assert.Contains("page /Views/Settings_Portrait.xaml", Do("tap " + opener, "show"));
                string shown = Do("wait 0.6", "show");
                Assert.Contains("message: Thank you for the download of iQuit Trial!", shown);
                Assert.Equal(16, Store["NumberOf"]);
                Assert.Contains("page /MainPage.xaml", shown);
            }
        }

        [Fact]
        public void BuyShowsOnlyInTheTrialAndOpensTheStorePage()
        {
            StoreSettings(DateTime.Now.AddDays(-3));
            Start(trial: true);
            Assert.Contains("[btnBuyNow: Buy full version]", Do("show"));
            Assert.Contains("store: the store's page of this app cannot be reached here", Do("tap btnBuyNow"));

            Start(trial: false);
            Assert.DoesNotContain("btnBuyNow", Do("show"));
        }

        [Fact]
        public void BackOnTheMainPageQuitsAndTheStartButtonRestartsTheTicks()
        {
            StoreSettings(DateTime.Now.AddDays(-3), withPackSize: false);
            Start(trial: true);
            // Without the pack size a tick fails on the settings lookup and the exception text is
            // shown.
            Assert.Contains("message: The given key 'NumberOfCigarettesInAPack'", Do("wait 1.1"));
            // The next wait prints nothing, because ticking stopped after the failure.
            Assert.Equal("", Do("wait 1.1"));

            Store["NumberOfCigarettesInAPack"] = "20";
            // Three days at 20 a day is 60 cigarettes, three packs of 20 at 5.00, hence 15.00.
            Assert.Contains("tblMoneySaved: ¤15.00", Do("tap ClickMeButton", "wait 1.1", "show"));

            // Execute reports false for back on the main page, which the test takes as the app
            // quitting.
            Assert.False(Phone.Execute("back"));
        }
    }
}
