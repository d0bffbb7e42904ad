namespace A;

internal sealed class RNB
{
    internal static void AB(NL a, int b)
    {
        a.SongNum = b;
    }
}
