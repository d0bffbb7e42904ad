namespace A;

internal sealed class SongLanguage
{
    internal static string Of(SongInfo song)
    {
        return song.Language;
    }
}
