namespace A;

internal sealed class SongSingerIcon
{
    internal static string Of(NL a)
    {
        return a.SingerIcon;
    }
}
