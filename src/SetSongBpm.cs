namespace A;

internal sealed class SetSongBpm
{
    internal static void Run(SongInfo song, int value)
    {
        song.BPM = value;
    }
}
