// Stand-in of the phone's System.Windows (Silverlight) types: only the members the app calls,
// plain objects with no drawing. The XAML loader and the stand-in phone fill and drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Markup;

namespace System.Windows.Markup
{
    /// <summary>Names the property that an element's XAML children fill.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }
}

namespace System.Windows
{
    public enum Visibility { Visible, Collapsed }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs { }

    public delegate void RoutedPropertyChangedEventHandler<T>(object sender, RoutedPropertyChangedEventArgs<T> e);

    public class RoutedPropertyChangedEventArgs<T> : RoutedEventArgs
    {
        public RoutedPropertyChangedEventArgs(T oldValue, T newValue) { OldValue = oldValue; NewValue = newValue; }
        public T OldValue { get; private set; }
        public T NewValue { get; private set; }
    }

    public class Application
    {
        public Application() { Current = this; }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        /// <summary>Reads the XAML embedded at the URI's path into the component.</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            path = path.Substring(path.IndexOf("component/", StringComparison.Ordinal) + "component/".Length);
            XamlLoader.Load(component, XamlLoader.Read(component.GetType().Assembly, path));
        }
    }

    public class UIElement
    {
        public Visibility Visibility { get; set; }

        public event System.Windows.Input.MouseButtonEventHandler MouseLeftButtonUp;

        internal bool HasMouseLeftButtonUp { get { return MouseLeftButtonUp != null; } }

        internal void RaiseMouseLeftButtonUp() { MouseLeftButtonUp(this, new System.Windows.Input.MouseButtonEventArgs()); }
    }

    public class FrameworkElement : UIElement
    {
        internal Dictionary<string, object> Names = new Dictionary<string, object>();

        /// <summary>
        /// Resources is a plain list in this stub, so XAML keys are not recorded, unlike
        /// Silverlight's keyed ResourceDictionary.
        /// </summary>
        public IList Resources { get; } = new List<object>();

        public event RoutedEventHandler Loaded;

        public object FindName(string name)
        {
            object found;
            return Names.TryGetValue(name, out found) ? found : null;
        }

        internal void RaiseLoaded()
        {
            if (Loaded != null) Loaded(this, new RoutedEventArgs());
        }
    }

    public static class MessageBox
    {
        /// <summary>
        /// This stub writes the text and returns at once, with no result, unlike Silverlight's
        /// MessageBox.Show, which blocks and returns a MessageBoxResult.
        /// </summary>
        public static void Show(string messageBoxText)
        {
            WindowsPhone.Phone.Write("message: " + messageBoxText);
        }
    }
}

namespace System.Windows.Input
{
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class MouseButtonEventArgs : RoutedEventArgs { }
}

namespace System.Windows.Controls
{
    [ContentProperty("Children")]
    public class Panel : FrameworkElement
    {
        public IList Children { get; } = new List<object>();
    }

    public class Grid : Panel { }

    public class StackPanel : Panel { }

    [ContentProperty("Content")]
    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
    }

    public class ScrollViewer : ContentControl { }

    public class UserControl : ContentControl { }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void RaiseClick() { if (Click != null) Click(this, new RoutedEventArgs()); }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Slider : FrameworkElement
    {
        private double value;

        /// <summary>
        /// Maximum starts at 0 here, so a Slider whose XAML sets no Maximum has every Value clamped
        /// to at most 0, whereas RangeBase defaults Maximum to a positive value.
        /// </summary>
        public double Minimum { get; set; }

        public double Maximum { get; set; }

        /// <summary>Kept between Minimum and Maximum; a change raises ValueChanged.</summary>
        public double Value
        {
            get { return value; }
            set
            {
                double old = this.value;
                this.value = Math.Max(Minimum, Math.Min(Maximum, value));
                if (old != this.value && ValueChanged != null)
                    ValueChanged(this, new RoutedPropertyChangedEventArgs<double>(old, this.value));
            }
        }

        public event RoutedPropertyChangedEventHandler<double> ValueChanged;
    }
}

namespace System.Windows.Shapes
{
    public class Rectangle : FrameworkElement { }
}

namespace System.Windows.Media.Animation
{
    public class Timeline
    {
        public TimeSpan? Duration { get; set; }
    }

    public class DoubleAnimation : Timeline { }

    /// <summary>
    /// Begin (re)starts the storyboard; the stand-in phone raises Completed on its own thread once
    /// the Duration, or the longest child's, has passed.
    /// </summary>
    [ContentProperty("Children")]
    public class Storyboard : Timeline
    {
        internal static readonly List<Storyboard> Running = new List<Storyboard>();

        internal DateTime Due;

        public IList Children { get; } = new List<object>();

        public event EventHandler Completed;

        /// <summary>
        /// Only the timing is kept: no child animation changes any property, which the library's
        /// Storyboard does while it runs.
        /// </summary>
        public void Begin()
        {
            TimeSpan length = Duration ?? TimeSpan.Zero;
            foreach (Timeline child in Children)
                if (child.Duration > length) length = child.Duration.Value;
            Due = DateTime.UtcNow + length;
            if (!Running.Contains(this)) Running.Add(this);
        }

        internal void RaiseCompleted()
        {
            Running.Remove(this);
            if (Completed != null) Completed(this, EventArgs.Empty);
        }
    }
}

namespace System.Windows.Navigation
{
    /// <summary>
    /// The frame's navigation: a page is created from the XAML at the URI's path, the page left
    /// stays on the back stack, and the page shown gets Loaded.
    /// </summary>
    public class NavigationService
    {
        private readonly Stack<KeyValuePair<Uri, Microsoft.Phone.Controls.PhoneApplicationPage>> backStack =
            new Stack<KeyValuePair<Uri, Microsoft.Phone.Controls.PhoneApplicationPage>>();

        internal Microsoft.Phone.Controls.PhoneApplicationPage Page { get; private set; }

        public Uri CurrentSource { get; private set; }

        public bool CanGoBack { get { return backStack.Count > 0; } }

        /// <summary>
        /// Navigation here is synchronous and returns nothing; the page is built and shown before
        /// the call ends, unlike the library's Navigate, which returns a bool and completes later.
        /// </summary>
        public void Navigate(Uri source)
        {
            var assembly = Application.Current.GetType().Assembly;
            string className = XamlLoader.Read(assembly, source.OriginalString.TrimStart('/'))
                .Root.Attribute(XamlLoader.X + "Class").Value;
            var page = (Microsoft.Phone.Controls.PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(className, true));
            if (Page != null) backStack.Push(new KeyValuePair<Uri, Microsoft.Phone.Controls.PhoneApplicationPage>(CurrentSource, Page));
            Show(source, page);
        }

        public void GoBack()
        {
            var previous = backStack.Pop();
            Show(previous.Key, previous.Value);
        }

        private void Show(Uri source, Microsoft.Phone.Controls.PhoneApplicationPage page)
        {
            CurrentSource = source;
            Page = page;
            page.NavigationService = this;
            page.RaiseLoaded();
        }
    }
}
