namespace A;

internal sealed class XGB
{
    internal static void AB(LyricWord a)
    {
        a.Dispose();
    }
}
