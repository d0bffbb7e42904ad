namespace A;
using MediaFoundation.EVR;
using MediaFoundation.Misc;

internal sealed class SetEvrVideoPosition
{
    internal static int Run(IMFVideoDisplayControl a, MFVideoNormalizedRect b, MFRect c)
    {
        return a.SetVideoPosition(b, c);
    }
}
