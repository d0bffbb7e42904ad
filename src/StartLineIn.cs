namespace A;
using MelveDex.EVRPlayer;

internal sealed class StartLineIn
{
    internal static void Run(VIPplayer a)
    {
        a.LineInStart();
    }
}
