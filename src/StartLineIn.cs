namespace A;
using MelveDex.EVRPlayer;

internal sealed class StartLineIn
{
    internal static void Run(VIPplayer player)
    {
        player.LineInStart();
    }
}
