/*
 * Settings page that loads and saves smoking-history values in the app settings held by IOHelper.
 * The constructor starts the FadeIn storyboard, and its Completed event fills the controls. For a
 * trial license it first writes fixed sample values, shows them and goes back. Otherwise it shows
 * any stored values. Slider handlers mirror each value into a text block as formatted text. The
 * save button runs ValidateInputData and then stores that text with the combined stop date and
 * time. Exceptions are reported in message boxes instead of being rethrown.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using WindowsPhoneApplication1.ViewModel;
using Microsoft.Phone.Marketplace;

namespace WindowsPhoneApplication1.Views
{
    public partial class Settings_Portrait : PhoneApplicationPage
    {
        public Settings_Portrait()
        {
            try
            {
                InitializeComponent();
                // FadeIn is declared in the XAML; reading the stored values waits for its
                // Completed event.
                FadeIn.Begin(); 
                FadeIn.Completed += FadeIn_Completed;
            }
            catch (Exception ex)
            {
                // Any failure while building the page or starting the animation is only shown to
                // the user, and the page stays open.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Shows the pack-size prompt to full-version users who lack that key, then fills the
        /// controls with either trial sample data or the stored values.
        /// </summary>
        private void FadeIn_Completed(object sender, EventArgs e)
        {
            // A fresh IOHelper is created here; every read and write below goes through its
            // appSettings collection.
            IOHelper ioHelper = new IOHelper();
            //the number of cigarettes in a pack was introduced with an update, so users of the full version have to enter it via the settings screen if it is not existing in the isolated storage...
            if (!ioHelper.appSettings.Contains("NumberOfCigarettesInAPack") && !isTrial())
            {
                MessageBox.Show("Please enter the number of Cigarettes in a pack via the settings screen. This option has been introduced since the last Update.");
            }

            // isTrial is evaluated again here, creating another LicenseInformation.
            if (isTrial())
            {
                //trial prefill fields
                MessageBox.Show("Thank you for the download of iQuit Trial! In the full Version you can enter your personal data to your smoking habits in the settings screen and get an accurate reading in the main window.");
                // The stop date is relative to now: 4.25 days means 4 days and 6 hours before the
                // page opens, so the trial always shows the same elapsed time.
                ioHelper.appSettings["DateStopped"] = DateTime.Now.AddDays(-4.25);
                ioHelper.appSettings["Birthday"] = new DateTime(1984, 3, 8, 0, 0, 0);
                ioHelper.appSettings["TimeStopped"] =  new DateTime(2011, 10, 13, 08, 13, 0);
                ioHelper.appSettings["DateStarted"] = new DateTime(2000, 5, 19, 0, 0, 0);
                ioHelper.appSettings["NumberOf"] = 16;
                ioHelper.appSettings["Price"] = 3.15;
                ioHelper.appSettings["NumberOfCigarettesInAPack"] = 22;

                dpStopped.Value = (DateTime)ioHelper.appSettings["DateStopped"];
                dpBirthdate.Value = (DateTime)ioHelper.appSettings["Birthday"];
                timePicker1.Value = (DateTime)ioHelper.appSettings["TimeStopped"];
                dpStartedSmoking.Value = (DateTime)ioHelper.appSettings["DateStarted"];
                slNumberOfCigarettes.Value = Convert.ToDouble(ioHelper.appSettings["NumberOf"].ToString());
                slPricePerPack.Value = Convert.ToDouble(ioHelper.appSettings["Price"].ToString());
                slAmountOfCigarettes.Value = Convert.ToDouble(ioHelper.appSettings["NumberOfCigarettesInAPack"].ToString());
                // Trial users are sent straight back after the controls are filled, so they never
                // reach the save button.
                NavigationService.GoBack();
            } 
            else
            {
                //read data from isolated storage for existing settings and fill them to the corresponding usercontrols
                if (ioHelper.appSettings != null && ioHelper.appSettings.Keys.Count > 0)
                {
                    dpStopped.Value = (DateTime)ioHelper.appSettings["DateStopped"];
                    dpBirthdate.Value = (DateTime)ioHelper.appSettings["Birthday"];
                    timePicker1.Value = (DateTime)ioHelper.appSettings["TimeStopped"];
                    dpStartedSmoking.Value = (DateTime)ioHelper.appSettings["DateStarted"];
                    slNumberOfCigarettes.Value = Convert.ToDouble(ioHelper.appSettings["NumberOf"].ToString());
                    slPricePerPack.Value = Convert.ToDouble(ioHelper.appSettings["Price"].ToString());
                    if (ioHelper.appSettings.Contains("NumberOfCigarettesInAPack"))
                        slAmountOfCigarettes.Value = Convert.ToDouble(ioHelper.appSettings["NumberOfCigarettesInAPack"].ToString());
                }
            }
        }

        private bool isTrial()
        {
            // Asks the Marketplace license API whether the app runs as a trial.
            LicenseInformation license = new LicenseInformation();
            return license.IsTrial();
        }

        /// <summary>
        /// Saves the inputs only if ValidateInputData passes. Any exception, including one from an
        /// empty picker, ends up in the message box below.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                IOHelper ioHelper = new IOHelper();
                if (ValidateInputData())
                {
                    // Joins the calendar date from dpStopped with the hour and minute from
                    // timePicker1, with seconds set to zero. For example, 13 Oct 2011 and 08:13:45
                    // give 13 Oct 2011 08:13:00.
                    DateTime completeDate = new DateTime(dpStopped.Value.Value.Year, dpStopped.Value.Value.Month, dpStopped.Value.Value.Day, timePicker1.Value.Value.Hour, timePicker1.Value.Value.Minute,0);
                    ioHelper.SetAppsettings("DateStopped", completeDate);
                    // TimeStopped keeps the whole picker value, while DateStopped holds the merged
                    // moment.
                    ioHelper.SetAppsettings("TimeStopped", timePicker1.Value);
                    ioHelper.SetAppsettings("DateStarted", dpStartedSmoking.Value);
                    ioHelper.SetAppsettings("Birthday", dpBirthdate.Value);
                    // These three values are the formatted text-block strings, not the slider
                    // doubles, so they are saved already rounded by the N0 or N2 formats in the
                    // ValueChanged handlers.
                    ioHelper.SetAppsettings("NumberOf", tbloNumberOfCigarettes.Text);
                    ioHelper.SetAppsettings("Price", tblPricePerPackValue.Text);
                    ioHelper.SetAppsettings("NumberOfCigarettesInAPack", tblAmountOfCigarettesInAPack.Text);
                    // The page closes only after all seven keys are written.
                    NavigationService.GoBack();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }
        
        
        /// <summary>
        /// Checks run in order: the first failure shows its message and returns false. Lifted
        /// comparisons on the nullable picker values are false when a picker is empty, so an empty
        /// date passes every date check.
        /// </summary>
        protected bool ValidateInputData()
        {
            try 
	        {
                if (slNumberOfCigarettes.Value<=0)
                {
                    MessageBox.Show("Please use the slider to determine the number of cigarettes you smoked per day.");
                    return false;
                }

                if (slAmountOfCigarettes.Value <= 0)
                {
                    MessageBox.Show("Please use the slider to determine the number of cigarettes are in a pack.");
                    return false;
                }
                       

                // A stop date more than 16 years back is rejected with a congratulation instead of
                // an error.
                if (dpStopped.Value <= DateTime.Now.AddYears(-16))
                {
                    MessageBox.Show("Your body should have been regenerated completely from smoking! Well done and stay clean!");
                    return false;
                }


                if (slPricePerPack.Value <= 0)
                {
                    MessageBox.Show("Please use the slider to determine the price of a pack of cigarettes.");
                    return false;
                }

                // Rejects birthdates more than 80 years before today.
                if (dpBirthdate.Value < DateTime.Now.AddYears(-80))
                {
                    MessageBox.Show("Please enter your correct birthdate ;-)");
                    return false;
                }

                // Rejects a stop date in the future, a birthdate more than a year ahead, or a stop
                // before birth.
                if ((dpStopped.Value > DateTime.Now) || dpBirthdate.Value > DateTime.Now.AddYears(1) || (dpStopped.Value < dpBirthdate.Value))
                {
                    MessageBox.Show("Please correct entered dates");
                    return false;
                }

                // The start date must be before now and strictly between the birthdate and the
                // stop date. Together with the previous check, this also forces the birthdate into
                // the past.
                if ((dpStartedSmoking.Value >= DateTime.Now) || dpStartedSmoking.Value <= dpBirthdate.Value || dpStartedSmoking.Value >= dpStopped.Value)
                {
                    MessageBox.Show("Please correct entered dates");
                    return false;
                }

                return true;
		        
	        }
	        catch (Exception ex)
	        {
                // Any exception counts as invalid input, so nothing is saved.
                MessageBox.Show(ex.Message);
		        return false;
	        }
        }

        private void slNumberOfCigaretts_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // N0 rounds to a whole number, so 16.6 shows as "17". This text is what button1_Click
            // saves.
            tbloNumberOfCigarettes.Text = slNumberOfCigarettes.Value.ToString("N0");
        }

        private void slPricePerPack_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // N2 keeps two decimals, so 3.149 shows as "3.15" and is saved that way.
            tblPricePerPackValue.Text = slPricePerPack.Value.ToString("N2");
        }

        /// <summary>
        /// e.Cancel is left unchanged, so the back key navigates normally and nothing entered on
        /// this page is saved.
        /// </summary>
        private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void slAmountOfCigarettes_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Rounded to a whole count like the daily number, and saved as this text.
            tblAmountOfCigarettesInAPack.Text = slAmountOfCigarettes.Value.ToString("N0");
        }
    }

}
