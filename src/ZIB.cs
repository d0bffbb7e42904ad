namespace A;
using MelveDex.EVRPlayer;

internal sealed class ZIB
{
    internal static void AB(VIPplayer a)
    {
        a.MicStart();
    }
}
