namespace A;

internal sealed class FHB
{
    internal static string AB(SongInfo a)
    {
        return a.SongPath;
    }
}
