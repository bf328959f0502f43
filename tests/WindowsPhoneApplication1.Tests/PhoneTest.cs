using System;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Marketplace;
using WindowsPhone;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsPhoneApplication1.Tests
{
    /// <summary>
    /// Starts the app on the stand-in phone, as its start does, with the store given by the test.
    /// </summary>
    public abstract class PhoneTest
    {
        private readonly StringWriter output = new StringWriter();
        private int read;
        protected readonly Phone Phone;
        protected readonly IsolatedStorageSettings Store = IsolatedStorageSettings.ApplicationSettings;

        protected PhoneTest()
        {
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
            Store.Clear();
            LicenseInformation.Trial = true;
            Phone = new Phone(output);
        }

        protected string Start(bool trial)
        {
            LicenseInformation.Trial = trial;
            Phone.Start(new App());
            return Output();
        }

        /// <summary>Carries out the commands; returns what the phone printed meanwhile.</summary>
        protected string Do(params string[] commands)
        {
            foreach (string command in commands) Phone.Execute(command);
            return Output();
        }

        private string Output()
        {
            string all = output.ToString();
            string fresh = all.Substring(read);
            read = all.Length;
            return fresh;
        }

        /// <summary>Settings as Save stores them: dates, and the slider texts.</summary>
        protected void StoreSettings(DateTime dateStopped, bool withPackSize = true)
        {
            Store["DateStopped"] = dateStopped;
            Store["TimeStopped"] = dateStopped;
            Store["DateStarted"] = new DateTime(2000, 5, 19);
            Store["Birthday"] = new DateTime(1984, 3, 8);
            Store["NumberOf"] = "20";
            Store["Price"] = "5.00";
            if (withPackSize) Store["NumberOfCigarettesInAPack"] = "20";
        }
    }
}
