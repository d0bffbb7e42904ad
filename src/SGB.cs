namespace A;
using MelveDex.EVRPlayer;

internal sealed class SGB
{
    internal static string AB(VIPplayer a)
    {
        return a.GetAudioTrack();
    }
}
