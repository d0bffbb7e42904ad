namespace A;
using MelveDex.EVRPlayer;

internal sealed class FX
{
    internal static void CB(VIPplayer a)
    {
        a.Asiodriver?.Stop();
    }
}
