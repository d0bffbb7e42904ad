namespace A;
using MelveDex.EVRPlayer;

internal sealed class JJB
{
    internal static void AB(VIPplayer a)
    {
        a.CycleAudioTrack();
    }
}
