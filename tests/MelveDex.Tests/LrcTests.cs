namespace MelveDex.Tests;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Seltator;
using Xunit;

public class LrcTests
{
    private const string Song =
        "[ti:月亮代表我的心]\r\n[ar:邓丽君]\r\n[al:Album]\r\n[by:Editor]\r\n[Opening]\r\n" +
        "[00:12:34]/\r\n" +
        "[00:12:50]Hel<001260，lo<001310，world\r\n" +
        "[01:02:03]Second<010250，line\r\n";

    private static string Write(string text)
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lrc");
        File.WriteAllText(path, text, Encoding.Unicode);
        return path;
    }

    [Fact]
    public void ReadLrcSplitsLinesIntoTimedWords()
    {
        string path = Write(Song);
        try
        {
            Lrc lrc = new Lrc(path);
            Assert.Equal(2, lrc.LrcDataList.Count);
            ReadLrcData first = lrc.LrcDataList[0];
            Assert.Equal(new[] { "↓", "Hel", "lo", "world" }, first.WorldList);
            Assert.Equal(new long[] { 12034, 12050, 12060, 13010 }, first.TimeList);
            Assert.Equal(new[] { "Second", "line" }, lrc.LrcDataList[1].WorldList);
            Assert.Equal(new long[] { 62003, 62050 }, lrc.LrcDataList[1].TimeList);
        }
        finally
        {
            File.Delete(path);
        }
        Assert.Empty(new Lrc(path).axf);
    }

    [Fact]
    public void ReadLrcAndLoadLrcPassOverEmptyLinesAndEmptyPieces()
    {
        string path = Write(Song.Replace("[ar:", "\r\n[ar:").Replace("，world", "，world>"));
        try
        {
            Lrc lrc = new Lrc(path);
            Assert.Equal(2, lrc.LrcDataList.Count);
            Assert.Equal(new[] { "↓", "Hel", "lo", "world" }, lrc.LrcDataList[0].WorldList);
            Assert.Equal("邓丽君", Lrc.LoadLrc(path).Artist);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void DisposeOfAnLrcWithoutLinesOrTwiceDoesNotThrow()
    {
        Lrc lrc = new Lrc();
        lrc.Dispose();
        lrc.Dispose();
    }

    [Fact]
    public void LoadLrcReadsTheHeaderAndDetectsChinese()
    {
        string path = Write(Song);
        try
        {
            LrcIni header = Lrc.LoadLrc(path);
            Assert.Equal("月亮代表我的心", header.Title);
            Assert.Equal("邓丽君", header.Artist);
            Assert.Equal("Album", header.Album);
            Assert.Equal("Editor", header.Editor);
            Assert.Equal(Path.GetFullPath(path), header.Filename);
            Assert.Equal("zhCN", header.LanguageCode);
            Assert.False(Lrc.IsAllChinese("Album"));
        }
        finally
        {
            File.Delete(path);
        }
    }

    // the same lines laid out for the player's lyric engine (SongFile.Lines), and the key found from the sung notes (SongKey)
    [Fact]
    public void SongFileLaysEveryWordOutWithItsStartAndItsEnd()
    {
        string lyric = Write(Song);
        try
        {
            A.SongFile song = new A.SongFile("song.mp3", lyric);
            Assert.Equal("song.mp3", song.DefaultAudio.Name);
            Assert.Equal(2, song.Lines.Count);
            Assert.Equal(new[] { "↓", "Hel", "Hel", "lo", "lo", "world", "world", "" }, song.Lines[0].bnf);
            Assert.Equal(new long[] { 12034, 12050, 12050, 12060, 12060, 13010, 13010, 13960 }, song.Lines[0].AB);
            Assert.Equal(new[] { "Second", "line", "line", "" }, song.Lines[1].bnf);
            Assert.Equal(new long[] { 62003, 62050, 62050, 62097 }, song.Lines[1].AB);
        }
        finally
        {
            File.Delete(lyric);
        }
    }

    [Fact]
    public void SongFileOfASongWithoutLyricFileHasNoLines()
    {
        A.SongFile song = new A.SongFile("song.wma", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lrc"));
        Assert.Empty(song.Lines);
    }

    [Fact]
    public void BfFindsTheMajorKeyThatHoldsTheSungNotes()
    {
        Assert.Equal("G", A.SongKey.Find(new List<string> { "G3", "A3", "B3", "C4", "D4", "E4", "F#4", "G4", "D5", "B4" }));
        Assert.Equal("F", A.SongKey.Find(new List<string> { "F4", "A#4", "C5", "A4", "F5", "C-1" }));
        Assert.Equal(string.Empty, A.SongKey.Find(new List<string> { "X1" }));
        Assert.Equal(string.Empty, A.SongKey.Find(new List<string>()));
    }
}
