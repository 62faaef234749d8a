using System;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Advertising.Mobile.UI;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using GuessMyAge.Common;
using FlurryWP7SDK;
using GuessMyAge.Data;
using GuessMyAge.Helpers;
using Telerik.Windows.Controls;
using Data;

namespace GuessMyAge
{
    public partial class App : Application
    {
        /// <summary>
        /// Flurry key used to start an analytics session on both launch and activation.
        /// </summary>
        public const string ApiKeyValue = "YOUR_FLURRY_API_KEY";
        /// <summary>
        /// State keys for the two app-wide objects; saving and loading must use the same key or
        /// restored state comes back as a fresh default.
        /// </summary>
        private const string _settingsAppStateKey = "Settings";
        private const string _globalAppStateKey = "Global";

        /// <summary>
        /// Replaced on every launch and activation, so do not hold a reference to the old object
        /// across a suspend.
        /// </summary>
        public static Settings Settings { get; set; }
         public static Global Global { get; set; }

        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// The unhandled-exception handler is attached before InitializeComponent so errors raised
        /// while building the app are also logged.
        /// </summary>
        public App()
        {
            UnhandledException += Application_UnhandledException;

            InitializeComponent();
            InitializePhoneApplication();

            // Show graphics profiling information while debugging.
            if (Debugger.IsAttached)
            {
                // Display the current frame rate counters.
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // Prevent the screen from turning off while under the debugger by disabling
                // the application's idle detection.
                // Caution:- Use this under debug mode only. Application that disables user idle detection will continue to run
                // and consume battery power when the user is not using the phone.
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }

        /// <summary>
        /// A fresh launch loads the stored settings but always starts Global empty, so game state
        /// from a previous run is never resumed.
        /// </summary>
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            FlurryWP7SDK.Api.StartSession(ApiKeyValue);
            FlurryWP7SDK.Api.SetVersion(Config.Version);
            ApplicationUsageHelper.Init(Config.Version);
            LoadSettings();
            InitGlobal();
        }

        /// <summary>
        /// Activation restores both objects, so a suspended game continues where it stopped. Usage
        /// tracking is started only on launch.
        /// </summary>
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            FlurryWP7SDK.Api.StartSession(ApiKeyValue);
            FlurryWP7SDK.Api.SetVersion(Config.Version);
            LoadSettings();
            LoadGlobal();
        }

        /// <summary>
        /// Deactivation passes false, so state is kept only for this suspend. Closing passes true,
        /// so it also goes to isolated storage.
        /// </summary>
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            SaveSettings(false);
            SaveGlobal(false);
        }

        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            SaveSettings(true);
            SaveGlobal(true);
        }

        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // A navigation has failed; break into the debugger
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // An unhandled exception has occurred; break into the debugger
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }

            // Logged after the debugger break, so the report is still sent when running outside
            // the debugger.
            FlurryWP7SDK.Api.LogError("UnhandledException", e.ExceptionObject);
        }

        private bool phoneApplicationInitialized = false;

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            // Guards against building a second frame if this is called again.
            if (phoneApplicationInitialized)
                return;

            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // The frame becomes the visual root only after its first navigation, so no empty frame
            // is shown before the first page is ready. The handler then detaches so this runs
            // once.
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;
           
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #region portable settings

        private static void SaveSettings(bool alsoSaveToIsoStorage)
        {
            StateUtils.SaveState(_settingsAppStateKey, Settings, alsoSaveToIsoStorage);
        }

        private static void LoadSettings()
        {
            // Falls back to default settings when nothing is stored under the key.
            Settings = StateUtils.GetState(_settingsAppStateKey, new Settings());
        }

        private static void SaveGlobal(bool alsoSaveToIsoStorage)
        {
            StateUtils.SaveState(_globalAppStateKey, Global, alsoSaveToIsoStorage);
        }

        private static void LoadGlobal()
        {
            // Falls back to a new Global when nothing is stored.
            Global = StateUtils.GetState(_globalAppStateKey, new Global());
        }

        private void InitGlobal()
        {
            Global = new Global();
        }
        #endregion
    }
}
