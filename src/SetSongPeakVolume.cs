namespace A;

internal sealed class SetSongPeakVolume
{
    internal static void Run(SongInfo song, float value)
    {
        song.PeakVolume = value;
    }
}
