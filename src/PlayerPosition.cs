namespace A;
using MelveDex.EVRPlayer;

internal sealed class PlayerPosition
{
    internal static long Of(VIPplayer player)
    {
        return player.Position;
    }
}
