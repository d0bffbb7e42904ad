namespace A;

internal sealed class SongSwapped
{
    internal static bool Of(NL a)
    {
        return a.Swapped;
    }
}
