namespace A;
using MelveDex.EVRPlayer;

internal sealed class ApplyPlayerTone
{
    internal static void Run(VIPplayer player)
    {
        player.ApplyTone();
    }
}
