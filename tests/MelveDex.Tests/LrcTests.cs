namespace MelveDex.Tests;
using System;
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
            Assert.Equal("zhCN", header.codeString);
            Assert.False(Lrc.IsAllChinese("Album"));
        }
        finally
        {
            File.Delete(path);
        }
    }
}
