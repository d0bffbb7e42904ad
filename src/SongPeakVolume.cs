namespace A;

internal sealed class SongPeakVolume
{
    internal static float Of(NL song)
    {
        return song.PeakVolume;
    }
}
