namespace A;
using MelveDex.EVRPlayer;

internal sealed class RemovePlayStartedHandler
{
    internal static void Run(VIPplayer player, PlayerEventHandler handler)
    {
        player.PlayStarted -= handler;
    }
}
