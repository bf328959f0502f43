/*
 * Exercises the settings page in the full version. One test sets every control and saves, then
 * checks what the store holds and that the dashboard returns. Another test shows how stored values
 * refill the controls. A third test uses Check to break one field at a time and restore it, so
 * that exactly one validation rule fails on each save.
 */
using System;
using Xunit;

namespace WindowsPhoneApplication1.Tests
{
    /// <summary>The settings page in the full version.</summary>
    public class SettingsTests : PhoneTest
    {
        [Fact]
        public void SaveStoresTheEntriesAndReturnsToTheDashboard()
        {
            Start(trial: false);
            DateTime stopped = DateTime.Today.AddDays(-3);
            // With an empty store the app opens on the settings page, which these set commands
            // rely on; the slider value 19.6 shows as 20, and 5.126 shows with two decimals as
            // 5.13.
            string shown = Do("wait 0.6", "set slNumberOfCigarettes 19.6", "set slPricePerPack 5.126", "set slAmountOfCigarettes 20",
                "set dpBirthdate 1984-03-08", "set dpStartedSmoking 2000-05-19", "set dpStopped " + stopped.ToString("yyyy-MM-dd"),
                "set timePicker1 08:13", "show");
            Assert.Contains("tbloNumberOfCigarettes: 20", shown);
            Assert.Contains("tblPricePerPackValue: 5.13", shown);

            shown = Do("tap button1", "wait 1.1", "show");
            // The stop day from the date picker is combined with the 08:13 from the time picker.
            Assert.Equal(stopped.AddHours(8).AddMinutes(13), Store["DateStopped"]);
            // The counts and the price are stored as the displayed slider texts, not as numbers.
            Assert.Equal("20", Store["NumberOf"]);
            Assert.Equal("5.13", Store["Price"]);
            Assert.Equal("20", Store["NumberOfCigarettesInAPack"]);
            Assert.Contains("page /MainPage.xaml", shown);
            // Whole elapsed days, two digits: if it is now 10:00, three days after the 08:13 stop
            // is 03; at 07:00 it is still 02.
            Assert.Contains("tblTimeNonSmoker: " + (DateTime.Now - stopped.AddHours(8).AddMinutes(13)).Days.ToString("00") + " d", shown);
        }

        [Fact]
        public void ReloadFillsTheControlsAndAsksForAMissingPackSize()
        {
            StoreSettings(new DateTime(2011, 10, 13, 8, 13, 0), withPackSize: false);
            Start(trial: false);

            string shown = Do("tap settings", "wait 0.6", "show");
            Assert.Contains("message: Please enter the number of Cigarettes in a pack", shown);
            Assert.Contains("page /Views/Settings_Portrait.xaml", shown);
            Assert.Contains("dpStopped: 2011-10-13", shown);
            Assert.Contains("timePicker1: 08:13", shown);
            Assert.Contains("dpBirthdate: 1984-03-08", shown);
            Assert.Contains("slNumberOfCigarettes: 20", shown);
            Assert.Contains("tblPricePerPackValue: 5.00", shown);
            // With no stored pack size, that slider stays at 0.
            Assert.Contains("slAmountOfCigarettes: 0", shown);
        }

        [Fact]
        public void SaveShowsTheFirstFailingCheckAndStays()
        {
            StoreSettings(DateTime.Today.AddDays(-3));
            Start(trial: false);
            Do("tap settings", "wait 0.6");
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            string stopped = DateTime.Today.AddDays(-3).ToString("yyyy-MM-dd");

            // Each call breaks one field and then restores it, so later calls start from valid
            // entries.
            Check("set slNumberOfCigarettes 0", "set slNumberOfCigarettes 20", "cigarettes you smoked per day");
            Check("set slAmountOfCigarettes 0", "set slAmountOfCigarettes 20", "cigarettes are in a pack");
            Check("set dpStopped " + DateTime.Today.AddYears(-17).ToString("yyyy-MM-dd"), "set dpStopped " + stopped, "regenerated completely");
            Check("set slPricePerPack 0", "set slPricePerPack 5", "price of a pack");
            Check("set dpBirthdate 1900-01-01", "set dpBirthdate 1984-03-08", "correct birthdate");
            Check("set dpStopped " + DateTime.Today.AddDays(2).ToString("yyyy-MM-dd"), "set dpStopped " + stopped, "correct entered dates");
            // A start year before the birthdate and a start day after the stop date both count as
            // wrong dates.
            Check("set dpStartedSmoking 1980-01-01", "set dpStartedSmoking 2000-05-19", "correct entered dates");
            Check("set dpStartedSmoking " + today, "set dpStartedSmoking 2000-05-19", "correct entered dates");
        }

        private void Check(string mistake, string mend, string message)
        {
            // The mend comes after show, so the page is captured while the mistake is still in
            // place.
            string shown = Do(mistake, "tap button1", "show", mend);
            Assert.Contains(message, shown);
            // Splitting into two parts means exactly one message was printed.
            Assert.Equal(2, shown.Split("message:").Length);
            Assert.Contains("page /Views/Settings_Portrait.xaml", shown);
            // The unchanged stop date shows that the failed save stored nothing.
            Assert.Equal(DateTime.Today.AddDays(-3), Store["DateStopped"]);
        }
    }
}
