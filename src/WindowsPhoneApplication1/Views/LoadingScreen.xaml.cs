/*
 * Code-behind for a loading page whose constructor only builds its XAML-declared content and adds
 * no behavior.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

using WindowsPhoneApplication1.ViewModel;

namespace WindowsPhoneApplication1.Views
{
    public partial class LoadingScreen : PhoneApplicationPage
    {
        public LoadingScreen()
        {
            InitializeComponent();
        }
    }
}
