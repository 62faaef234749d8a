// Stand-in for the Silverlight media types of the Windows Phone runtime (System.Windows.Media): the
// visual tree walk and the render tick; brushes and images are plain holders, nothing is drawn.
using System;

namespace System.Windows.Media
{
    public static class VisualTreeHelper
    {
        public static int GetChildrenCount(DependencyObject reference)
        {
            return reference is UIElement element ? element.VisualChildren.Count : 0;
        }

        public static DependencyObject GetChild(DependencyObject reference, int childIndex)
        {
            return ((UIElement)reference).VisualChildren[childIndex];
        }
    }

    public static class CompositionTarget
    {
        /// <summary>Raised once each time the host shows the screen.</summary>
        public static event EventHandler Rendering;

        internal static void OnRendering()
        {
            Rendering?.Invoke(null, EventArgs.Empty);
        }
    }

    public class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    public class ImageBrush : Brush
    {
        public ImageSource ImageSource { get; set; }
    }

    public class ImageSource
    {
    }

    public struct Color
    {
        public byte A, R, G, B;
    }

    public static class Colors
    {
        public static Color Black => new Color { A = 255 };
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public Uri UriSource { get; set; }
    }
}
