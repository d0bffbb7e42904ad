namespace A;
using MelveDex.EVRPlayer;

internal sealed class StartPlayerRecording
{
    internal static void Run(VIPplayer player)
    {
        player.StartRecord();
    }
}
