namespace A;

internal sealed class QIB
{
    internal static void AB(SongInfo a, string b)
    {
        a.SongTitle = b;
    }
}
