namespace A;

internal sealed class SIB
{
    internal static string AB(SongInfo a)
    {
        return a.Classified;
    }
}
