namespace A;
using MelveDex.EVRPlayer;

internal sealed class HandlePlayerGraphEvent
{
    internal static void Run(VIPplayer player, GraphEventCallback callback)
    {
        player.HandleGraphEvent(callback);
    }
}
