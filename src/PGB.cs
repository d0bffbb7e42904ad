namespace A;

internal sealed class PGB
{
    internal static string AB(SongInfo a)
    {
        return a.SongTitle;
    }
}
