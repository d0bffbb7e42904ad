namespace A;

internal sealed class QGB
{
    internal static int AB(SongInfo a)
    {
        return a.SongNum;
    }
}
