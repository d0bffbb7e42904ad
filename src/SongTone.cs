namespace A;

internal sealed class SongTone
{
    internal static string Of(SongInfo song)
    {
        return song.Tone;
    }
}
