namespace A;
using MelveDex.EVRPlayer;

internal sealed class StopMic
{
    internal static void Run(VIPplayer a)
    {
        a.MicStop();
    }
}
