namespace A;

internal sealed class XGB
{
    internal static void AB(KK a)
    {
        a.Dispose();
    }
}
