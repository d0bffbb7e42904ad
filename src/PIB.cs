namespace A;

internal sealed class PIB
{
    internal static void AB(NL a, string b)
    {
        a.OnlineLyric = b;
    }
}
