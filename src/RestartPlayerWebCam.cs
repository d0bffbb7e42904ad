using MelveDex.EVRPlayer;

namespace A;

internal sealed class RestartPlayerWebCam
{
    internal static void Run(VIPplayer player)
    {
        player.RestartWebCam();
    }
}
