namespace A;
using MelveDex.EVRPlayer;

internal sealed class RemovePlayStartedHandler
{
    internal static void Run(VIPplayer a, PlayerEventHandler b)
    {
        a.PlayStarted -= b;
    }
}
