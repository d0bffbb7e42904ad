namespace A;

internal sealed class SetSongFavorite
{
    internal static void Run(NL a, int b)
    {
        a.Favorite = b;
    }
}
