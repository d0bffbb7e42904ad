namespace A;

internal sealed class SongTone
{
    internal static string Of(NL a)
    {
        return a.Tone;
    }
}
