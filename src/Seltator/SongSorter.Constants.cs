namespace Seltator;
using System.Net;

// The lyric XML vocabulary and the song-list servers SongSorter reads from (this machine).
internal sealed partial class SongSorter
{
    // <line id="1"><word time="00:12:345">word</word>...</line>
    private const string LineElement = "line";
    private const string WordElement = "word";
    private static readonly char[] TimeSeparator = { ':' };
    private const int MinuteFactor = 60000;
    private const int SecondFactor = 1000;

    // a line-break word, shown as the mark the .lrc reader uses for it
    private const string BlankWordMark = "/";
    private const string BlankWordText = "↓";

    private const string HttpListUrl = "http://localhost/songs/";
    private const string FtpListUrl = "ftp://localhost/songs/";
    private const string FtpDownloadMethod = WebRequestMethods.Ftp.DownloadFile;

    // language code of a song name, as the .lrc reader gives it
    private const string sname_svalue = "En";
    private const string sname_nvalue = "zhCN";
}
