// Stand-in of the phone's Microsoft.Phone types (pages, frame, toolkit pickers, app bar, store
// tasks, licence): only the members the app calls. Nothing here reaches a store or a server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : UserControl
    {
        public NavigationService NavigationService { get; internal set; }

        public Microsoft.Phone.Shell.ApplicationBar ApplicationBar { get; set; }

        public event EventHandler<CancelEventArgs> BackKeyPress;

        internal bool RaiseBackKeyPress()
        {
            var args = new CancelEventArgs();
            if (BackKeyPress != null) BackKeyPress(this, args);
            return args.Cancel;
        }
    }

    /// <summary>The app's root frame; the stand-in phone navigates it.</summary>
    public class PhoneApplicationFrame : ContentControl
    {
        internal readonly NavigationService Navigation = new NavigationService();
    }

    /// <summary>The toolkit's date picker: the user's choice is Value, now until then.</summary>
    public class DatePicker : FrameworkElement
    {
        public DateTime? Value { get; set; } = DateTime.Now;
    }

    public class TimePicker : FrameworkElement
    {
        public DateTime? Value { get; set; } = DateTime.Now;
    }
}

namespace Microsoft.Phone.Shell
{
    [ContentProperty("Buttons")]
    public class ApplicationBar
    {
        public bool IsVisible { get; set; } = true;

        public IList Buttons { get; } = new List<object>();
    }

    public class ApplicationBarIconButton
    {
        public Uri IconUri { get; set; }

        public string Text { get; set; }

        public event EventHandler Click;

        internal void RaiseClick() { if (Click != null) Click(this, EventArgs.Empty); }
    }
}

namespace Microsoft.Phone.Tasks
{
    /// <summary>Opens the store's page of the app: here the store cannot be reached, so it says so.</summary>
    public class MarketplaceDetailTask
    {
        public void Show()
        {
            WindowsPhone.Phone.Write("store: the store's page of this app cannot be reached here; nothing is bought");
        }
    }
}

namespace Microsoft.Phone.Marketplace
{
    /// <summary>The licence: always the trial (unpaid). Only the tests' own call can switch it.</summary>
    public class LicenseInformation
    {
        internal static bool Trial = true;

        public bool IsTrial() { return Trial; }
    }
}

// Placeholders for namespaces that the app only names in a using.
namespace System.Windows.Ink { internal class Placeholder { } }
namespace System.Device.Location { internal class Placeholder { } }
namespace Microsoft.Phone.Net.NetworkInformation { internal class Placeholder { } }
