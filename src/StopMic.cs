namespace A;
using MelveDex.EVRPlayer;

internal sealed class StopMic
{
    internal static void Run(VIPplayer player)
    {
        player.MicStop();
    }
}
