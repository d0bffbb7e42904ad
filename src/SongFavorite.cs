namespace A;

internal sealed class SongFavorite
{
    internal static int Of(SongInfo song)
    {
        return song.Favorite;
    }
}
