namespace A;
using MelveDex.EVRPlayer;

internal sealed class ClearPlayerEffects
{
    internal static void Run(VIPplayer player)
    {
        lock (player.MicEffect)
        {
            player.MicEffect.Clear();
        }
        lock (player.MusicEffect)
        {
            player.MusicEffect.Clear();
        }
    }
}
