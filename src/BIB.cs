namespace A;
using MelveDex.EVRPlayer;

internal sealed class BIB
{
    internal static void AB(VIPplayer a, PlayerEventHandler b)
    {
        a.PlayStarted += b;
    }
}
