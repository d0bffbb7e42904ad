namespace A;

internal sealed class SongPeakVolume
{
    internal static float Of(SongInfo song)
    {
        return song.PeakVolume;
    }
}
