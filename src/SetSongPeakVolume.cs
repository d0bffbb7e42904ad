namespace A;

internal sealed class SetSongPeakVolume
{
    internal static void Run(NL a, float b)
    {
        a.PeakVolume = b;
    }
}
