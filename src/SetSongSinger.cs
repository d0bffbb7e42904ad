namespace A;

internal sealed class SetSongSinger
{
    internal static void Run(NL a, string b)
    {
        a.Singer = b;
    }
}
