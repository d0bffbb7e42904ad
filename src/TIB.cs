namespace A;

internal sealed class TIB
{
    internal static string AB(NL a)
    {
        return a.OnlineLyric;
    }
}
