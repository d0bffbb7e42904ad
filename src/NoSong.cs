namespace A;

// no song (the "not found yet" value of the next-song search)
internal sealed class NoSong
{
    internal static SongInfo Value;
}
