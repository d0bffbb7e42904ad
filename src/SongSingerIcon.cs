namespace A;

internal sealed class SongSingerIcon
{
    internal static string Of(SongInfo song)
    {
        return song.SingerIcon;
    }
}
