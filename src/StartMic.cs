namespace A;
using MelveDex.EVRPlayer;

internal sealed class StartMic
{
    internal static void Run(VIPplayer player)
    {
        player.MicStart();
    }
}
