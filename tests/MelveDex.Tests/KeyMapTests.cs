namespace MelveDex.Tests;

using System.IO;
using A;
using Xunit;

public class KeyMapTests
{
    private static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        return folder;
    }

    [Fact]
    public void KeyMapIsSavedAndLoadedBack()
    {
        string folder = NewFolder();
        MG saved = new MG();
        saved.FB = 19; // Key.PageUp
        saved.aif = 18; // Key.Space
        saved.JB = 101; // Key.F12
        saved.CB(folder);

        MG loaded = new MG();
        loaded.AB(folder);
        Assert.Equal(19, loaded.FB);
        Assert.Equal(18, loaded.aif);
        Assert.Equal(101, loaded.JB);
        Assert.Equal(new MG().EB, loaded.EB);
    }

    [Fact]
    public void WithoutAFileTheDefaultKeysStay()
    {
        MG map = new MG();
        map.AB(NewFolder());
        Assert.Equal(85, map.FB); // Key.Add
        Assert.Equal(87, map.EB); // Key.Subtract
        Assert.Equal(6, map.aif); // Key.Return
    }

    [Fact]
    public void AnUnreadableLineKeepsItsDefaultAndTheOthersAreRead()
    {
        string folder = NewFolder();
        File.WriteAllLines(Path.Combine(folder, "keymap.txt"), new[] { "VolumeUp=Add", "ToneUp", "NextSong=85", "Unknown=90" });
        MG map = new MG();
        map.AB(folder);
        Assert.Equal(85, map.FB); // the default, Key.Add
        Assert.Equal(84, map.aig); // the default, Key.Multiply
        Assert.Equal(85, map.IB);
    }
}
