namespace A;
using NAudio.Wave;

internal sealed class FW
{
    internal static float AB(VolumeEventArgs a)
    {
        return a.Left;
    }
}
