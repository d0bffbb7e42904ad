namespace A;
using MelveDex.EVRPlayer;

internal sealed class CyclePlayerAudioTrack
{
    internal static void Run(VIPplayer player)
    {
        player.CycleAudioTrack();
    }
}
