// Stand-in for Telerik's Windows Phone controls: the wrap panel holds its tiles, the usage helper counts
// launches of a version, and the rate reminder puts its message on the host's screen.
using System.Windows.Controls;
using StandIn;

namespace Telerik.Windows.Controls
{
    public class RadWrapPanel : Panel
    {
    }

    public static class ApplicationUsageHelper
    {
        private static string _version;

        /// <summary>Launches of the current version in this process.</summary>
        internal static int RunsOfCurrentVersion;

        public static void Init(string version)
        {
            if (version != _version)
                RunsOfCurrentVersion = 0;
            _version = version;
            RunsOfCurrentVersion++;
        }
    }
}

namespace Telerik.Windows.Controls.Reminders
{
    public class RadRateApplicationReminder
    {
        public int RecurrencePerUsageCount { get; set; }
        public bool AllowUsersToSkipFurtherReminders { get; set; }

        /// <summary>Shows the rate message on every RecurrencePerUsageCount-th launch.</summary>
        public void Notify()
        {
            if (ApplicationUsageHelper.RunsOfCurrentVersion % RecurrencePerUsageCount == 0)
                PhoneHost.Messages.Add("Would you like to rate this app? (rate reminder)");
        }
    }
}
