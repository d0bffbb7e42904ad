namespace A;
using MelveDex.EVRPlayer;

internal sealed class XIB
{
    internal static void AB(VIPplayer a, GraphEventCallback b)
    {
        a.HandleGraphEvent(b);
    }
}
