namespace A;

internal sealed class SetSongAuthor
{
    internal static void Run(NL song, string value)
    {
        song.Author = value;
    }
}
