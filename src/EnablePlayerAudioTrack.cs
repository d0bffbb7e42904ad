namespace A;
using MelveDex.EVRPlayer;

internal sealed class EnablePlayerAudioTrack
{
    internal static void Run(VIPplayer a, int b)
    {
        a.StandardEnableAudioTrack(b);
    }
}
