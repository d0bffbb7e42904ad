namespace A;

internal sealed class SetSongSwapped
{
    internal static void Run(NL song, bool value)
    {
        song.Swapped = value;
    }
}
