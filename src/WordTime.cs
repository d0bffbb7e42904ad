namespace A;

internal sealed class WordTime
{
    internal static long Of(KK a)
    {
        return a.Time;
    }
}
