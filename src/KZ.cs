namespace A;
using MelveDex.EVRPlayer;

internal sealed class KZ
{
    internal static void CB(VIPplayer a)
    {
        a.ApplyTone();
    }
}
