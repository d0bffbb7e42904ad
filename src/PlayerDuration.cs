namespace A;
using MelveDex.EVRPlayer;

internal sealed class PlayerDuration
{
    internal static long Of(VIPplayer a)
    {
        return a.Duration;
    }
}
