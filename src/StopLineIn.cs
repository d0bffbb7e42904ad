namespace A;
using MelveDex.EVRPlayer;

internal sealed class StopLineIn
{
    internal static void Run(VIPplayer player)
    {
        player.LineInStop();
    }
}
