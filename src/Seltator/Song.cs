namespace Seltator;

// The song info of a word-timed lyric song (its XML info file): names, folders, count and language code.
internal struct Song
{
    public string ServerPathFoldername;
    public string LocalPathFoldername;
    public string Name;
    public string Artist;
    public string Lyricist;
    public string Genre;
    public bool IsWeb;
    public int Dbcount;
    public string SName;
}
