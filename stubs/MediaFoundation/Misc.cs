// Stand-in for MediaFoundation.Misc of MediaFoundation.NET: the rectangles of the video display control,
// the bitmap header and property store types.
namespace MediaFoundation.Misc
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential)]
    public class MFRect
    {
        public int left;
        public int top;
        public int right;
        public int bottom;

        public MFRect(int l, int t, int r, int b)
        {
            left = l;
            top = t;
            right = r;
            bottom = b;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public class MFVideoNormalizedRect
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    public class BitmapInfoHeader
    {
    }

    public interface IPropertyStore
    {
    }
}
