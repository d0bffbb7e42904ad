namespace A;

internal sealed class FHB
{
    internal static string AB(NL a)
    {
        return a.SongPath;
    }
}
