namespace A;
using MediaFoundation.Misc;

internal sealed class NewMFRect
{
    internal static MFRect Create(int left, int top, int right, int bottom)
    {
        return new MFRect(left, top, right, bottom);
    }
}
