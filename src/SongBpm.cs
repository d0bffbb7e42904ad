namespace A;

internal sealed class SongBpm
{
    internal static int Of(SongInfo song)
    {
        return song.BPM;
    }
}
