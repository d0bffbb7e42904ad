namespace A;
using MelveDex.EVRPlayer;

internal sealed class PlayerPosition
{
    internal static long Of(VIPplayer a)
    {
        return a.Position;
    }
}
