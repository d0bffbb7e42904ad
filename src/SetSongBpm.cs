namespace A;

internal sealed class SetSongBpm
{
    internal static void Run(NL a, int b)
    {
        a.BPM = b;
    }
}
