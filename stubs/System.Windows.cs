// Stand-in for the Silverlight core of the Windows Phone runtime (System.Windows): the application
// object and the element base classes, without layout or drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Interop;
using StandIn;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; internal set; }

        public SilverlightHost Host { get; } = new SilverlightHost();

        public UIElement RootVisual { get; set; }

        /// <summary>Filled from App.xaml; holds the PhoneApplicationService.</summary>
        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal void OnUnhandledException(Exception exception)
        {
            UnhandledException?.Invoke(this, new ApplicationUnhandledExceptionEventArgs(exception));
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            Xaml.Load(component, resourceLocator);
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exceptionObject)
        {
            ExceptionObject = exceptionObject;
        }

        public Exception ExceptionObject { get; }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();

        /// <summary>
        /// Values are only stored and never read back, because there is no GetValue; unlike
        /// Silverlight, setting TextProperty here leaves the Text property unchanged.
        /// </summary>
        public void SetValue(DependencyProperty dp, object value)
        {
            _values[dp] = value;
        }
    }

    public sealed class DependencyProperty
    {
    }

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }

        /// <summary>What VisualTreeHelper walks.</summary>
        internal virtual IList<UIElement> VisualChildren => Array.Empty<UIElement>();
    }

    public class FrameworkElement : UIElement
    {
        public string Name { get; set; } = "";
        public object DataContext { get; set; }
        public object Tag { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// Both sizes are fixed at zero, whereas Silverlight reports the rendered size once layout
        /// has run.
        /// </summary>
        public double ActualWidth => 0;
        public double ActualHeight => 0;
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }

        public event RoutedEventHandler Loaded;

        internal void OnLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
        }

        public object FindName(string name)
        {
            // This is a depth-first search of the visual tree from this element that returns the
            // first match, unlike Silverlight, which resolves the name through the XAML namescope.
            return Name == name ? this : VisualChildren.OfType<FrameworkElement>().Select(c => c.FindName(name)).FirstOrDefault(e => e != null);
        }

        /// <summary>No binding engine: nothing is ever bound.</summary>
        public BindingExpression GetBindingExpression(DependencyProperty dp)
        {
            return null;
        }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public enum Visibility { Visible, Collapsed }

    public enum HorizontalAlignment { Left, Center, Right, Stretch }

    public enum VerticalAlignment { Top, Center, Bottom, Stretch }

    public enum FontWeight { Normal, Bold }

    public static class FontWeights
    {
        public static FontWeight Bold => FontWeight.Bold;
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);
    }

    public class BindingExpression
    {
    }
}

namespace System.Windows.Input
{
    public static class FocusManager
    {
        internal static object FocusedElement;

        public static object GetFocusedElement()
        {
            return FocusedElement;
        }
    }
}

namespace System.Windows.Navigation
{
    public enum NavigationMode { New, Back, Forward, Refresh }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(NavigationMode navigationMode)
        {
            NavigationMode = navigationMode;
        }

        public NavigationMode NavigationMode { get; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }
}
