namespace A;

internal sealed class PIB
{
    internal static void AB(SongInfo a, string b)
    {
        a.OnlineLyric = b;
    }
}
