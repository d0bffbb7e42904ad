namespace A;
using MelveDex.EVRPlayer;

internal sealed class StartPlayback
{
    internal static void Run(VIPplayer a)
    {
        a.Play();
    }
}
