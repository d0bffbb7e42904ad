namespace A;
using MelveDex.EVRPlayer;

internal sealed class OpenPlayerFile
{
    internal static int Run(VIPplayer player)
    {
        return player.OpenFile();
    }
}
