namespace MelveDex;

// Where SongSorter takes a song's lyric XML from.
internal static class Player
{
    internal const int GetXmlServerFromWeb = 0;
    internal const int GetXmlLocalFromLocal = 1;
}
