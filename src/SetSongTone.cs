namespace A;

internal sealed class SetSongTone
{
    internal static void Run(NL a, string b)
    {
        a.Tone = b;
    }
}
