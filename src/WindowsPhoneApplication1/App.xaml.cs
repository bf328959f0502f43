using System.Windows;
using Microsoft.Phone.Controls;

namespace WindowsPhoneApplication1
{
    public partial class App : Application
    {
        /// <summary>
        /// The frame that holds the app's pages. The phone navigates it to the manifest's start page.
        /// </summary>
        public PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            InitializeComponent();
            RootFrame = new PhoneApplicationFrame();
            RootVisual = RootFrame;
        }
    }
}
