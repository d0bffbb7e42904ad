namespace Seltator;
using System.Collections.Generic;

// One lyric line of a word-timed lyric XML file: its id and each word with the time (ms) it is sung at.
internal sealed class SongLine
{
    public string Id;
    public List<long> Times;
    public List<string> Words;
}
