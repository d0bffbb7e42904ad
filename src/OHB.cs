namespace A;

internal sealed class OHB
{
    internal static string AB(SongInfo a)
    {
        return a.Author;
    }
}
