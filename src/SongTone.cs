namespace A;

internal sealed class SongTone
{
    internal static string Of(NL song)
    {
        return song.Tone;
    }
}
