namespace Seltator;
using System.Collections.Generic;

// One lyric line of an .lrc file: each word with the time (ms) it is sung at. The player window reads AB, the times,
// and bnf, the words; SingerStyle is the line's singer style (none in an .lrc file: the default colours).
internal sealed class ReadLrcData
{
    public List<long> TimeList;
    public List<string> WorldList;
    public string SingerStyle;
    public List<long> AB { get { return TimeList; } }
    public List<string> bnf { get { return WorldList; } }
}
