namespace A;

internal sealed class SongLanguage
{
    internal static string Of(NL a)
    {
        return a.Language;
    }
}
