namespace A;
using MelveDex.EVRPlayer;

internal sealed class EnablePlayerAudioTrack
{
    internal static void Run(VIPplayer player, int track)
    {
        player.StandardEnableAudioTrack(track);
    }
}
