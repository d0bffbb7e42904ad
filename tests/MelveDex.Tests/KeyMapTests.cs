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
        KeyMap saved = new KeyMap();
        saved.VolumeUp = 19; // Key.PageUp
        saved.Enter = 18; // Key.Space
        saved.SwapChannel = 101; // Key.F12
        saved.Save(folder);

        KeyMap loaded = new KeyMap();
        loaded.Load(folder);
        Assert.Equal(19, loaded.VolumeUp);
        Assert.Equal(18, loaded.Enter);
        Assert.Equal(101, loaded.SwapChannel);
        Assert.Equal(new KeyMap().VolumeDown, loaded.VolumeDown);
    }

    [Fact]
    public void WithoutAFileTheDefaultKeysStay()
    {
        KeyMap map = new KeyMap();
        map.Load(NewFolder());
        Assert.Equal(85, map.VolumeUp); // Key.Add
        Assert.Equal(87, map.VolumeDown); // Key.Subtract
        Assert.Equal(6, map.Enter); // Key.Return
    }

    [Fact]
    public void AnUnreadableLineKeepsItsDefaultAndTheOthersAreRead()
    {
        string folder = NewFolder();
        File.WriteAllLines(Path.Combine(folder, "keymap.txt"), new[] { "VolumeUp=Add", "ToneUp", "NextSong=85", "Unknown=90" });
        KeyMap map = new KeyMap();
        map.Load(folder);
        Assert.Equal(85, map.VolumeUp); // the default, Key.Add
        Assert.Equal(84, map.ToneUp); // the default, Key.Multiply
        Assert.Equal(85, map.NextSong);
    }
}
