namespace A;
using MelveDex.EVRPlayer;

internal sealed class BZ
{
    internal static void CB(VIPplayer a)
    {
        a.Dispose();
    }
}
