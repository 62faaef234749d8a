// Stand-in for the Silverlight controls of the Windows Phone runtime (System.Windows.Controls): they hold
// their values and children; nothing is laid out or drawn.
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        /// <summary>
        /// This always succeeds and returns true, unlike Silverlight, where Focus returns false
        /// when the control cannot take focus, for example when it is not visible.
        /// </summary>
        public bool Focus()
        {
            FocusManager.FocusedElement = this;
            return true;
        }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }

        internal override IList<UIElement> VisualChildren => Content is UIElement element ? new[] { element } : Array.Empty<UIElement>();
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void OnClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
        public Brush Foreground { get; set; }
        public double FontSize { get; set; }
        public FontWeight FontWeight { get; set; }
    }

    public class TextBox : Control
    {
        public static readonly DependencyProperty TextProperty = new DependencyProperty();

        public string Text { get; set; } = "";
        public int SelectionStart { get; set; }
        public int SelectionLength { get; set; }
    }

    public class CheckBox : Primitives.ToggleButton
    {
    }

    public class ItemsControl : Control
    {
        private readonly ScrollViewer _scrollViewer = new ScrollViewer();

        internal override IList<UIElement> VisualChildren => new UIElement[] { _scrollViewer };
    }

    public class ListBox : ItemsControl
    {
        public static readonly DependencyProperty SelectedIndexProperty = new DependencyProperty();

        public int SelectedIndex { get; set; } = -1;
    }

    public class ScrollViewer : ContentControl
    {
        public double VerticalOffset { get; private set; }

        /// <summary>
        /// The offset is stored exactly as given, whereas Silverlight limits it to the scrollable
        /// range and applies it on the next layout pass.
        /// </summary>
        public void ScrollToVerticalOffset(double offset)
        {
            VerticalOffset = offset;
        }
    }

    public class Panel : FrameworkElement
    {
        public Brush Background { get; set; }
        public List<UIElement> Children { get; } = new List<UIElement>();

        internal override IList<UIElement> VisualChildren => Children;
    }

    public class Grid : Panel
    {
    }

    public enum Orientation { Vertical, Horizontal }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty TopProperty = new DependencyProperty();
        public static readonly DependencyProperty LeftProperty = new DependencyProperty();
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ToggleButton : ContentControl
    {
        public static readonly DependencyProperty IsCheckedProperty = new DependencyProperty();

        public bool? IsChecked { get; set; } = false;
    }
}
