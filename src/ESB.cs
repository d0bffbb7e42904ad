namespace A;
using MelveDex.EVRPlayer;

internal sealed class ESB
{
    internal static void AB(VIPplayer a, int b)
    {
        a.StandardEnableAudioTrack(b);
    }
}
