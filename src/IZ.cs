namespace A;
using MelveDex.EVRPlayer;

internal sealed class IZ
{
    internal static void CB(VIPplayer a, string b)
    {
        a.SetAudioTrack(b);
    }
}
