/*
 * Reads and sets a control's vertical scroll offset through the first ScrollViewer found among its
 * visual descendants. When none exists, for example before the template is applied, reading gives
 * -1 and setting does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Phone.Controls.Extensions
{

    public static class PhoneControlExtensions
    {
        public static double GetScrollPosition(this DependencyObject control)
        {
            ScrollViewer scrollViewer = FindScrollViewer(control);
            if (scrollViewer != null)
            {
                return scrollViewer.VerticalOffset;
            }

            return -1;
        }

        public static void SetScrollPosition(this DependencyObject control, double position)
        {
            ScrollViewer scrollViewer = FindScrollViewer(control);
            if (scrollViewer != null)
            {
                scrollViewer.ScrollToVerticalOffset(position);
            }
        }

        private static ScrollViewer FindScrollViewer(DependencyObject parent)
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is ScrollViewer)
                {
                    return (ScrollViewer)child;
                }

                // Depth-first: a child's whole subtree is searched before its next sibling, and
                // the starting element itself is never tested, only its descendants.
                ScrollViewer result = FindScrollViewer(child);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }
    }
}
