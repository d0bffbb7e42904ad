namespace A;
using MelveDex.EVRPlayer;

internal sealed class DHB
{
    internal static int AB(VIPplayer a)
    {
        return a.OpenFile();
    }
}
