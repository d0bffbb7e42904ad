namespace A;
using MelveDex.EVRPlayer;

internal sealed class RW
{
    internal static void CB(VIPplayer a)
    {
        lock (a.MicEffect)
        {
            a.MicEffect.Clear();
        }
        lock (a.MusicEffect)
        {
            a.MusicEffect.Clear();
        }
    }
}
