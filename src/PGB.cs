namespace A;

internal sealed class PGB
{
    internal static string AB(NL a)
    {
        return a.SongTitle;
    }
}
