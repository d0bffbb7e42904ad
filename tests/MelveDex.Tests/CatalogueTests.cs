namespace MelveDex.Tests;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Windows.Controls;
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

    // One catalogue row of 19 fields, in the order MusicState.SaveCatalog writes them.
    private static string Row(int number, string title, string singer, string path, int favorite = 0, int plays = 0, string requester = "")
    {
        return number + "," + title + "," + singer + ",,Author " + number + ",Producer,"
            + path + ",.mp3,,C,120,zzzz," + favorite + ",False," + plays + ",,," + "0.5," + requester;
    }

    private static MusicState Load(string folder, params string[] rows)
    {
        File.WriteAllText(folder + "expandedList.txt", string.Concat(rows.Select(row => row + Environment.NewLine)), Encoding.Unicode);
        return new MusicState(folder, folder + "first.txt", folder + "second.txt");
    }

    private static List<int> Numbers(IEnumerable<SongInfo> songs)
    {
        return songs.Select(song => song.SongNum).ToList();
    }

    [Fact]
    public void LoadsCatalogueAndQueueIncludingLegacyRows()
    {
        string folder = NewFolder();
        File.WriteAllText(folder + "unexpandedList.txt", Row(2, "Queued", "Someone", "/s/q.mp3", requester: "Anna") + "\r\n", Encoding.Unicode);
        MusicState gm = Load(folder, Row(1, "Hello World", "Ann & Bob", "/s/h.mp3", favorite: 1, plays: 3),
            "7,Old Song,Old Singer,Old Author,Old Producer,/s/o.cdg,.cdg,CDG,zzzz,1,4,,,0.25");

        Assert.Equal(2, gm.get_AB());
        SongInfo song = gm.SongAt(0);
        Assert.Equal(("Hello World", "Ann & Bob", "/s/h.mp3", 120, 1, 3, 0.5f), (song.SongTitle, song.Singer, song.SongPath, song.BPM, song.Favorite, song.bfd, song.PeakVolume));
        Assert.Equal("hw", song.beu);
        SongInfo legacy = gm.GetSong(7);
        Assert.Equal(("Old Song", "Old Author", ".cdg", -1, 1, false, 4), (legacy.SongTitle, legacy.Author, legacy.Type, legacy.BPM, legacy.Favorite, legacy.Swapped, legacy.bfd));
        Assert.Equal("Anna", gm.GetQueuedSong(2, "Anna").Requester);
        gm.ShowReservedList();
        Assert.Equal(new List<int> { 2 }, Numbers(gm.ReservedOutlists));
    }

    [Fact]
    public void SavesCatalogueWithBackupAndQueueAndLoadsThemBackUnchanged()
    {
        string folder = NewFolder();
        MusicState gm = Load(folder, Row(1, "Hello World", "Ann & Bob", "/s/h.mp3", favorite: 1, plays: 3), Row(2, "Second", "Sam", "/s/2.mp3"));
        string original = File.ReadAllText(folder + "expandedList.txt", Encoding.Unicode);
        gm.SongAt(1).Requester = "Anna";
        gm.bfn.Add(gm.SongAt(1));
        gm.SaveCatalog();
        gm.SaveQueue(folder);
        string saved = File.ReadAllText(folder + "expandedList.txt", Encoding.Unicode);
        Assert.Equal(original, File.ReadAllText(folder + "expandedList.txt_backup.txt", Encoding.Unicode));

        MusicState again = new MusicState(folder, string.Empty, string.Empty);
        again.SaveCatalog();
        Assert.Equal(saved, File.ReadAllText(folder + "expandedList.txt", Encoding.Unicode));
        Assert.Equal(original, saved);
        Assert.Equal((2, "Second", "Anna"), (again.bfn[0].SongNum, again.bfn[0].SongTitle, again.bfn[0].Requester));
    }

    // Under a culture with a decimal comma, and with a comma in a title, each saved row keeps its 19 fields.
    [Fact]
    public void SavesCommasInFieldsAndDecimalsUnderADecimalCommaCulture()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            string folder = NewFolder();
            MusicState gm = Load(folder, Row(1, "Hello World", "Ann", "/s/h.mp3"), "7,Old Song,Old Singer,Old Author,Old Producer,/s/o.cdg,.cdg,CDG,zzzz,1,4,,,0.25");
            gm.SongAt(0).SongTitle = "Hello, World";
            gm.bfn.Add(gm.SongAt(0));
            gm.SaveCatalog();
            gm.SaveQueue(folder);
            MusicState again = new MusicState(folder, string.Empty, string.Empty);
            Assert.Equal(("Hello, World", 0.5f, 0.25f), (again.GetSong(1).SongTitle, again.GetSong(1).PeakVolume, again.GetSong(7).PeakVolume));
            Assert.Equal(("Hello, World", 0.5f), (again.bfn[0].SongTitle, again.bfn[0].PeakVolume));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    // RecordStore keeps the score records in a.recs in the working folder, one "Key value" line per field.
    [Fact]
    public void SavesScoreRecordsAndReadsThemBackClosingATruncatedFile()
    {
        RecordStore store = new RecordStore();
        store.records.Add(new SongRecord { Name = "My Song", FolderPath = "C:/My Songs", PlayerScore = 7 });
        store.records.Add(new SongRecord { Name = "Other", PlayerScore = 9 });
        store.Save();
        RecordStore loaded = new RecordStore();
        loaded.Load();
        Assert.Equal(new[] { ("My Song", "C:/My Songs", 7), ("Other", string.Empty, 9) }, loaded.records.Select(record => (record.Name, record.FolderPath, record.PlayerScore)));

        File.WriteAllText("a.recs", "FileSize 1" + Environment.NewLine, Encoding.Unicode);
        new RecordStore().Load();
        new FileStream("a.recs", FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        File.Delete("a.recs");
    }

    [Fact]
    public void ScansAFolderAndAddsChosenFilesNumberingTheNewSongs()
    {
        string folder = NewFolder();
        Directory.CreateDirectory(folder + "songs/sub");
        foreach (string name in new[] { "songs/Zebra Song-Zed-01.mp3", "songs/Apple Tune-Amy-02.mp3", "songs/sub/Mid Day-Moe-03.mp3", "songs/notes.txt" })
        {
            File.WriteAllText(folder + name, "x");
        }
        MusicState gm = Load(folder, Row(5, "Existing", "Eve", "/s/e.mp3"));
        gm.ScanFolder(folder + "songs", folder, 0);
        Assert.Equal(new List<int> { 5, 6, 7, 8 }, Numbers(gm.lists));
        Assert.Equal(new[] { "Apple Tune", "Mid Day", "Zebra Song" }, gm.lists.Skip(1).Select(song => song.SongTitle));
        Assert.Equal(("Amy", ".mp3"), (gm.SongAt(1).Singer, gm.SongAt(1).Type));
        Assert.Equal(4, File.ReadAllLines(folder + "expandedList.txt", Encoding.Unicode).Length);

        string video = folder + "clip.wmv";
        File.WriteAllBytes(video, Convert.FromHexString("3026B2758E66CF11A6D900AA0062CE6C" + "6E00000000000000" + "02000000" + "0102"
            + "3326B2758E66CF11A6D900AA0062CE6C" + "2200000000000000" + "00000000000000000000"
            + "B503BF5F2EA9CF118EE300C00C205365" + "2E00000000000000" + "11D2D3ABBAA9CF118EE600C00C205365" + "0600" + "00000000"));
        using (TagLib.File file = TagLib.File.Create(video))
        {
            file.Tag.Title = "Video Song";
            file.Tag.Performers = new[] { "Vic" };
            file.Tag.Composers = new[] { "Val" };
            file.Tag.Genres = new[] { "Pop" };
            file.Save();
        }
        gm.AddFiles(new List<string> { "C:\\songs\\Blue Sky-Bea-04.mp3", video }, 2);
        Assert.Equal(new List<int> { 5, 6, 7, 8, 9, 10 }, Numbers(gm.lists));
        Assert.Equal(("Blue Sky", "Bea", ".mp3"), (gm.SongAt(4).SongTitle, gm.SongAt(4).Singer, gm.SongAt(4).Type));
        Assert.Equal(("Video Song", "Vic", "Val", "Pop"), (gm.SongAt(5).SongTitle, gm.SongAt(5).Singer, gm.SongAt(5).Author, gm.SongAt(5).Classified));
    }

    // Naming mode 1 titles a scanned file by its name without the extension; the tempo in an added file's last part is read without the extension.
    [Fact]
    public void TakesTitlesAndTemposFromTheNamesOfScannedAndAddedFiles()
    {
        string folder = NewFolder();
        Directory.CreateDirectory(folder + "songs");
        File.WriteAllText(folder + "songs/Mr. Song Title.mp3", "x");
        MusicState gm = Load(folder);
        gm.ScanFolder(folder + "songs", folder, 1);
        gm.AddFiles(new List<string> { "C:\\songs\\Blue Sky-Bea-Ann-120.mp3" }, 3);
        gm.AddFiles(new List<string> { "C:\\songs\\Rain-Dee-Eve-C-96.mp3" }, 1);
        Assert.Equal(new[] { ("Mr. Song Title", 0), ("Blue Sky", 120), ("Rain", 96) }, gm.lists.Select(song => (song.SongTitle, song.BPM)));
    }

    [Fact]
    public void ScansAFolderWithSkippedFilesFindingEachGoodFileOnce()
    {
        string folder = NewFolder();
        Directory.CreateDirectory(folder + "songs");
        foreach (string name in new[] { "Mid Song-Mo-03.mp3", "Lonely-Eve.mp3", "Zed Song-Gus-01.mp3", "Alpha Song-Al-02.mp3" })
        {
            File.WriteAllText(folder + "songs/" + name, "x");
        }
        File.WriteAllText(folder + "songs/Empty Song-Nobody-04.mp3", string.Empty);
        MusicState gm = Load(folder);
        gm.ScanFolder(folder + "songs", folder, 0);
        Assert.Equal(new[] { "Alpha Song", "Mid Song", "Zed Song" }, gm.lists.Select(song => song.SongTitle));
    }

    [Fact]
    public void SearchesByInitialsFieldsAndSpecialTokens()
    {
        string folder = NewFolder();
        MusicState gm = Load(folder, Row(2, "Hello World", "Ann", "/s/1.mp3"), Row(3, "Hello Again 2", "Bob", "/s/2.mp3"),
            Row(4, "Zoo", "Hello Kitty", "/s/3.mp3"), "0,Fresh,Fay,,,,/s/4.kar,#kar,,,0,*,0,False,0,,,0,",
            "5,Disc,Dee,,,,/s/5.cdg,.cdg,,,0,cdg,0,False,0,,,0,");
        List<int> Search(string text, int title, int singer, string type)
        {
            gm.DoSearch(text, title, singer, 0, 0, 0, type);
            return Numbers(gm.Outlists);
        }

        Assert.Equal(new List<int> { 2 }, Search("hw", 0, 0, string.Empty));
        Assert.Equal(new List<int> { 3 }, Search("Ha", 0, 0, string.Empty));
        Assert.Equal(new List<int> { 4, 2, 3 }, Search("hello", 1, 1, "+"));
        Assert.Equal(new List<int> { 2 }, Search("world", 1, 0, ".mp3"));
        Assert.Equal(new List<int> { 4 }, Search("z", 0, 0, string.Empty));
        Assert.Equal(5, Search(string.Empty, 0, 0, string.Empty).Count);
        gm.GetSong(3).Language = "nonlatin";
        Assert.Equal(new List<int> { 3 }, Search("nonlatin", 0, 0, string.Empty));
        Assert.Equal(new List<int> { 5 }, Search("cdg", 0, 0, string.Empty));
        Assert.Equal(new List<int> { 0 }, Search("new", 0, 0, string.Empty));
        Assert.Equal(new List<int> { 2, 3, 4, 5 }, Search("old", 0, 0, string.Empty));
        Assert.Equal(new List<int> { 0 }, Search("*", 0, 0, string.Empty));
        Assert.Equal(new List<int> { 2, 3, 4 }, Search("#.mp3", 0, 0, string.Empty));
    }

    private sealed class Column : DataGridColumn
    {
    }

    [Fact]
    public void SortsTheShownListByColumnAndReversesIt()
    {
        string folder = NewFolder();
        MusicState gm = Load(folder, Row(3, "Banana", "Cid", "/s/1.mp3"), Row(1, "Cherry", "Abe", "/s/2.mp3"), Row(2, "Apple", "Bo", "/s/3.mp3"));
        List<int> Sort(ListSortDirection direction, string header)
        {
            gm.SortSongs(direction, new Column { Header = header });
            return Numbers(gm.Outlists);
        }

        Assert.Equal(new List<int> { 1, 2, 3 }, Sort(ListSortDirection.Ascending, "Nr."));
        Assert.Equal(new List<int> { 3, 2, 1 }, Sort(ListSortDirection.Descending, "Nr."));
        Assert.Equal(new List<int> { 2, 3, 1 }, Sort(ListSortDirection.Ascending, "TITLE"));
        Assert.Equal(new List<int> { 1, 3, 2 }, Sort(ListSortDirection.Descending, "Title"));
        Assert.Equal(new List<int> { 1, 2, 3 }, Sort(ListSortDirection.Ascending, "Singer"));
        Assert.Equal(new List<int> { 3, 2, 1 }, Sort(ListSortDirection.Descending, "Singer"));
        Assert.Equal(new List<int> { 1, 2, 3 }, Sort(ListSortDirection.Ascending, "Author"));
        Assert.Equal(new List<int> { 3, 2, 1 }, Sort(ListSortDirection.Descending, "Author"));
        Assert.Equal(3, Sort(ListSortDirection.Ascending, "Type").Count);
        gm.ReverseSongs();
        Assert.Equal(new List<int> { 2, 3, 1 }, Sort(ListSortDirection.Ascending, "TITLE"));
        gm.ReverseSongs();
        Assert.Equal(new List<int> { 1, 3, 2 }, Numbers(gm.Outlists));
    }

    [Fact]
    public void MarksAndShowsFavouritesCountsPlaysAndShowsTheTopSongs()
    {
        string folder = NewFolder();
        MusicState gm = Load(folder, Row(1, "One", "A", "/s/1.mp3"), Row(2, "Two", "B", "/s/2.mp3", favorite: 1), Row(3, "Three", "C", "/s/3.mp3"));
        gm.AddFavorites(new List<int> { 3 });
        Assert.Equal(new List<int> { 2, 3 }, Numbers(gm.Outlists));
        gm.AddFavorite(1);
        gm.ShowFavoriteList();
        Assert.Equal(new List<int> { 1, 2, 3 }, Numbers(gm.Outlists));

        gm.MarkPlayed(1);
        gm.MarkPlayed(1);
        gm.MarkPlayed(3);
        gm.ShowTopSongs(1);
        Assert.Equal(new List<int> { 1 }, Numbers(gm.Outlists));
        gm.ShowTopSongs(5);
        Assert.Equal(new List<int> { 3, 1 }, Numbers(gm.Outlists));
    }

    [Fact]
    public void RenumbersFromTheShownListAndTogglesSwappedWithASave()
    {
        string folder = NewFolder();
        MusicState gm = Load(folder, Row(5, "One", "A", "/s/1.mp3"), Row(9, "Two", "B", "/s/2.mp3"), Row(7, "Three", "C", "/s/3.mp3"));
        gm.DoSearch(string.Empty, 0, 0, 0, 0, 0, string.Empty);
        gm.Renumber();
        Assert.Equal(new List<int> { 1, 2, 3 }, Numbers(gm.lists));

        Assert.True(gm.ToggleSwapped(2));
        Assert.True(gm.GetSong(2).Swapped);
        Assert.Contains(",True,", File.ReadAllLines(folder + "expandedList.txt", Encoding.Unicode)[1]);
        Assert.False(gm.ToggleSwapped(2));
        Assert.False(gm.GetSong(2).Swapped);
    }

    [Fact]
    public void RemovesDuplicatesAndChosenSongsMovingTheirFilesToTheDeleteFolder()
    {
        string folder = NewFolder();
        string[] names = { "a.mp3", "b.mp3", "c.mp3", "d.mp3" };
        foreach (string name in names)
        {
            File.WriteAllText(folder + name, name);
        }
        MusicState gm = Load(folder, Row(1, "Same Song", "Ann", folder + "a.mp3"), Row(2, "same  song", "ann", folder + "b.mp3"),
            Row(3, "Same Song", "Bob", folder + "c.mp3"), Row(4, "Other", "Bob", folder + "d.mp3"));
        gm.bfv = folder + "deleted/";
        Directory.CreateDirectory(gm.bfv);

        gm.ShowDuplicates();
        Assert.Equal(new List<int> { 1 }, Numbers(gm.Outlists));
        gm.ShowDuplicateTitles();
        Assert.Equal(new List<int> { 1, 2 }, Numbers(gm.Outlists));
        gm.RemoveDuplicates();
        Assert.Equal(new List<int> { 2, 3, 4 }, Numbers(gm.lists));
        gm.RemoveDuplicateTitles();
        Assert.Equal(new List<int> { 3, 4 }, Numbers(gm.lists));
        gm.DoSearch(string.Empty, 0, 0, 0, 0, 0, string.Empty);
        gm.RemoveSongs(new List<int> { 4 });
        Assert.Equal(new List<int> { 3 }, Numbers(gm.lists));
        Assert.Equal(new List<int> { 3 }, Numbers(gm.Outlists));
        Assert.Equal(new[] { "a.mp3", "b.mp3", "d.mp3" }, Directory.GetFiles(gm.bfv).Select(Path.GetFileName).OrderBy(name => name));
        Assert.True(File.Exists(folder + "c.mp3"));
    }

    [Fact]
    public void FoldsVietnameseLettersForTheSearchKeys()
    {
        Assert.Equal("demdongayuuaeio", SongInfo.deb("Đêm Đông Ạ ỹ Ưu ÀÉÍÕ"));
        SongInfo song = new SongInfo(1, "Đêm Đông Ở Ấp", "Ca Sĩ", string.Empty, string.Empty, string.Empty, "/s/1.mp3", ".mp3", string.Empty, string.Empty, 0, "nonlatin", 0, false, 0, string.Empty, string.Empty, 0f, string.Empty);
        Assert.Equal(("ddoa", "demdongoap", "casi"), (song.beu, song.bex, song.bez));
        Assert.True(MusicState.ded("Ở đây") && !MusicState.ded("Plain title"));
    }
}
