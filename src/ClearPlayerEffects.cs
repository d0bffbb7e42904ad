namespace A;
using MelveDex.EVRPlayer;

internal sealed class ClearPlayerEffects
{
    internal static void Run(VIPplayer a)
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
