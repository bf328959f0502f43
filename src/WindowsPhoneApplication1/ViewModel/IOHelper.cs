using System.IO.IsolatedStorage;

namespace WindowsPhoneApplication1.ViewModel
{
    /// <summary>
    /// Access to the app's one settings store.
    /// </summary>
    public class IOHelper
    {
        public IsolatedStorageSettings appSettings = IsolatedStorageSettings.ApplicationSettings;

        /// <summary>
        /// Sets the value and saves the store at once.
        /// </summary>
        public void SetAppsettings(string key, object value)
        {
            appSettings[key] = value;
            appSettings.Save();
        }
    }
}
