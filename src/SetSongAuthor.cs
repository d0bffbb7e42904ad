namespace A;

internal sealed class SetSongAuthor
{
    internal static void Run(NL a, string b)
    {
        a.Author = b;
    }
}
