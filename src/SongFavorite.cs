namespace A;

internal sealed class SongFavorite
{
    internal static int Of(NL a)
    {
        return a.Favorite;
    }
}
