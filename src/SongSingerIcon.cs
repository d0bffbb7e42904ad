namespace A;

internal sealed class SongSingerIcon
{
    internal static string Of(NL song)
    {
        return song.SingerIcon;
    }
}
