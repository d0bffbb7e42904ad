namespace A;
using MediaFoundation.EVR;
using MediaFoundation.Misc;

internal sealed class UZ
{
    internal static int AB(IMFVideoDisplayControl a, MFVideoNormalizedRect b, MFRect c)
    {
        return a.SetVideoPosition(b, c);
    }
}
