namespace A;
using MelveDex.EVRPlayer;

internal sealed class RW
{
    internal static void CB(VIPplayer a)
    {
        a.MicEffect.Clear();
    }
}
