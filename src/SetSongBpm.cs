namespace A;

internal sealed class SetSongBpm
{
    internal static void Run(NL song, int value)
    {
        song.BPM = value;
    }
}
