namespace A;

internal sealed class QIB
{
    internal static void AB(NL a, string b)
    {
        a.SongTitle = b;
    }
}
