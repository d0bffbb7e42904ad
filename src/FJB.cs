namespace A;
using MelveDex.EVRPlayer;

internal sealed class FJB
{
    internal static long AB(VIPplayer a)
    {
        return a.Position;
    }
}
