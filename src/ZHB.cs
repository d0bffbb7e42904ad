namespace A;
using MelveDex.EVRPlayer;

// WDM kernel streaming: no ASIO driver, the player plays through the system's (WASAPI) output
internal sealed class ZHB
{
    internal static void AB(VIPplayer a)
    {
        a.Asiodriver = null;
    }
}
