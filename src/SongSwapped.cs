namespace A;

internal sealed class SongSwapped
{
    internal static bool Of(NL song)
    {
        return song.Swapped;
    }
}
