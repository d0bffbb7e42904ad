namespace A;

internal sealed class SetMarqueeLeft
{
    internal static void Run(BG a, double b)
    {
        a.CanvasLeft = b;
    }
}
