namespace A;

internal sealed class SongBpm
{
    internal static int Of(NL song)
    {
        return song.BPM;
    }
}
