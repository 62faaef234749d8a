// Stand-in for the Windows Phone SDK (Microsoft.Phone): page, frame, pivot and the application service
// with its lifetime events, which the host (PhoneHost) raises.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using StandIn;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : ContentControl
    {
        public IDictionary<string, object> State { get; internal set; } = new Dictionary<string, object>();

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }
    }

    public class PhoneApplicationFrame : ContentControl
    {
        /// <summary>The app's frame is the one that the host navigates.</summary>
        public PhoneApplicationFrame()
        {
            PhoneHost.Frame = this;
        }

        public Uri CurrentSource { get; private set; }

        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public bool Navigate(Uri source)
        {
            return Navigate(source, NavigationMode.New, new Dictionary<string, object>());
        }

        /// <summary>
        /// Builds the page named by the x:Class of the XAML at source, as a page is built anew after
        /// tombstoning, and hands it the page state.
        /// </summary>
        internal bool Navigate(Uri source, NavigationMode mode, IDictionary<string, object> state)
        {
            Type pageType = Xaml.PageType(source);
            if (pageType == null)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                return false;
            }
            var args = new NavigationEventArgs(mode);
            // As on the phone, the source already names the new page when the old page is left.
            CurrentSource = source;
            (Content as PhoneApplicationPage)?.OnNavigatedFrom(args);
            var page = (PhoneApplicationPage)Activator.CreateInstance(pageType);
            page.State = state;
            Content = page;
            page.OnNavigatedTo(args);
            foreach (FrameworkElement element in PhoneHost.Tree(page))
                element.OnLoaded();
            Navigated?.Invoke(this, args);
            return true;
        }
    }

    public class Pivot : ItemsControl
    {
        public static readonly DependencyProperty SelectedIndexProperty = new DependencyProperty();

        public int SelectedIndex { get; set; }
    }
}

namespace Microsoft.Phone.Shell
{
    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        /// <summary>Kept by the host across a suspend, lost when the app closes.</summary>
        public IDictionary<string, object> State { get; internal set; } = new Dictionary<string, object>();

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;

        internal void OnLaunching() => Launching?.Invoke(this, new LaunchingEventArgs());
        internal void OnActivated() => Activated?.Invoke(this, new ActivatedEventArgs());
        internal void OnDeactivated() => Deactivated?.Invoke(this, new DeactivatedEventArgs());
        internal void OnClosing() => Closing?.Invoke(this, new ClosingEventArgs());
    }

    public enum IdleDetectionMode { Enabled, Disabled }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }
}
