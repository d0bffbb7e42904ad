namespace A;

internal sealed class SetSongSwapped
{
    internal static void Run(SongInfo song, bool value)
    {
        song.Swapped = value;
    }
}
