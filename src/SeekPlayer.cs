namespace A;
using MelveDex.EVRPlayer;

internal sealed class SeekPlayer
{
    internal static void Run(VIPplayer a, long b)
    {
        a.DSSetPosition(b * 10000);
    }
}
