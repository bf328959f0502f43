// The stand-in phone: creates the app, opens the manifest's first page and takes typed commands
// in place of touches (show, tap, set, back, wait, quit). Storyboards run on its one thread.
using System;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace WindowsPhone
{
    public class Phone
    {
        private static TextWriter output = Console.Out;
        private PhoneApplicationFrame frame;

        public Phone(TextWriter output)
        {
            Phone.output = output;
            Storyboard.Running.Clear();
        }

        internal static void Write(string line)
        {
            output.WriteLine(line);
        }

        private PhoneApplicationPage Page { get { return frame.Navigation.Page; } }

        /// <summary>Runs the app on the commands read until quit or the end of input.</summary>
        public void Run(Application app, TextReader input)
        {
            Start(app);
            string line;
            while ((line = input.ReadLine()) != null && Execute(line)) { }
            Quit();
        }

        /// <summary>Navigates the app's root frame to the page that the manifest's DefaultTask names.</summary>
        public void Start(Application app)
        {
            frame = (PhoneApplicationFrame)app.RootVisual;
            XDocument manifest = XamlLoader.Read(app.GetType().Assembly, "Properties/WMAppManifest.xml");
            string page = manifest.Descendants().First(e => e.Name.LocalName == "DefaultTask").Attribute("NavigationPage").Value;
            frame.Navigation.Navigate(new Uri("/" + page, UriKind.Relative));
            RunDueStoryboards();
        }

        /// <summary>Carries out one command; false once the app has quit.</summary>
        public bool Execute(string command)
        {
            string[] words = command.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string verb = words.Length > 0 ? words[0] : "";
            bool running = true;
            if (verb == "show") Show();
            else if (verb == "tap" && words.Length > 1) Tap(words[1]);
            else if (verb == "set" && words.Length > 2) Set(words[1], words[2]);
            else if (verb == "back") running = Back();
            else if (verb == "wait" && words.Length > 1) Wait(double.Parse(words[1], CultureInfo.InvariantCulture));
            else if (verb == "quit") running = false;
            else Write("commands: show, tap NAME, set NAME VALUE, back, wait SECONDS, quit");
            if (running) RunDueStoryboards();
            return running;
        }

        /// <summary>The phone saves the app's settings when the app quits.</summary>
        public void Quit()
        {
            IsolatedStorageSettings.ApplicationSettings.Save();
            Write("quit");
        }

        private void Show()
        {
            Write("page " + frame.Navigation.CurrentSource);
            foreach (var named in Page.Names)
            {
                var element = named.Value as UIElement;
                if (element == null || element.Visibility != Visibility.Visible) continue;
                if (element is TextBlock) Write("  " + named.Key + ": " + ((TextBlock)element).Text);
                else if (element is Slider) Write("  " + named.Key + ": " + ((Slider)element).Value.ToString(CultureInfo.InvariantCulture));
                else if (element is DatePicker) Write("  " + named.Key + ": " + ((DatePicker)element).Value.Value.ToString("yyyy-MM-dd"));
                else if (element is TimePicker) Write("  " + named.Key + ": " + ((TimePicker)element).Value.Value.ToString("HH:mm"));
                else if (element is Button) Write("  [" + named.Key + ": " + ((Button)element).Content + "]");
            }
            if (Page.ApplicationBar != null && Page.ApplicationBar.IsVisible)
                Write("  app bar: " + string.Join(" ", Page.ApplicationBar.Buttons.Cast<ApplicationBarIconButton>().Select(b => "[" + b.Text + "]")));
        }

        private void Tap(string name)
        {
            object element = Page.FindName(name);
            var button = Page.ApplicationBar == null || !Page.ApplicationBar.IsVisible ? null
                : Page.ApplicationBar.Buttons.Cast<ApplicationBarIconButton>().FirstOrDefault(b => b.Text == name);
            if (element is Button && ((Button)element).Visibility == Visibility.Visible) ((Button)element).RaiseClick();
            else if (element is UIElement && ((UIElement)element).HasMouseLeftButtonUp) ((UIElement)element).RaiseMouseLeftButtonUp();
            else if (button != null) button.RaiseClick();
            else Write("nothing to tap named " + name);
        }

        private void Set(string name, string value)
        {
            object element = Page.FindName(name);
            if (element is Slider) ((Slider)element).Value = double.Parse(value, CultureInfo.InvariantCulture);
            else if (element is DatePicker) ((DatePicker)element).Value = DateTime.Parse(value, CultureInfo.InvariantCulture);
            else if (element is TimePicker) ((TimePicker)element).Value = DateTime.Parse(value, CultureInfo.InvariantCulture);
            else Write("nothing to set named " + name);
        }

        /// <summary>The back key: the page may cancel it; on the first page the app quits.</summary>
        private bool Back()
        {
            if (Page.RaiseBackKeyPress()) return true;
            if (!frame.Navigation.CanGoBack) return false;
            frame.Navigation.GoBack();
            return true;
        }

        private void Wait(double seconds)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (DateTime.UtcNow < end)
            {
                RunDueStoryboards();
                DateTime next = Storyboard.Running.Select(s => s.Due).DefaultIfEmpty(end).Min();
                TimeSpan sleep = (next < end ? next : end) - DateTime.UtcNow;
                if (sleep > TimeSpan.Zero) Thread.Sleep(sleep);
            }
        }

        /// <summary>
        /// Storyboards finish only here, after each command and during wait, while the phone runs
        /// animations against its clock whether or not input arrives.
        /// </summary>
        private static void RunDueStoryboards()
        {
            Storyboard due;
            while ((due = Storyboard.Running.Where(s => s.Due <= DateTime.UtcNow).OrderBy(s => s.Due).FirstOrDefault()) != null)
                due.RaiseCompleted();
        }
    }
}
