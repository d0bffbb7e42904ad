namespace A;

internal sealed class SetSongAuthor
{
    internal static void Run(SongInfo song, string value)
    {
        song.Author = value;
    }
}
