/*
 * Base page that puts a BaseModel-derived model into DataContext and keeps transient UI state
 * across navigation. On leaving, it walks the visual tree recursively and writes each TextBox,
 * CheckBox, ListBox, Pivot and ItemsControl's text, selection or scroll offset into the page State
 * dictionary under "Name.Property" keys. It also records the focused control's name and saves the
 * model. On returning in any mode but New, it reads the same keys back. Bound properties are
 * skipped, scroll restores wait for Loaded and focus waits for the next rendered frame.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;
using Collections.Generic.Extensions;
using FlurryWP7SDK.Models;
using GuessMyAge.Model;
using Microsoft.Phone.Controls;
using Phone.Controls.Extensions;

namespace GuessMyAge
{
    public class StatefulPhoneApplicationPage : PhoneApplicationPage
    {
        /// <summary>
        /// Set by InitOrLoad and saved in OnNavigatedFrom, so a subclass must call InitOrLoad
        /// before the page is left, or that save dereferences null.
        /// </summary>
        protected BaseModel _baseModel;
        private string _pageName;

        protected void InitOrLoad<T>() where T : BaseModel, new()
        {
            // Picks up a model stored under the type's full name, e.g. after returning to the
            // page; on null a fresh one is built and InitData fills its defaults.
            _baseModel = BaseModel.Load<T>();
            if (_baseModel == null)
            {
                _baseModel = new T();
                _baseModel.InitData();
            }

            DataContext = _baseModel;
        }

        #region Control State Management

        protected void SaveControlState(DependencyObject parent)
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                // The order matters: ListBox and Pivot are both ItemsControls, so they are tested
                // before ItemsControl to get their own selection handling rather than only a
                // scroll position.
                if (child is TextBox)
                {
                    SaveControlState((child as TextBox));
                }
                else if (child is CheckBox)
                {
                    SaveControlState((child as CheckBox));
                }
                else if (child is ListBox)
                {
                    SaveControlState((child as ListBox));
                }
                else if (child is Pivot)
                {
                    SaveControlState((child as Pivot));
                }
                else if (child is ItemsControl)
                {
                    SaveControlState((child as ItemsControl));
                }

                // Recursion runs even after a match, so named controls nested inside templates or
                // items are reached too.
                SaveControlState(child);
            }
        }

        protected void SaveControlState(TextBox textBox)
        {
            State[textBox.Name + ".Text"] = textBox.Text;
            State[textBox.Name + ".SelectionStart"] = textBox.SelectionStart;
            State[textBox.Name + ".SelectionLength"] = textBox.SelectionLength;
        }

        protected void SaveControlState(CheckBox checkBox)
        {
            State[checkBox.Name + ".IsChecked"] = checkBox.IsChecked;
        }

        protected void SaveControlState(ListBox listBox)
        {
            State[listBox.Name + ".SelectedIndex"] = listBox.SelectedIndex;
            // GetScrollPosition gives -1 when no ScrollViewer is found in the list's visual tree,
            // and that value is stored as it is.
            State[listBox.Name + ".ScrollPosition"] = listBox.GetScrollPosition();
        }

        protected void SaveControlState(Pivot pivot)
        {
            State[pivot.Name + ".SelectedIndex"] = pivot.SelectedIndex;
        }

        protected void SaveControlState(ItemsControl itemsControl)
        {
            State[itemsControl.Name + ".ScrollPosition"] = itemsControl.GetScrollPosition();
        }

        protected void SaveFocusState(FrameworkElement parent)
        {
            Control focusedControl = FocusManager.GetFocusedElement() as Control;
            if (focusedControl == null)
            {
                State["FocusedElementName"] = null;
                return;
            }
            // The name is kept only if it resolves in parent's name scope, so RestoreFocusState
            // can find the control again with FindName; otherwise null is stored and no focus is
            // restored.
            Control control = parent.FindName(focusedControl.Name) as Control;
            if (control == null)
            {
                State["FocusedElementName"] = null;
                return;
            }
            State["FocusedElementName"] = focusedControl.Name;
        }

        protected void RestoreControlState(DependencyObject parent)
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                // Mirrors the save walk in the same type order, so each control reads back exactly
                // the keys its save overload wrote.
                if (child is TextBox)
                {
                    RestoreControlState((child as TextBox), "");
                }
                else if (child is CheckBox)
                {
                    RestoreControlState((child as CheckBox), false);
                }
                else if (child is ListBox)
                {
                    RestoreControlState((child as ListBox));
                }
                else if (child is Pivot)
                {
                    RestoreControlState((child as Pivot));
                }
                else if (child is ItemsControl)
                {
                    RestoreControlState((child as ItemsControl));
                }

                RestoreControlState(child);
            }
        }

        // Note: Bound UI controls will automatically restore the correct values.
        // In these cases, the second parameter will be ignored. All other values
        // will use the second parameter as a default value

        protected void RestoreControlState(TextBox textBox, string defaultValue = "")
        {
            if (textBox.GetBindingExpression(TextBox.TextProperty) == null)
            {
                textBox.Text = TryGetValue(textBox.Name + ".Text", defaultValue);
            }
            // The default caret sits at the end of the text already restored above, so with
            // nothing saved the caret goes to the end and nothing is selected.
            textBox.SelectionStart = TryGetValue(textBox.Name + ".SelectionStart", textBox.Text.Length);
            textBox.SelectionLength = TryGetValue(textBox.Name + ".SelectionLength", 0);
        }

        protected void RestoreControlState(CheckBox checkBox, bool defaultValue = false)
        {
            if (checkBox.GetBindingExpression(ToggleButton.IsCheckedProperty) == null)
            {
                checkBox.IsChecked = TryGetValue(checkBox.Name + ".IsChecked", defaultValue);
            }
        }

        protected void RestoreControlState(ListBox listBox)
        {
            // Deferred to Loaded because SetScrollPosition needs the ScrollViewer from the list's
            // template, which is not in the visual tree earlier, and would otherwise do nothing.
            listBox.Loaded += ListBox_Loaded;
        }

        void ListBox_Loaded(object sender, RoutedEventArgs e)
        {
            ListBox listBox = sender as ListBox;

            if (listBox.GetBindingExpression(ListBox.SelectedIndexProperty) == null)
            {
                listBox.SelectedIndex = TryGetValue(listBox.Name + ".SelectedIndex", 0);
            }
            

            // A default of 0.0 scrolls to the top when nothing was saved.
            listBox.SetScrollPosition(TryGetValue(listBox.Name + ".ScrollPosition", 0.0));
            
            // One-shot: unsubscribing keeps later Loaded events, e.g. on re-adding the list to the
            // tree, from reapplying old values.
            listBox.Loaded -= ListBox_Loaded;
        }

        protected void RestoreControlState(Pivot pivot)
        {
            if (pivot.GetBindingExpression(Pivot.SelectedIndexProperty) == null)
            {
                pivot.SelectedIndex = TryGetValue(pivot.Name + ".SelectedIndex", 0);
            }
        }

        protected void RestoreControlState(ItemsControl itemsControl)
        {
            itemsControl.Loaded += ItemsControl_Loaded;
        }

        void ItemsControl_Loaded(object sender, RoutedEventArgs e)
        {
            ItemsControl itemsControl = sender as ItemsControl;

            itemsControl.SetScrollPosition(TryGetValue(itemsControl.Name + ".ScrollPosition", 0.0));
            
            itemsControl.Loaded -= ItemsControl_Loaded;
        }

        protected void RestoreFocusState(FrameworkElement parent)
        {
            string focusedElementName = TryGetValue<string>("FocusedElementName", null);

            if (!string.IsNullOrEmpty(focusedElementName))
            {
                Control focusedControl = parent.FindName(focusedElementName) as Control;
                if (focusedControl != null)
                {
                    // Focus is deferred until the next rendered frame, after the restored page has
                    // been laid out.
                    ScheduleOnNextRender(new Action( () =>
                        {
                            focusedControl.Focus();
                        })
                    );
                }
            }
        }

        /// <summary>
        /// Missing keys and stored nulls both yield the default. A stored value of another type
        /// makes the unboxing cast throw, e.g. a double read as int.
        /// </summary>
        private T TryGetValue<T>(string name, T defaultValue)
        {
            return State.ContainsKey(name) && (State[name] != null)
                            ? (T)State[name]
                            : defaultValue;
        }

        #endregion

        #region Deferred Actions

        private void ScheduleOnNextRender(Action action)
        {
            // Only the first action of a batch subscribes to Rendering; later ones just join the
            // list, so the handler is attached once per batch.
            if (workItems == null)
            {
                workItems = new List<Action>();
                CompositionTarget.Rendering += DoWorkOnRender;
            }
            workItems.Add(action);
        }

        private List<Action> workItems = null;
        private void DoWorkOnRender(object sender, EventArgs args)
        {
            // Unsubscribing first makes each subscription run at most once.
            CompositionTarget.Rendering -= DoWorkOnRender;

            // copy work items to temp and null work items (in case one of
            // the actions schedules new work items)
            List<Action> temp = workItems;
            workItems = null;

            foreach (Action action in temp)
            {
                // Each action runs even if an earlier one throws; its exceptions are discarded.
                try { action(); }
                catch { }
            }
        }


        #endregion

        #region Page Life cycle

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // The page URI is the analytics event name. The same name ends the timed event in
            // OnNavigatedFrom, where the frame's source already names the next page.
            _pageName = (((App)Application.Current).RootFrame.CurrentSource).ToString();
            FlurryWP7SDK.Api.LogEvent(_pageName, new List<Parameter>(), true);

            // On a new page, the state dictionary will be
            // populated from the PageState. So there's no 
            // need to deserialize the visual state on a
            // new page.

            if (e.NavigationMode != NavigationMode.New)
            {
                RestoreControlState(this);
                RestoreFocusState(this);
            }
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            FlurryWP7SDK.Api.EndTimedEvent(_pageName, new List<Parameter>());

            SaveControlState(this);
            SaveFocusState(this);
            // The false flag matches what App passes when saving on deactivation.
            _baseModel.Save(false);
        }

        #endregion
    }
}
