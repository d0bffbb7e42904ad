namespace A;
using MelveDex.EVRPlayer;

internal sealed class LY
{
    internal static void CB(VIPplayer a)
    {
        a.StopRecord();
    }
}
