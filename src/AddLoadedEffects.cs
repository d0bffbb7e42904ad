namespace A;
using MelveDex;
using MelveDex.EVRPlayer;

internal sealed class AddLoadedEffects
{
    internal static void Run(VIPplayer a)
    {
        lock (a.MicEffect)
        {
            a.MicEffect.AddRange(a.pl.FindAll(effect => effect.Type == EffectType.MicEffect).ConvertAll(effect => effect.Effect));
        }
        lock (a.MusicEffect)
        {
            a.MusicEffect.AddRange(a.pl.FindAll(effect => effect.Type == EffectType.MusicEffect).ConvertAll(effect => effect.Effect));
        }
    }
}
