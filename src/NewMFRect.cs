namespace A;
using MediaFoundation.Misc;

internal sealed class NewMFRect
{
    internal static MFRect Create(int a, int b, int c, int d)
    {
        return new MFRect(a, b, c, d);
    }
}
