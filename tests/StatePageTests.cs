/*
 * Checks that a page built on StatefulPhoneApplicationPage gets its control state back after the
 * app is suspended and resumed. The page loads XAML that contains named controls of each kind it
 * keeps, then calls InitOrLoad in its constructor. The test sets text and selection, a check box,
 * list selection and scroll position, pivot index, items scroll position and focus. After Suspend,
 * Resume and Screen, it finds the controls again and compares their values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GuessMyAge.Model;
using Microsoft.Phone.Controls;
using Phone.Controls.Extensions;
using StandIn;
using Xunit;

namespace GuessMyAge.Tests
{
    /// <summary>A page built on StatefulPhoneApplicationPage with one control of each kind that it keeps.</summary>
    public class StatePage : StatefulPhoneApplicationPage
    {
        public StatePage()
        {
            Application.LoadComponent(this, new Uri("/GuessMyAge.Tests;component/StatePage.xaml", UriKind.Relative));
            // Runs in the constructor, so the page instance created after resume goes through it
            // as well.
            InitOrLoad<BaseModel>();
        }
    }

    public class StatePageTests
    {
        /// <summary>
        /// Looks up names on whatever page the root frame currently shows, so after resume it finds
        /// the controls of the rebuilt page.
        /// </summary>
        private static T Find<T>(string name)
        {
            return (T)((FrameworkElement)((App)Application.Current).RootFrame.Content).FindName(name);
        }

        [Fact]
        public void PageKeepsControlValuesScrollPositionsAndFocusAcrossSuspend()
        {
            PhoneHost.Launch<App>();
            Assert.True(((App)Application.Current).RootFrame.Navigate(new Uri("/GuessMyAge.Tests;component/StatePage.xaml", UriKind.Relative)));
            var text = Find<TextBox>("text");
            text.Text = "forty";
            text.SelectionStart = 1;
            text.SelectionLength = 2;
            Find<CheckBox>("check").IsChecked = true;
            Find<ListBox>("list").SelectedIndex = 3;
            Find<ListBox>("list").SetScrollPosition(40);
            Find<Pivot>("pivot").SelectedIndex = 2;
            Find<ItemsControl>("items").SetScrollPosition(7);
            Find<CheckBox>("check").Focus();

            PhoneHost.Suspend();
            PhoneHost.Resume();
            // Suspend and resume happen first, then Screen, before anything is read back.
            PhoneHost.Screen();

            // A different TextBox instance proves the page was rebuilt, so the values below must
            // come from saved state and not from surviving objects.
            Assert.NotSame(text, Find<TextBox>("text"));
            Assert.Equal(("forty", 1, 2), (Find<TextBox>("text").Text, Find<TextBox>("text").SelectionStart, Find<TextBox>("text").SelectionLength));
            Assert.True(Find<CheckBox>("check").IsChecked);
            Assert.Equal(3, Find<ListBox>("list").SelectedIndex);
            Assert.Equal(40, Find<ListBox>("list").GetScrollPosition());
            Assert.Equal(2, Find<Pivot>("pivot").SelectedIndex);
            Assert.Equal(7, Find<ItemsControl>("items").GetScrollPosition());
            // Focus must return to the same check box that had it before suspend.
            Assert.Same(Find<CheckBox>("check"), FocusManager.GetFocusedElement());
        }
    }
}
