namespace A;
using MelveDex;
using MelveDex.EVRPlayer;

internal sealed class AddLoadedEffects
{
    internal static void Run(VIPplayer player)
    {
        lock (player.MicEffect)
        {
            player.MicEffect.AddRange(player.pl.FindAll(effect => effect.Type == EffectType.MicEffect).ConvertAll(effect => effect.Effect));
        }
        lock (player.MusicEffect)
        {
            player.MusicEffect.AddRange(player.pl.FindAll(effect => effect.Type == EffectType.MusicEffect).ConvertAll(effect => effect.Effect));
        }
    }
}
