namespace A;

internal sealed class SongBpm
{
    internal static int Of(NL a)
    {
        return a.BPM;
    }
}
