namespace A;
using MelveDex.EVRPlayer;

internal sealed class FIB
{
    internal static long AB(VIPplayer a)
    {
        return a.Duration;
    }
}
