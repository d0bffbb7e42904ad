namespace MelveDex.Tests;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using A;
using Xunit;

public class CatalogueTests
{
    private static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
        Directory.CreateDirectory(folder);
        return folder;
    }

    // One catalogue row of 19 fields, in the order GM.JB writes them.
    private static string Row(int number, string title, string singer, string path, int favorite = 0, int plays = 0, string requester = "")
    {
        return number + "," + title + "," + singer + ",,Author " + number + ",Producer,"
            + path + ",.mp3,,C,120,zzzz," + favorite + ",False," + plays + ",,," + "0.5," + requester;
    }

    private static GM Load(string folder, params string[] rows)
    {
        File.WriteAllText(folder + "expandedList.txt", string.Join("\r\n", rows) + "\r\n", Encoding.Unicode);
        return new GM(folder, folder + "first.txt", folder + "second.txt");
    }

    private static List<int> Numbers(IEnumerable<NL> songs)
    {
        return songs.Select(song => song.SongNum).ToList();
    }

    [Fact]
    public void LoadsCatalogueAndQueueIncludingLegacyRows()
    {
        string folder = NewFolder();
        File.WriteAllText(folder + "unexpandedList.txt", Row(2, "Queued", "Someone", "/s/q.mp3", requester: "Anna") + "\r\n", Encoding.Unicode);
        GM gm = Load(folder, Row(1, "Hello World", "Ann & Bob", "/s/h.mp3", favorite: 1, plays: 3),
            "7,Old Song,Old Singer,Old Author,Old Producer,/s/o.cdg,.cdg,CDG,zzzz,1,4,,,0.25");

        Assert.Equal(2, gm.get_AB());
        NL song = gm.deg(0);
        Assert.Equal(("Hello World", "Ann & Bob", "/s/h.mp3", 120, 1, 3, 0.5f), (song.SongTitle, song.Singer, song.SongPath, song.BPM, song.Favorite, song.bfd, song.PeakVolume));
        Assert.Equal("hw", song.beu);
        NL legacy = gm.AB(7);
        Assert.Equal(("Old Song", "Old Author", ".cdg", -1, 1, false, 4), (legacy.SongTitle, legacy.Author, legacy.Type, legacy.BPM, legacy.Favorite, legacy.Swapped, legacy.bfd));
        Assert.Equal("Anna", gm.AB(2, "Anna").Requester);
        gm.IB();
        Assert.Equal(new List<int> { 2 }, Numbers(gm.ReservedOutlists));
    }
}
