using MelveDex.EVRPlayer;

namespace A;

internal sealed class PZ
{
    internal static void CB(VIPplayer a)
    {
        a.RestartWebCam();
    }
}
