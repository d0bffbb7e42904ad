namespace A;

internal sealed class QGB
{
    internal static int AB(NL a)
    {
        return a.SongNum;
    }
}
