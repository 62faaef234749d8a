/*
 * Checks the rules behind the app's model, state helpers, converters and formatting helpers. xUnit
 * builds a new instance for every test, so the constructor launches the app before each one.
 * MakeStep is checked over a series of yes and no answers, with the candidate ages narrowing each
 * time. StateUtils is checked for the order in which it looks up values, and the remaining tests
 * check converter, size-format and collection-extension results.
 */
using System;
using System.Globalization;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using Collections.Generic.Extensions;
using GuessMyAge.Common;
using GuessMyAge.Helpers;
using GuessMyAge.Model;
using Microsoft.Phone.Shell;
using StandIn;
using Xunit;

namespace GuessMyAge.Tests
{
    /// <summary>The rules that the jobs rest on, with the app launched so App and its state exist.</summary>
    public class RuleTests
    {
        /// <summary>
        /// The app is launched so that Application.Current, PhoneApplicationService.Current and
        /// isolated storage exist for the helpers. The culture is set to invariant because the
        /// expected strings, such as "1,024.00 B" and "12/13/2026 14:35", assume invariant
        /// separators and date order.
        /// </summary>
        public RuleTests()
        {
            PhoneHost.Launch<App>();
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void MakeStepKeepsShownAgesOnYesAndTheRestOnNo()
        {
            var model = new MainPageModel();
            model.InitData();
            // After the first "no" step, all ages 1 to 70 are still candidates and a new set is
            // shown.
            model.MakeStep(false);
            var shown = model.SelectedNumbers.ToList();
            Assert.Equal(Enumerable.Range(1, 70), model.AvailableNumbers);
            Assert.Equal(model.NumbersToShow, shown.Count);
            // The ages shown must have no duplicates and be in ascending order.
            Assert.Equal(shown.Distinct().OrderBy(n => n), shown);
            Assert.Subset(model.AvailableNumbers.ToHashSet(), shown.ToHashSet());

            // A "yes" answer narrows the candidates to exactly the ages that were shown.
            model.MakeStep(true);
            Assert.Equal(shown, model.AvailableNumbers);
            var shownOfThose = model.SelectedNumbers.ToList();
            // The next set is half of the remaining candidates, rounded down by integer division.
            Assert.Equal(shown.Count / 2, shownOfThose.Count);

            model.MakeStep(false);
            // A "no" answer removes the shown ages and keeps the rest.
            Assert.Equal(shown.Except(shownOfThose), model.AvailableNumbers);

            // With one candidate and nothing shown, a "no" removes nothing, and half of one is
            // zero, so no ages are shown and 42 is the result.
            model.AvailableNumbers = new[] { 42 }.ToObservableCollection();
            model.SelectedNumbers.Clear();
            model.MakeStep(false);
            Assert.Equal(new[] { 42 }, model.AvailableNumbers);
            Assert.Empty(model.SelectedNumbers);
        }

        [Fact]
        public void StateUtilsReadsStateThenIsoStorageThenDefault()
        {
            var state = PhoneApplicationService.Current.State;
            var iso = IsolatedStorageSettings.ApplicationSettings;
            state["key"] = "state";
            iso["key"] = "iso";
            Assert.Equal("state", StateUtils.GetState("key", "default"));
            Assert.Equal("iso", StateUtils.GetStateFromIsoStorage("key", "default"));

            // A null in page state counts as missing, so GetState falls through to isolated
            // storage.
            state["key"] = null;
            Assert.Equal("iso", StateUtils.GetState("key", "default"));

            iso["key"] = null;
            // When both stores hold null, the default is returned.
            Assert.Equal("default", StateUtils.GetState("key", "default"));
            state["key"] = "state";
            // GetStateFromIsoStorage ignores page state completely.
            Assert.Equal("default", StateUtils.GetStateFromIsoStorage("key", "default"));
        }

        [Fact]
        public void RemoveFromIsoStorageLeavesNullAndAddsNoKey()
        {
            var iso = IsolatedStorageSettings.ApplicationSettings;
            iso["kept"] = 5;
            // Removing a key leaves it in storage with a null value, and removing a missing key
            // does not create it.
            StateUtils.RemoveFromIsoStorage("kept");
            StateUtils.RemoveFromIsoStorage("missing");
            Assert.True(iso.ContainsKey("kept"));
            Assert.Null(iso["kept"]);
            Assert.False(iso.ContainsKey("missing"));
        }

        [Fact]
        public void ConvertersMapTheirValues()
        {
            var visibility = new BoolToVisibilityConverter();
            Assert.Equal(Visibility.Visible, visibility.Convert(true, null, null, null));
            Assert.Equal(Visibility.Collapsed, visibility.Convert(false, null, null, null));
            // The "Reverse" parameter is matched without regard to case and flips the mapping.
            Assert.Equal(Visibility.Collapsed, visibility.Convert(true, null, "Reverse", null));
            Assert.Equal(Visibility.Visible, visibility.Convert(false, null, "reverse", null));

            Assert.Equal(false, new NotBoolConverter().Convert(true, null, null, null));

            var format = new StringFormatConverter();
            // "ToUpper" is treated as a command, any other parameter is used as a format string,
            // and a null parameter returns the value unchanged, still an int.
            Assert.Equal("AGE", format.Convert("age", null, "ToUpper", null));
            Assert.Equal("Step 3", format.Convert(3, null, "Step {0}", null));
            Assert.Equal(3, format.Convert(3, null, null, null));

            Assert.Equal("12/13/2026 14:35", new DateHourMinuteConverter().Convert(new DateTime(2026, 12, 13, 14, 35, 0), null, null, null));
        }

        [Fact]
        public void FileSizeFormatUsesKilobytesAboveOneKilobyteAndFallsBackOtherwise()
        {
            var provider = new FileSizeFormatProvider();
            // 10000 / 1024 = 9.765625, which shows as 9.77 with two decimals by default, or as 10
            // with "fs0".
            Assert.Equal("9.77Kb", string.Format(provider, "{0:fs}", 10000));
            Assert.Equal("10Kb", string.Format(provider, "{0:fs0}", 10000));
            // 1024 is not above one kilobyte, so it is shown in bytes.
            Assert.Equal("1,024.00 B", string.Format(provider, "{0:fs}", 1024));
            Assert.Equal("10,000.0", string.Format(provider, "{0:N1}", 10000));
            // Formats other than "fs", and non-numeric arguments, pass through to ordinary
            // formatting.
            Assert.Equal("10000", string.Format(provider, "{0:fs}", "10000"));
        }

        [Fact]
        public void ObservableCollectionExtensionsKeepOrderAndAppend()
        {
            var collection = new[] { 3, 1, 2 }.ToObservableCollection();
            Assert.Equal(new[] { 3, 1, 2 }, collection);
            // Items are appended in source order, and duplicates such as 1 are kept.
            new[] { 1, 4 }.AddToObservableCollection(collection);
            Assert.Equal(new[] { 3, 1, 2, 1, 4 }, collection);
        }
    }
}
