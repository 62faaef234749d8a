using System;
using System.IO;
using System.Linq;
using System.Windows;
using GuessMyAge.Data;
using GuessMyAge;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GuessMyAge.Tests
{
    /// <summary>The game as the phone runs it: App launched by the host, MainPage tapped through its buttons.</summary>
    public class GameTests
    {
        /// <summary>
        /// Deleting the store makes the first ApplicationSettings read after Launch find no file,
        /// so no test sees settings saved by another.
        /// </summary>
        public GameTests()
        {
            string store = Path.Combine(AppContext.BaseDirectory, "IsolatedStore");
            if (Directory.Exists(store))
                Directory.Delete(store, true);
            PhoneHost.Launch<App>();
        }

        /// <summary>
        /// Each read raises CompositionTarget.Rendering once, because Screen raises it before
        /// rendering.
        /// </summary>
        internal static string[] Lines => PhoneHost.Screen().Split('\n');

        /// <summary>
        /// The third screen line holds the ages joined by spaces, for example "1 3 5" gives [1, 3,
        /// 5]; int.Parse throws if that line is not all numbers.
        /// </summary>
        internal static int[] Tiles => Lines[2].Split(' ').Select(int.Parse).ToArray();

        /// <summary>Answers truthfully until the page names an age.</summary>
        internal static void PlayTo(int age)
        {
            // The loop taps Yes exactly when the current tiles contain the age, and it stops once
            // no [Yes] is shown.
            while (PhoneHost.Screen().Contains("[Yes]"))
                Assert.True(PhoneHost.Tap(Tiles.Contains(age) ? "Yes" : "No"));
        }

        [Fact]
        public void StartShowsRoundOne()
        {
            Assert.Equal("Guess My Age", Lines[0]);
            Assert.Equal("Is your age among these?", Lines[1]);
            Assert.NotEmpty(Tiles);
            Assert.All(Tiles, age => Assert.InRange(age, 1, 70));
            // The buttons and the step text share one line because Render joins with spaces inside
            // any container that is not a vertical StackPanel.
            Assert.Equal("[Yes] Step 1 [No]", Lines[3]);
            Assert.Equal("[ad]", Lines[4]);
        }

        [Fact]
        public void TruthfulGameEndsOnTheAgeAndCorrectStartsAnew()
        {
            PlayTo(37);
            Assert.Contains("Your age is 37", Lines);
            Assert.Contains(Lines, line => line.StartsWith("[Correct] Step ") && line.EndsWith(" [Incorrect]"));

            Assert.True(PhoneHost.Tap("Correct"));
            Assert.Equal("[Yes] Step 1 [No]", Lines[3]);
            Assert.NotEmpty(Tiles);
        }

        [Fact]
        public void SuspendedGameResumesOnTheSameStepAndEndsOnTheAge()
        {
            // Two honest answers for 23 move the game past step 1, so the resumed screen has to
            // bring back a mid-game step and tiles rather than a fresh start.
            for (int round = 0; round < 2; round++)
                PhoneHost.Tap(Tiles.Contains(23) ? "Yes" : "No");
            string[] before = Lines;

            PhoneHost.Suspend();
            PhoneHost.Resume();

            // Matching every line shows that the page state kept by Suspend rebuilt the same
            // tiles, step and buttons on the newly built page.
            Assert.Equal(before, Lines);
            PlayTo(23);
            Assert.Contains("Your age is 23", Lines);
        }

        [Fact]
        public void ReminderShowsOnceAcrossRelaunchWhileGlobalStartsFresh()
        {
            PlayTo(5);
            PhoneHost.Tap("Correct");
            Assert.Contains(Lines, line => line.Contains("rate this app"));
            // Emptying the static list lets the relaunch show that Global is built anew, since its
            // list then equals the list of a new Global.
            App.Global.ImageTemplates.Clear();

            PhoneHost.Close();
            PhoneHost.Launch<App>();

            // The flag survives because Close saves ApplicationSettings to the store file and
            // Launch reads it again.
            Assert.True(App.Settings.ReminderIsAlreadyShowed);
            Assert.Equal(new Global().ImageTemplates, App.Global.ImageTemplates);
            PlayTo(5);
            PhoneHost.Tap("Correct");
            Assert.DoesNotContain(Lines, line => line.Contains("rate this app"));
        }

        [Fact]
        public void AnalyticsLogsSessionsPageVisitsAndUnhandledErrors()
        {
            string statePage = "/GuessMyAge.Tests;component/StatePage.xaml";
            var log = new StringWriter();
            // The Flurry stub writes to standard error, so this captures the analytics calls; the
            // constructor's launch ran earlier and does not appear in the log.
            Console.SetError(log);
            try
            {
                PhoneHost.Launch<App>();
                ((App)Application.Current).RootFrame.Navigate(new Uri(statePage, UriKind.Relative));
                PhoneHost.Close();
                PhoneHost.Launch<App>();
                PhoneHost.Suspend();
                PhoneHost.Resume();
                App.Global.ImageTemplates.Clear();
                PlayTo(9);
                // With the templates emptied, the test expects Correct to throw; Tap passes the
                // exception to UnhandledException before rethrowing, which produces the closing
                // LogError line.
                Assert.Throws<ArgumentOutOfRangeException>(() => PhoneHost.Tap("Correct"));
            }
            finally
            {
                // A new writer on the real standard error replaces the StringWriter, so later
                // output is not captured here.
                Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
            }
            // One session block appears per launch and per resume, because Resume builds App anew:
            // launch, navigation to StatePage, close, launch, suspend, then resume.
            string session = "flurry: StartSession " + App.ApiKeyValue + "\nflurry: SetVersion 3.56\nflurry: LogEvent /View/MainPage.xaml (timed)\n";
            Assert.StartsWith(session + "flurry: EndTimedEvent /View/MainPage.xaml\nflurry: LogEvent " + statePage + " (timed)\nflurry: EndTimedEvent " + statePage + "\n"
                + session + "flurry: EndTimedEvent /View/MainPage.xaml\n" + session + "flurry: LogError UnhandledException: ", log.ToString().Replace("\r", ""));
        }
    }
}
