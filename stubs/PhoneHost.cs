// Stand-in for the phone itself: it launches, taps, suspends (tombstones), resumes and closes the app,
// and shows its screen as text. No layout and no drawing.
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Advertising.Mobile.UI;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace StandIn
{
    public static class PhoneHost
    {
        private static Func<Application> _createApp;
        private static IDictionary<string, object> _state;
        private static IDictionary<string, object> _pageState;
        private static Uri _pageUri;

        /// <summary>The frame that the app built; set by PhoneApplicationFrame.</summary>
        internal static PhoneApplicationFrame Frame;

        /// <summary>Messages over the page, such as the rate reminder; a tap dismisses them.</summary>
        internal static readonly List<string> Messages = new List<string>();

        private static PhoneApplicationPage Page => Frame?.Content as PhoneApplicationPage;

        /// <summary>Starts the app anew and opens the start page named in its manifest.</summary>
        public static void Launch<TApp>() where TApp : Application, new()
        {
            _createApp = () => new TApp();
            IsolatedStorageSettings.Reload();
            _createApp();
            PhoneApplicationService.Current.OnLaunching();
            var manifest = XElement.Load(typeof(TApp).Assembly.GetManifestResourceStream("Properties/WMAppManifest.xml"));
            string startPage = (string)manifest.Descendants().First(e => e.Name.LocalName == "DefaultTask").Attribute("NavigationPage");
            Frame.Navigate(new Uri("/" + startPage, UriKind.Relative));
        }

        /// <summary>Taps the visible button showing word; false when there is none.</summary>
        public static bool Tap(string word)
        {
            var button = Tree(Page).OfType<Button>().FirstOrDefault(b => string.Equals(b.Content?.ToString(), word, StringComparison.OrdinalIgnoreCase));
            if (button == null)
                return false;
            Messages.Clear();
            try
            {
                button.OnClick();
            }
            catch (Exception exception)
            {
                // As on the phone, an exception that the app leaves unhandled ends the app.
                Application.Current.OnUnhandledException(exception);
                throw;
            }
            return true;
        }

        /// <summary>Deactivates the app and drops it, keeping only what the phone keeps for a tombstoned app.</summary>
        public static void Suspend()
        {
            Leave();
            PhoneApplicationService.Current.OnDeactivated();
            _state = PhoneApplicationService.Current.State;
            _pageUri = Frame.CurrentSource;
            _pageState = Page.State;
            Drop();
        }

        /// <summary>Builds the app anew with the kept state and goes back to the kept page.</summary>
        public static void Resume()
        {
            _createApp();
            PhoneApplicationService.Current.State = _state;
            PhoneApplicationService.Current.OnActivated();
            Frame.Navigate(_pageUri, NavigationMode.Back, _pageState);
        }

        public static void Close()
        {
            Leave();
            PhoneApplicationService.Current.OnClosing();
            IsolatedStorageSettings.ApplicationSettings.Save();
            Drop();
        }

        /// <summary>The visible texts, [buttons] and the [ad] of the page, one line for each vertical stack item, then any messages.</summary>
        public static string Screen()
        {
            CompositionTarget.OnRendering();
            var page = (Application.Current?.RootVisual as PhoneApplicationFrame)?.Content as UIElement;
            return string.Join("\n", new[] { Render(page) }.Concat(Messages).Where(line => line != null));
        }

        private static string Render(UIElement element)
        {
            if (element == null || element.Visibility != Visibility.Visible)
                return null;
            switch (element)
            {
                case TextBlock textBlock:
                    return string.IsNullOrEmpty(textBlock.Text) ? null : textBlock.Text;
                case Button button:
                    return "[" + button.Content + "]";
                case AdControl _:
                    return "[ad]";
            }
            var parts = element.VisualChildren.Select(Render).Where(part => part != null).ToList();
            bool vertical = element is StackPanel stack && stack.Orientation == Orientation.Vertical;
            return parts.Count == 0 ? null : string.Join(vertical ? "\n" : " ", parts);
        }

        /// <summary>The visible elements from element down.</summary>
        internal static IEnumerable<UIElement> Tree(UIElement element)
        {
            if (element == null || element.Visibility != Visibility.Visible)
                return Enumerable.Empty<UIElement>();
            return element.VisualChildren.SelectMany(Tree).Prepend(element);
        }

        private static void Leave()
        {
            Page.OnNavigatedFrom(new NavigationEventArgs(NavigationMode.New));
        }

        private static void Drop()
        {
            Application.Current = null;
            Frame = null;
            Messages.Clear();
        }
    }
}
