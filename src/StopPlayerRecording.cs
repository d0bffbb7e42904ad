namespace A;
using MelveDex.EVRPlayer;

internal sealed class StopPlayerRecording
{
    internal static void Run(VIPplayer player)
    {
        player.StopRecord();
    }
}
