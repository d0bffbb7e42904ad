namespace A;
using MelveDex.EVRPlayer;

internal sealed class StartPlayback
{
    internal static void Run(VIPplayer player)
    {
        player.Play();
    }
}
