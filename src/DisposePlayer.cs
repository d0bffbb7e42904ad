namespace A;
using MelveDex.EVRPlayer;

internal sealed class DisposePlayer
{
    internal static void Run(VIPplayer player)
    {
        player.Dispose();
    }
}
