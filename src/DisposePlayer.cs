namespace A;
using MelveDex.EVRPlayer;

internal sealed class DisposePlayer
{
    internal static void Run(VIPplayer a)
    {
        a.Dispose();
    }
}
