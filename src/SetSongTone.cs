namespace A;

internal sealed class SetSongTone
{
    internal static void Run(NL song, string value)
    {
        song.Tone = value;
    }
}
