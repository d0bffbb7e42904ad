namespace A;

internal sealed class PHB
{
    internal static string AB(SongInfo a)
    {
        return a.Singer;
    }
}
