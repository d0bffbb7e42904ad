namespace A;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

// The picture of an element as an ImageSource (the second screen shows the lyric and message areas through it):
// live (a drawing of the element that follows it) or, with snapshot, a bitmap of it as it is now.
internal sealed class ElementImage
{
    internal static ImageSource Of(FrameworkElement a, bool snapshot)
    {
        Rect area = new Rect(0, 0, Math.Max(1, a.ActualWidth), Math.Max(1, a.ActualHeight));
        if (snapshot)
        {
            RenderTargetBitmap bitmap = new RenderTargetBitmap((int)area.Width, (int)area.Height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(a);
            return bitmap;
        }
        return new DrawingImage(new GeometryDrawing(new VisualBrush(a), null, new RectangleGeometry(area)));
    }
}
