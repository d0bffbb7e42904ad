namespace A;

internal sealed class SHB
{
    internal static void AB(BG a, double b)
    {
        a.CanvasLeft = b;
    }
}
