namespace A;

// The song information SongFile.ReadTags reads from the tags of a video file: number, title, author, singer, class.
internal sealed class ZN
{
    internal int bnh;
    internal string AB;
    internal string CB;
    internal string DB;
    internal string EB;
}
