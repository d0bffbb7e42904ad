namespace A;
using MelveDex;
using MelveDex.EVRPlayer;

internal sealed class WV
{
    internal static void CB(VIPplayer a)
    {
        a.MicEffect.AddRange(a.pl.FindAll(effect => effect.Type == EffectType.MicEffect).ConvertAll(effect => effect.Effect));
    }
}
