namespace A;
using MelveDex.EVRPlayer;

internal sealed class PlayerDuration
{
    internal static long Of(VIPplayer player)
    {
        return player.Duration;
    }
}
