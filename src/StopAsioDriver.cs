namespace A;
using MelveDex.EVRPlayer;

internal sealed class StopAsioDriver
{
    internal static void Run(VIPplayer a)
    {
        a.Asiodriver?.Stop();
    }
}
