namespace A;

internal sealed class SongLanguage
{
    internal static string Of(NL song)
    {
        return song.Language;
    }
}
