namespace A;

internal sealed class NGB
{
    internal static string AB(SongInfo a)
    {
        return a.Type;
    }
}
