namespace A;
using MelveDex.EVRPlayer;

internal sealed class FSB
{
    internal static void AB(VIPplayer a, long b)
    {
        a.DSSetPosition(b * 10000);
    }
}
