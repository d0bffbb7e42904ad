namespace A;

internal sealed class SetSongFavorite
{
    internal static void Run(SongInfo song, int value)
    {
        song.Favorite = value;
    }
}
