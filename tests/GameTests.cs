using System;
using System.IO;
using System.Linq;
using GuessMyAge;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GuessMyAge.Tests
{
    /// <summary>The game as the phone runs it: App launched by the host, MainPage tapped through its buttons.</summary>
    public class GameTests
    {
        public GameTests()
        {
            string store = Path.Combine(AppContext.BaseDirectory, "IsolatedStore");
            if (Directory.Exists(store))
                Directory.Delete(store, true);
            PhoneHost.Launch<App>();
        }

        internal static string[] Lines => PhoneHost.Screen().Split('\n');

        internal static int[] Tiles => Lines[2].Split(' ').Select(int.Parse).ToArray();

        /// <summary>Answers truthfully until the page names an age.</summary>
        internal static void PlayTo(int age)
        {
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
    }
}
