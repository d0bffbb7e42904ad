namespace A;
using MelveDex.EVRPlayer;

internal sealed class AddPlayStartedHandler
{
    internal static void Run(VIPplayer player, PlayerEventHandler handler)
    {
        player.PlayStarted += handler;
    }
}
