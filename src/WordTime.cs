namespace A;

internal sealed class WordTime
{
    internal static long Of(KK word)
    {
        return word.Time;
    }
}
