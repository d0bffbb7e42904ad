using MelveDex.EVRPlayer;

namespace A;

internal sealed class TY
{
    internal static void CB(VIPplayer a)
    {
        MelveDex.MediaControl.CloseMedia(a);
    }
}
