namespace A;

internal sealed class SongPeakVolume
{
    internal static float Of(NL a)
    {
        return a.PeakVolume;
    }
}
