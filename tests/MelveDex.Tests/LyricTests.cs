namespace MelveDex.Tests;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using A;
using Xunit;

// The player window's lyric data: the .lrc lines (Lrc, see LrcTests) laid out
// for the AO engine (AO.bnk), and the key worked out from the notes heard in a song (BF).
public class LyricTests
{
    private const string Song =
        "[ti:Title]\r\n[Opening]\r\n" +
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
    public void AoLaysEveryWordOutWithItsStartAndItsEnd()
    {
        string lyric = Write(Song);
        try
        {
            AO song = new AO("song.mp3", lyric);
            Assert.Equal("song.mp3", song.DefaultAudio.Name);
            Assert.Equal(2, song.bnk.Count);
            Assert.Equal(new[] { "↓", "Hel", "Hel", "lo", "lo", "world", "world", "" }, song.bnk[0].bnf);
            Assert.Equal(new long[] { 12034, 12050, 12050, 12060, 12060, 13010, 13010, 13960 }, song.bnk[0].AB);
            Assert.Equal(new[] { "Second", "line", "line", "" }, song.bnk[1].bnf);
            Assert.Equal(new long[] { 62003, 62050, 62050, 62097 }, song.bnk[1].AB);
        }
        finally
        {
            File.Delete(lyric);
        }
    }

    [Fact]
    public void AoOfASongWithoutLyricFileHasNoLines()
    {
        AO song = new AO("song.wma", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lrc"));
        Assert.Empty(song.bnk);
    }

    [Fact]
    public void BfFindsTheMajorKeyThatHoldsTheSungNotes()
    {
        Assert.Equal("G", BF.AB(new List<string> { "G3", "A3", "B3", "C4", "D4", "E4", "F#4", "G4", "D5", "B4" }));
        Assert.Equal("F", BF.AB(new List<string> { "F4", "A#4", "C5", "A4", "F5", "C-1" }));
        Assert.Equal(string.Empty, BF.AB(new List<string> { "X1" }));
        Assert.Equal(string.Empty, BF.AB(new List<string>()));
    }
}
