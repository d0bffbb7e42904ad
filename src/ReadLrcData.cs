namespace Seltator;
using System.Collections.Generic;

// One lyric line of an .lrc file: each word with the time (ms) it is sung at.
internal sealed class ReadLrcData
{
    public List<long> TimeList;
    public List<string> WorldList;
}
