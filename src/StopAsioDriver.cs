namespace A;
using MelveDex.EVRPlayer;

internal sealed class StopAsioDriver
{
    internal static void Run(VIPplayer player)
    {
        player.Asiodriver?.Stop();
    }
}
