namespace A;
using MelveDex.EVRPlayer;

internal sealed class HandlePlayerGraphEvent
{
    internal static void Run(VIPplayer a, GraphEventCallback b)
    {
        a.HandleGraphEvent(b);
    }
}
