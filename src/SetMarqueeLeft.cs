namespace A;

internal sealed class SetMarqueeLeft
{
    internal static void Run(PlayerWindow window, double value)
    {
        window.CanvasLeft = value;
    }
}
