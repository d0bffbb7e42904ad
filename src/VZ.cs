namespace A;
using MediaFoundation.Misc;

internal sealed class VZ
{
    internal static MFRect AB(int a, int b, int c, int d)
    {
        return new MFRect(a, b, c, d);
    }
}
