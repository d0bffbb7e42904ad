namespace A;
using MediaFoundation.EVR;
using MediaFoundation.Misc;

internal sealed class SetEvrVideoPosition
{
    internal static int Run(IMFVideoDisplayControl display, MFVideoNormalizedRect source, MFRect destination)
    {
        return display.SetVideoPosition(source, destination);
    }
}
