/*
 * Code-behind for a phone page that only builds its XAML-declared content in the constructor, with
 * no further logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using WindowsPhoneApplication1.ViewModel;

namespace WindowsPhoneApplication1.Views
{
    public partial class CoronaryHeartDisease_Portrait : PhoneApplicationPage
    {
        public CoronaryHeartDisease_Portrait()
        {
            InitializeComponent();
        }
    }

}
