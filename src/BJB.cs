namespace A;
using MelveDex.EVRPlayer;

internal sealed class BJB
{
    internal static void AB(VIPplayer a)
    {
        a.LineInStart();
    }
}
