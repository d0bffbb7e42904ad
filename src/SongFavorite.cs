namespace A;

internal sealed class SongFavorite
{
    internal static int Of(NL song)
    {
        return song.Favorite;
    }
}
