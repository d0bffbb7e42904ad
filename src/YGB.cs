namespace A;

internal sealed class YGB
{
    internal static long AB(KK a)
    {
        return a.Time;
    }
}
