namespace A;
using MelveDex.EVRPlayer;

// WDM kernel streaming: no ASIO driver, the player plays through the system's (WASAPI) output
internal sealed class SelectNoAsioDriver
{
    internal static void Run(VIPplayer player)
    {
        player.Asiodriver = null;
    }
}
