using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

using WindowsPhoneApplication1.Resources;
using WindowsPhoneApplication1.ViewModel;

namespace WindowsPhoneApplication1.Views
{
    public partial class CarbonMonoxide_Portrait: PhoneApplicationPage
    {
        
        /// <summary>
        /// Carbon monoxide information page. It has no code-behind logic and its layout is defined in
        /// XAML.
        /// </summary>
        public CarbonMonoxide_Portrait()
        {
            InitializeComponent();
        }
    }
}
