namespace A;
using MelveDex.EVRPlayer;

internal sealed class AJB
{
    internal static void AB(VIPplayer a)
    {
        a.MicStop();
    }
}
