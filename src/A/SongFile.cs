namespace A;
using System.Collections.Generic;
using System.IO;
using Seltator;

// Song file reader: ReadTags reads the tags (ASF for .wmv) that give a scanned video file its catalogue entry.
// An instance is the song as the player window plays it: its audio file and its lyric Lines, read from the
// song's lyric file (the .lrc format of Seltator.Lrc) and laid out for the window's lyric engine
// (DisplaySongFileLines / UpdateSongFileLines):
// every word takes two entries, the word at the time it starts and the word that follows it at the time it ends.
internal sealed partial class SongFile
{
    internal FileInfo DefaultAudio;
    internal List<ReadLrcData> Lines = new List<ReadLrcData>();

    internal SongFile(string audioPath, string lyricPath)
    {
        DefaultAudio = new FileInfo(audioPath);
        if (!File.Exists(lyricPath))
        {
            return;
        }
        foreach (ReadLrcData line in new Lrc(lyricPath).axf)
        {
            ReadLrcData pairs = new ReadLrcData { TimeList = new List<long>(), WorldList = new List<string>(), SingerStyle = line.SingerStyle };
            int count = line.bnf.Count;
            for (int i = 0; i < count; i++)
            {
                long end = i + 1 < count ? line.AB[i + 1] : line.AB[i] + (count > 1 ? line.AB[i] - line.AB[i - 1] : 0);
                pairs.bnf.Add(line.bnf[i]);
                pairs.AB.Add(line.AB[i]);
                pairs.bnf.Add(i + 1 < count ? line.bnf[i + 1] : string.Empty);
                pairs.AB.Add(end);
            }
            Lines.Add(pairs);
        }
    }

    internal static ZN ReadTags(string path)
    {
        using (TagLib.File file = TagLib.File.Create(path))
        {
            ZN info = new ZN();
            info.bnh = (int)file.Tag.Track;
            info.AB = file.Tag.Title ?? string.Empty;
            info.CB = file.Tag.FirstComposer ?? string.Empty;
            info.DB = file.Tag.FirstPerformer ?? string.Empty;
            info.EB = file.Tag.FirstGenre ?? string.Empty;
            return info;
        }
    }
}
