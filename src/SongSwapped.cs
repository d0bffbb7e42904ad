namespace A;

internal sealed class SongSwapped
{
    internal static bool Of(SongInfo song)
    {
        return song.Swapped;
    }
}
