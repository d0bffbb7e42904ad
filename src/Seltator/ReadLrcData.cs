namespace Seltator;
using System.Collections.Generic;

// One lyric line of an .lrc file: each word with the time (ms) it is sung at. The player window knows it as YN:
// AB the times, bnf the words, bng the line's singer style (none in an .lrc file: the default colours).
internal sealed class ReadLrcData
{
    public List<long> TimeList;
    public List<string> WorldList;
    public string bng;
    public List<long> AB { get { return TimeList; } }
    public List<string> bnf { get { return WorldList; } }
}
