/*
 * Covers startup: an empty store in the trial opens settings, which store sample values and return
 * to a ticking dashboard, while a saved store opens the dashboard directly.
 */
using System;
using Xunit;

namespace WindowsPhoneApplication1.Tests
{
    public class StartTests : PhoneTest
    {
        [Fact]
        public void EmptyStoreInTrialOpensSettingsWhichStoresTheSampleAndReturnsToTheDashboard()
        {
            Assert.Contains("page /Views/Settings_Portrait.xaml", Start(trial: true) + Do("show"));

            string shown = Do("wait 1.7", "show");
            Assert.Contains("message: Thank you for the download of iQuit Trial!", shown);
            Assert.Equal(22, Store["NumberOfCigarettesInAPack"]);
            Assert.Contains("page /MainPage.xaml", shown);
            Assert.Contains("tblTimeNonSmoker: 04 d 06 h 00 m 01 s", shown);
            // 16 a day (the sample value) over 4.25 days gives 68.00.
            Assert.Contains("tblCountOfNotSmokedCigarettes: 68.00", shown);
            Assert.Contains("tblMoneySaved: ¤9.74", shown);
            Assert.Contains("tblGainedLifetime: 00 d 05 h 40 m", shown);
            Assert.Contains("tblCounterBloodPressure: normal", shown);
            Assert.Contains("tblCounterImprovements: started", shown);
            Assert.Contains("tblCirculationDay: 37 day(s)", shown);
            Assert.Contains("tblCounterCirculation: 17:59:5", shown);

            // One more second advances only the seconds field.
            Assert.Contains("tblTimeNonSmoker: 04 d 06 h 00 m 02 s", Do("wait 1", "show"));
        }

        [Fact]
        public void SavedStoreOpensTheDashboardDirectly()
        {
            StoreSettings(DateTime.Now.AddMinutes(-10));
            Start(trial: true);

            string shown = Do("wait 1.1", "show");
            Assert.Contains("page /MainPage.xaml", shown);
            // The last seconds digit is left open to allow for timing drift.
            Assert.Contains("tblCounterBloodPressure: 00:09:5", shown);
            Assert.Contains("tblNicotineDay: 01 day(s)", shown);
            Assert.Contains("app bar: [settings] [statistics] [guide] [benefits]", shown);
        }
    }
}
