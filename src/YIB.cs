namespace A;
using MelveDex.EVRPlayer;

internal sealed class YIB
{
    internal static void AB(VIPplayer a, bool b)
    {
        a.AutoVolume = b;
    }
}
