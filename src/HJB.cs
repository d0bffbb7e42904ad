namespace A;
using MelveDex.EVRPlayer;

internal sealed class HJB
{
    internal static void AB(VIPplayer a, PlayerEventHandler b)
    {
        a.PlayStarted -= b;
    }
}
