namespace A;

internal sealed class SetMarqueeLeft
{
    internal static void Run(BG window, double value)
    {
        window.CanvasLeft = value;
    }
}
