namespace A;

internal sealed class SetSongTone
{
    internal static void Run(SongInfo song, string value)
    {
        song.Tone = value;
    }
}
