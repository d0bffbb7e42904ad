namespace A;
using MelveDex.EVRPlayer;

internal sealed class SeekPlayer
{
    internal static void Run(VIPplayer player, long milliseconds)
    {
        player.DSSetPosition(milliseconds * 10000);
    }
}
