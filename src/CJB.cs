namespace A;
using MelveDex.EVRPlayer;

internal sealed class CJB
{
    internal static void AB(VIPplayer a)
    {
        a.LineInStop();
    }
}
