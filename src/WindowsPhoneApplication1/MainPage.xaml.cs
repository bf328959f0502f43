/*
 * Shows how long the user has gone without smoking, with values derived from that span and
 * countdowns to ten health milestones. A Storyboard with no animations serves as a one-second
 * timer: its Completed handler recomputes every label and restarts it, so the refresh loops while
 * the page keeps it running. On load, an empty settings store sends the user to the settings page
 * once. Otherwise the page shows the app bar and starts the loop. A trial licence, checked on each
 * tap, swaps the detail pages, guide, benefits and statistics for explanatory messages. Values
 * come from IOHelper's appSettings under the keys NumberOf, Price and DateStarted.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Device.Location;
using WindowsPhoneApplication1.ViewModel;
using System.IO.IsolatedStorage;
using System.Globalization;
using Microsoft.Phone.Net.NetworkInformation;
using System.ComponentModel;
using Microsoft.Phone.Tasks;
using Microsoft.Phone.Marketplace;

namespace WindowsPhoneApplication1
{
    public partial class MainPage : PhoneApplicationPage
    {

        /// <summary>
        /// Holds no animations and serves only as a clock: each run lasts its Duration and then
        /// raises Completed, which is where the refresh loop lives.
        /// </summary>
        private Storyboard _timer = new Storyboard();
        IsolatedStorageSettings appSettings;
        /// <summary>
        /// Starts true so that an empty store redirects to settings only on the first Loaded;
        /// Loaded fires again when the user navigates back to this page.
        /// </summary>
        bool initialize = true;

        // Constructor
        public MainPage()
        {
            // Any failure during setup is shown in a message box rather than ending the app.
            try
            {
                InitializeComponent();

                // One-second runs give the countdown labels a per-second refresh.
                _timer.Duration = TimeSpan.FromMilliseconds(1000);

                // Completed re-arms the storyboard, so subscribing here is what turns a single run
                // into a repeating tick.
                _timer.Completed += _timer_Completed;
                this.Loaded += new RoutedEventHandler(MainPage_Loaded);

                // The purchase button is made visible only for a trial licence; nothing in this
                // class hides it again.
                if (isTrial())
                {
                    btnBuyNow.Visibility = System.Windows.Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Builds a new LicenseInformation on each call instead of caching the result, so every
        /// gated action asks the platform for the licence state at that moment.
        /// </summary>
        private bool isTrial()
        {
            var licenseInfo = new Microsoft.Phone.Marketplace.LicenseInformation();
            return licenseInfo.IsTrial();
        }

        /// <summary>
        /// A tick first refreshes every label and then calls Begin again to schedule the next tick
        /// one second later. If the refresh throws, Begin is skipped, so the loop stays stopped
        /// after the message until something else calls Begin.
        /// </summary>
        private void _timer_Completed(object sender, EventArgs e)
        {
            try
            {
                doCalcAndVisualize();
                _timer.Begin();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Recomputes every displayed figure from the span since the last cigarette, which
        /// Calculation supplies. Each milestone then gets either its remaining time or a status
        /// word once that time has passed.
        /// </summary>
        private void doCalcAndVisualize()
        {
            var calc = new WindowsPhoneApplication1.ViewModel.Calculation();
            var stor = new WindowsPhoneApplication1.ViewModel.IOHelper();

            // Milestone thresholds as TimeSpan(days, hours, minutes, seconds): 20 minutes, 8
            // hours, then 1, 2, 3, 42, 180, 730, 3650 and 5475 days.
            var bloodpress = new TimeSpan(0, 0, 20, 0);
            var oxygen = new TimeSpan(0, 8, 0, 0);
            var carbon = new TimeSpan(1, 0, 0, 0);
            var nicotine = new TimeSpan(2, 0, 0, 0);
            var improvements = new TimeSpan(3, 0, 0, 0);
            var circulation = new TimeSpan(42, 0, 0, 0);
            var breathing = new TimeSpan(180, 0, 0, 0);
            var coronaryHeartDisease = new TimeSpan(730, 0, 0, 0);
            var heartAttack = new TimeSpan(3650, 0, 0, 0);
            var lungCancer = new TimeSpan(5475, 0, 0, 0);

            // NumberOf is the daily cigarette count, so dividing by 24 gives an hourly rate; for
            // example, 20 per day is about 0.8333 per hour, and after 30 hours that makes 25
            // cigarettes not smoked.
            var numberOf = Convert.ToDouble(stor.appSettings["NumberOf"]);
            var cigarettesPerHour = numberOf / 24;

            //the time since last cigarette
            var timePassed = calc.GetTimeSpanSinceLastCigarette();

            //Get the count of total not smoked cigarettes since last time smoked cigarette
            double cigarCountNotSmoked = cigarettesPerHour * timePassed.TotalHours;
            // The count is rounded to four decimals here and parsed back in the lines below, so
            // every derived figure uses the rounded value. Formatting and parsing both use the
            // current culture.
            string cigarCountNotSmokedString = cigarCountNotSmoked.ToString("N4");

            //every cigarette costs about 0.008 gramms nicotine.
            var nicotineGrammAsDouble = Convert.ToDouble(cigarCountNotSmokedString) * 0.008;
            var nicotineGrammAsString = nicotineGrammAsDouble.ToString("N5") + " g";

            // Lifetime gained counts 5 minutes per cigarette not smoked; 25 cigarettes give 125
            // minutes.
            var lifetimeGainedAsDouble = Convert.ToDouble(cigarCountNotSmokedString) * 5;

            // Time saved counts 8 minutes per cigarette; 25 cigarettes give 200 minutes, which
            // displays as "00 d 03 h 20 m".
            var gainedTimeAsDouble = Convert.ToDouble(cigarCountNotSmokedString) * 8;
            // Convert.ToInt32 rounds the minutes to the nearest whole number, and TimeSpan carries
            // minutes above 59 into hours and days.
            var gainedTimeAsTimeSpan = new TimeSpan(0, 0, Convert.ToInt32(gainedTimeAsDouble), 0);
            tblSavedTimeWhileNotSmoked.Text = gainedTimeAsTimeSpan.Days.ToString().PadLeft(2, '0') + " d "
                + gainedTimeAsTimeSpan.Hours.ToString().PadLeft(2, '0') + " h "
                + gainedTimeAsTimeSpan.Minutes.ToString().PadLeft(2, '0') + " m ";
            // The unit suffix is added only after the last numeric parse of this string, because
            // the parses above would fail on it.
            cigarCountNotSmokedString += " cigarettes";

            var lifetimeGainedAsTimeSpan = new TimeSpan(0, 0, Convert.ToInt32(lifetimeGainedAsDouble), 0);
            // Each part is padded to at least two digits; day counts above 99 simply show more
            // digits.
            tblTimeNonSmoker.Text = calc.GetTimeSpanSinceLastCigarette().Days.ToString().PadLeft(2, '0') + " d "
                + calc.GetTimeSpanSinceLastCigarette().Hours.ToString().PadLeft(2, '0') + " h "
                + calc.GetTimeSpanSinceLastCigarette().Minutes.ToString().PadLeft(2, '0') + " m "
                + calc.GetTimeSpanSinceLastCigarette().Seconds.ToString().PadLeft(2, '0') + " s";

            // Formatted as currency in the phone's UI culture, so the symbol and separators follow
            // the device settings.
            tblMoneySaved.Text = string.Format(CultureInfo.CurrentUICulture, "{0:C}", calc.GetSavedMoney());

            //Record numbers
            tblCountOfNotSmokedCigarettes.Text = cigarCountNotSmokedString;
            tblGainedLifetime.Text = lifetimeGainedAsTimeSpan.Days.ToString().PadLeft(2, '0') + " d "
                + lifetimeGainedAsTimeSpan.Hours.ToString().PadLeft(2, '0') + " h "
                + lifetimeGainedAsTimeSpan.Minutes.ToString().PadLeft(2, '0') + " m ";

            //visualize improvements

            if (bloodpress.Subtract(calc.GetTimeSpanSinceLastCigarette()).TotalMinutes > 0)
            {
                // Remaining time is under 20 minutes in this branch, so the hour field is written
                // as a fixed "00". For example, 5 m 30 s since the last cigarette leaves
                // "00:14:30". Because the test requires more than zero minutes remaining, reaching
                // exactly 20 minutes already shows "normal".
                tblCounterBloodPressure.Text = "00:" + bloodpress.Subtract(calc.GetTimeSpanSinceLastCigarette()).Minutes.ToString().PadLeft(2, '0') + ":" +
                            bloodpress.Subtract(calc.GetTimeSpanSinceLastCigarette()).Seconds.ToString().PadLeft(2, '0');
            }
            else
            {
                tblCounterBloodPressure.Text = "normal";
            }

            // Remaining time here is below 8 hours, so hours, minutes and seconds cover all of it.
            if (oxygen.Subtract(calc.GetTimeSpanSinceLastCigarette()).TotalMinutes > 0)
            {
                tblCounterOxygen.Text = oxygen.Subtract(calc.GetTimeSpanSinceLastCigarette()).Hours.ToString().PadLeft(2, '0') + ":" +
                        oxygen.Subtract(calc.GetTimeSpanSinceLastCigarette()).Minutes.ToString().PadLeft(2, '0') + ":" +
                        oxygen.Subtract(calc.GetTimeSpanSinceLastCigarette()).Seconds.ToString().PadLeft(2, '0');
            }
            else
            {
                tblCounterOxygen.Text = "normal";
            }

            // At most 24 hours remain while this branch runs, so the Days part is zero apart from
            // the moment the last cigarette is exactly now.
            if (carbon.Subtract(calc.GetTimeSpanSinceLastCigarette()).TotalMinutes > 0)
            {
                tblCounterCarbonMonoxide.Text = carbon.Subtract(calc.GetTimeSpanSinceLastCigarette()).Hours.ToString().PadLeft(2, '0') + ":" +
                        carbon.Subtract(calc.GetTimeSpanSinceLastCigarette()).Minutes.ToString().PadLeft(2, '0') + ":" +
                        carbon.Subtract(calc.GetTimeSpanSinceLastCigarette()).Seconds.ToString().PadLeft(2, '0');
            }
            else
            {
                tblCounterCarbonMonoxide.Text = "normal";
            }

            if (nicotine.Subtract(calc.GetTimeSpanSinceLastCigarette()).TotalMinutes > 0)
            {
                // From here on, thresholds reach a day or more, so whole days go to a separate
                // label and the counter shows the rest. For example, after 10 hours the nicotine
                // milestone has 1 day 14 hours left, which shows "01 day(s)" and "14:00:00".
                tblNicotineDay.Text = nicotine.Subtract(calc.GetTimeSpanSinceLastCigarette()).Days.ToString().PadLeft(2, '0') + " day(s)";
                tblCounterNicotine.Text = nicotine.Subtract(calc.GetTimeSpanSinceLastCigarette()).Hours.ToString().PadLeft(2, '0') + ":" +
                        nicotine.Subtract(calc.GetTimeSpanSinceLastCigarette()).Minutes.ToString().PadLeft(2, '0') + ":" +
                        nicotine.Subtract(calc.GetTimeSpanSinceLastCigarette()).Seconds.ToString().PadLeft(2, '0');
            }
            else
            {
                // The day label is cleared so that no stale count remains beside the status word.
                tblNicotineDay.Text = "";
                tblCounterNicotine.Text = "normal";
            }

            if (improvements.Subtract(calc.GetTimeSpanSinceLastCigarette()).TotalMinutes > 0)
            {
                tblImprovementsDay.Text = improvements.Subtract(calc.GetTimeSpanSinceLastCigarette()).Days.ToString().PadLeft(2, '0') + " day(s)";
                tblCounterImprovements.Text = improvements.Subtract(calc.GetTimeSpanSinceLastCigarette()).Hours.ToString().PadLeft(2, '0') + ":" +
                        improvements.Subtract(calc.GetTimeSpanSinceLastCigarette()).Minutes.ToString().PadLeft(2, '0') + ":" +
                        improvements.Subtract(calc.GetTimeSpanSinceLastCigarette()).Seconds.ToString().PadLeft(2, '0');
            }
            else
            {
                tblImprovementsDay.Text = "";
                // This milestone marks the start of a process rather than a return to normal,
                // hence the different status word.
                tblCounterImprovements.Text = "started";
            }

            if (circulation.Subtract(calc.GetTimeSpanSinceLastCigarette()).TotalMinutes > 0)
            {
                tblCirculationDay.Text = circulation.Subtract(calc.GetTimeSpanSinceLastCigarette()).Days.ToString().PadLeft(2, '0') + " day(s)";
                tblCounterCirculation.Text = circulation.Subtract(calc.GetTimeSpanSinceLastCigarette()).Hours.ToString().PadLeft(2, '0') + ":" +
                        circulation.Subtract(calc.GetTimeSpanSinceLastCigarette()).Minutes.ToString().PadLeft(2, '0') + ":" +
                        circulation.Subtract(calc.GetTimeSpanSinceLastCigarette()).Seconds.ToString().PadLeft(2, '0');
            }
            else
            {
                tblCirculationDay.Text = "";
                tblCounterCirculation.Text = "normal";
            }

            if (breathing.Subtract(calc.GetTimeSpanSinceLastCigarette()).TotalMinutes > 0)
            {
                tblBreathingDay.Text = breathing.Subtract(calc.GetTimeSpanSinceLastCigarette()).Days.ToString().PadLeft(2, '0') + " day(s)";
                tblCounterBreathing.Text = breathing.Subtract(calc.GetTimeSpanSinceLastCigarette()).Hours.ToString().PadLeft(2, '0') + ":" +
                        breathing.Subtract(calc.GetTimeSpanSinceLastCigarette()).Minutes.ToString().PadLeft(2, '0') + ":" +
                        breathing.Subtract(calc.GetTimeSpanSinceLastCigarette()).Seconds.ToString().PadLeft(2, '0');
            }
            else
            {
                tblBreathingDay.Text = "";
                tblCounterBreathing.Text = "normal";
            }

            if (coronaryHeartDisease.Subtract(calc.GetTimeSpanSinceLastCigarette()).TotalMinutes > 0)
            {
                tblCoronaryHeartDiseaseDay.Text = coronaryHeartDisease.Subtract(calc.GetTimeSpanSinceLastCigarette()).Days.ToString().PadLeft(2, '0') + " day(s)";
                tblCounterCoronaryHeartDisease.Text = coronaryHeartDisease.Subtract(calc.GetTimeSpanSinceLastCigarette()).Hours.ToString().PadLeft(2, '0') + ":" +
                        coronaryHeartDisease.Subtract(calc.GetTimeSpanSinceLastCigarette()).Minutes.ToString().PadLeft(2, '0') + ":" +
                        coronaryHeartDisease.Subtract(calc.GetTimeSpanSinceLastCigarette()).Seconds.ToString().PadLeft(2, '0');
            }
            else
            {
                tblCoronaryHeartDiseaseDay.Text = "";
                tblCounterCoronaryHeartDisease.Text = "normal";
            }

            if (heartAttack.Subtract(calc.GetTimeSpanSinceLastCigarette()).TotalMinutes > 0)
            {
                tblHeartAttackDay.Text = heartAttack.Subtract(calc.GetTimeSpanSinceLastCigarette()).Days.ToString().PadLeft(2, '0') + " day(s)";
                tblCounterHeartAttack.Text = heartAttack.Subtract(calc.GetTimeSpanSinceLastCigarette()).Hours.ToString().PadLeft(2, '0') + ":" +
                        heartAttack.Subtract(calc.GetTimeSpanSinceLastCigarette()).Minutes.ToString().PadLeft(2, '0') + ":" +
                        heartAttack.Subtract(calc.GetTimeSpanSinceLastCigarette()).Seconds.ToString().PadLeft(2, '0');
            }
            else
            {
                tblHeartAttackDay.Text = "";
                tblCounterHeartAttack.Text = "normal";
            }

            if (lungCancer.Subtract(calc.GetTimeSpanSinceLastCigarette()).TotalMinutes > 0)
            {
                // With 5475 days as the threshold, the day count can reach four digits; PadLeft
                // only adds zeros and never truncates.
                tblLungCancerDay.Text = lungCancer.Subtract(calc.GetTimeSpanSinceLastCigarette()).Days.ToString().PadLeft(2, '0') + " day(s)";
                tblCounterLungCancer.Text = lungCancer.Subtract(calc.GetTimeSpanSinceLastCigarette()).Hours.ToString().PadLeft(2, '0') + ":" +
                        lungCancer.Subtract(calc.GetTimeSpanSinceLastCigarette()).Minutes.ToString().PadLeft(2, '0') + ":" +
                        lungCancer.Subtract(calc.GetTimeSpanSinceLastCigarette()).Seconds.ToString().PadLeft(2, '0');
            }
            else
            {
                tblLungCancerDay.Text = "";
                tblCounterLungCancer.Text = "normal";
            }
        }

        /// <summary>
        /// Starts the refresh loop by hand, for example when it has stopped after an error.
        /// </summary>
        private void ClickMeButton_Click(object sender, RoutedEventArgs e)
        {
            _timer.Begin();
        }

        /// <summary>
        /// Settings are read afresh on every Loaded, so returning from the settings page picks up
        /// newly saved values.
        /// </summary>
        void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                var stor = new WindowsPhoneApplication1.ViewModel.IOHelper();
                // The app bar stays hidden until settings exist, which keeps its buttons from
                // reading keys that are not there yet.
                ApplicationBar.IsVisible = false;

                // An empty settings store means setup has not been done, so there is nothing to
                // compute yet.
                if (stor.appSettings.Count <= 0)
                {
                    // Navigates only once. If the user returns with settings still empty, the page
                    // stays without the app bar and without the timer.
                    if (this.initialize)
                    { NavigationService.Navigate(new Uri("/Views/Settings_Portrait.xaml", UriKind.Relative)); }

                    initialize = false;
                }
                else
                {
                    ApplicationBar.IsVisible = true;
                    RunStartupAnimations();

                    // Loaded can fire each time the page is shown, and each time this restarts the
                    // one-second loop.
                    _timer.Begin();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void RunStartupAnimations()
        {
        }

        /// <summary>
        /// Opens the settings page so the user can change the figures used by the calculations.
        /// </summary>
        private void ApplicationBarIconButton_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/Views/Settings_Portrait.xaml", UriKind.Relative));
        }

        /// <summary>
        /// In the full version, estimates lifetime smoking from the start date, daily count and
        /// price. A trial only describes the feature. A missing or wrongly typed setting throws and
        /// is reported by the catch below.
        /// </summary>
        private void ApplicationBarIconButton_Click_2(object sender, EventArgs e)
        {
            try
            {
                if (isTrial() == false)
                {
                    var stor = new WindowsPhoneApplication1.ViewModel.IOHelper();

                    // The cast requires DateStarted to be stored as a DateTime.
                    TimeSpan t = DateTime.Now.Subtract((DateTime)stor.appSettings["DateStarted"]);
                    double actualDays = t.TotalDays;

                    // Days are rounded to a whole number before multiplying; for example, 3650.4
                    // days at 20 a day gives 3650 × 20 = 73000 cigarettes.
                    int cigarettesCount = Convert.ToInt32(actualDays) * Convert.ToInt16(stor.appSettings["NumberOf"].ToString());
                    // Integer division counts only full packs of 20 and drops the remainder: 73000
                    // / 20 = 3650 packs, and at a Price of 6 that is 21900. Fewer than 20
                    // cigarettes cost nothing here.
                    double moneySpend = (cigarettesCount / 20) * Convert.ToDouble(stor.appSettings["Price"].ToString());
                    // Uses the same 5 minutes per cigarette as the lifetime figure on the main
                    // page: 73000 cigarettes make 365000 minutes.
                    double lifeTime = cigarettesCount * 5;

                    // Minutes are turned into 30-day months: 365000 / 60 / 24 / 30 ≈ 8.45.
                    double lifetime_Months = lifeTime / 60 / 24 / 30;

                    string infoAboutYourSmokingBehaviour = "Until now you have smoked approximately " + cigarettesCount + " cigarettes in your past life. " +
                                                           "These amount have costs you an estimate of " + string.Format(CultureInfo.CurrentUICulture, "{0:C}", moneySpend) +
                                                           " By an estimation of 5 minutes of lifetime you lose per cigarette you live " + lifetime_Months.ToString("N2") + " months less than if you did not have started smoking.";
                    MessageBox.Show(infoAboutYourSmokingBehaviour);
                }
                else
                {
                    MessageBox.Show("Here you´ll see detailed statistics about your smoking behavior like how many cigarettes you´ve smoked in your past life and how much money you´ve spent for smoking. And more!");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Opens the guide page only with a full licence; a trial only gets a description.
        /// </summary>
        private void ApplicationBarIconButton_Click_3(object sender, EventArgs e)
        {
            if (isTrial() == false)
            {
                NavigationService.Navigate(new Uri("/Views/Guide_Portrait.xaml", UriKind.Relative));
            }
            else
            {
                MessageBox.Show("In the full version here you´ll find a report about what has helped me quit smoking. I´m a nonsmoker for more than 262 days now!");
            }
        }

        /// <summary>
        /// Opens the benefits page with a full licence; otherwise it shows a teaser message.
        /// </summary>
        private void ApplicationBarIconButton_Click_4(object sender, EventArgs e)
        {
            if (isTrial() == false)
            {
                NavigationService.Navigate(new Uri("/Views/Benefits_Portrait.xaml", UriKind.Relative));
            }
            else
            {
                MessageBox.Show("You are not sure why to quit smoking? Here are some tipps to what improves also if you quit!");
            }
        }

        /// <summary>
        /// Each milestone tile follows this pattern: with a full licence the tap opens the matching
        /// detail page, and with a trial it shows the shared purchase message.
        /// </summary>
        private void recBloodPressure_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isTrial() == false)
            {
                NavigationService.Navigate(new Uri("/Views/BloodPressure_Portrait.xaml", UriKind.Relative));
            }
            else
            {
                showTrialMessage();
            }

        }

        private void recOxygen_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isTrial() == false)
            {
                NavigationService.Navigate(new Uri("/Views/BloodOxygen_Portrait.xaml", UriKind.Relative));
            }
            else
            {
                showTrialMessage();
            }
        }

        private void recCarbon_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isTrial() == false)
            {
                NavigationService.Navigate(new Uri("/Views/CarbonMonoxide_Portrait.xaml", UriKind.Relative));
            }
            else
            {
                showTrialMessage();
            }
        }

        private void recNicotine_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isTrial() == false)
            {
                NavigationService.Navigate(new Uri("/Views/Nicotine_Portrait.xaml", UriKind.Relative));
            }
            else
            {
                showTrialMessage();
            }
        }

        private void recImprovements_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isTrial() == false)
            {
                NavigationService.Navigate(new Uri("/Views/Improvements_Portrait.xaml", UriKind.Relative));
            }
            else
            {
                showTrialMessage();
            }
        }

        private void recCirculation_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isTrial() == false)
            {
                NavigationService.Navigate(new Uri("/Views/Circulation_Portrait.xaml", UriKind.Relative));
            }
            else
            {
                showTrialMessage();
            }
        }

        private void recBreathing_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isTrial() == false)
            {
                NavigationService.Navigate(new Uri("/Views/Breathing_Portrait.xaml", UriKind.Relative));
            }
            else
            {
                showTrialMessage();
            }
        }

        private void recCDHDisease_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isTrial() == false)
            {
                NavigationService.Navigate(new Uri("/Views/CoronaryHeartDisease_Portrait.xaml", UriKind.Relative));
            }
            else
            {
                showTrialMessage();
            }
        }

        private void recHeartAttack_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isTrial() == false)
            {
                NavigationService.Navigate(new Uri("/Views/HeartAttack_Portrait.xaml", UriKind.Relative));
            }
            else
            {
                showTrialMessage();
            }
        }

        private void recLungCancer_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isTrial() == false)
            {
                NavigationService.Navigate(new Uri("/Views/LungCancer_Portrait.xaml", UriKind.Relative));
            }
            else
            {
                showTrialMessage();
            }
        }

        /// <summary>
        /// Shared trial text for every milestone tile, pointing the user to the purchase button
        /// that the constructor reveals.
        /// </summary>
        private void showTrialMessage()
        {
            MessageBox.Show("If you purchase this app then you´ll find useful information behind every tile that can and will help you quit smoking. " +
                "You can buy this app buy clicking the button at the top of the main screen wich says 'Buy full version'.");
        }

        /// <summary>
        /// Both this element and the next open the settings page.
        /// </summary>
        private void Hide6_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            NavigationService.Navigate(new Uri("/Views/Settings_Portrait.xaml", UriKind.Relative));
        }

        private void Hide4_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            NavigationService.Navigate(new Uri("/Views/Settings_Portrait.xaml", UriKind.Relative));
        }

        /// <summary>
        /// When the page has back history, it goes back explicitly and cancels the default handling
        /// so the back press is not handled twice. With no history, the default behaviour applies
        /// unchanged.
        /// </summary>
        private void PhoneApplicationPage_BackKeyPress_1(object sender, CancelEventArgs e)
        {
            if (NavigationService.CanGoBack)
            {
                NavigationService.GoBack();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// With no content identifier set, the task shows this app's own store page, where the full
        /// version can be bought.
        /// </summary>
        private void btnBuyNow_Click(object sender, RoutedEventArgs e)
        {
            var marketplaceDetailTask = new MarketplaceDetailTask();
            marketplaceDetailTask.Show();
        }
    }
}
