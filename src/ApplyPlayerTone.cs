namespace A;
using MelveDex.EVRPlayer;

internal sealed class ApplyPlayerTone
{
    internal static void Run(VIPplayer a)
    {
        a.ApplyTone();
    }
}
