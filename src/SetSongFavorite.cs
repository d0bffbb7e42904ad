namespace A;

internal sealed class SetSongFavorite
{
    internal static void Run(NL song, int value)
    {
        song.Favorite = value;
    }
}
