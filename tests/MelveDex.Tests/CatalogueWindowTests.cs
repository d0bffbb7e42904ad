namespace MelveDex.Tests;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using A;
using Xunit;

// The library calls of the song catalogue window (MelveDex.MainWindow), in the form the window makes them.
public class CatalogueWindowTests
{
    private static MusicState Load(params string[] rows)
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
        Directory.CreateDirectory(folder);
        File.WriteAllText(folder + "expandedList.txt", string.Concat(rows.Select(row => row + Environment.NewLine)), Encoding.Unicode);
        return new MusicState(folder, string.Empty, string.Empty);
    }

    // a catalogue row (MusicState.SaveCatalog's 19 fields): number, title, singer, author, online lyric
    private static string Row(int number, string title, string singer, string author, string lyric = "")
    {
        return number + "," + title + "," + singer + ",," + author + ",Prod,/s/" + number + ".mp3,.mp3,,C,120,zzzz,0,False,0,," + lyric + ",0.5,";
    }

    private static List<int> Shown(MusicState gm)
    {
        return gm.songCollectionList.Select(song => song.SongNumber).ToList();
    }

    // Search(text, ev, title, singer, author, lyric) of the window hands MusicState its checkboxes in MusicState's order
    // (title, singer, author, producer <- E/V, lyric) and every file type ("+"): with the language box's text as the
    // file type, or the checkboxes one place off, a field search found nothing or searched the wrong field.
    [Fact]
    public void SearchesTheFieldsTheWindowsCheckboxesName()
    {
        MusicState gm = Load(Row(1, "Hello World", "Ann", "Abe"), Row(2, "Blue Moon", "Kitty Hello", "Cid"),
            Row(3, "Zoo", "Bob", "Hello Dolly"), Row(4, "Rain", "Dee", "Eve", lyric: "hello rain"));
        List<int> Search(string text, bool title, bool singer, bool author, bool lyric)
        {
            gm.DoSearch(text, Convert.ToInt32(title), Convert.ToInt32(singer), Convert.ToInt32(author), 0, Convert.ToInt32(lyric), "+");
            return Shown(gm);
        }

        Assert.Equal(new List<int> { 3 }, Search("hello", false, false, true, false));
        Assert.Equal(new List<int> { 4 }, Search("hello", false, false, false, true));
        gm.DoSearch("hello", 1, 0, 0, 0, 0, "English");
        Assert.Empty(Shown(gm));
    }

    private sealed class Column : System.Windows.Controls.DataGridColumn
    {
    }

    // The window's column headers after UpdateLanguage are XLanguage's headers in capitals (the XAML's "Nr." before it);
    // MusicState sorts by them lowercased, so each must be one of its sort keys.
    [Theory]
    [InlineData("en-US")]
    [InlineData("vi-VN")]
    [InlineData("de-DE")]
    [InlineData("fr-FR")]
    public void SortsByTheColumnHeadersOfEachLanguage(string language)
    {
        MusicState gm = Load(Row(3, "Banana", "Cid", "Abe"), Row(1, "Cherry", "Abe", "Cid"), Row(2, "Apple", "Bo", "Bo"));
        string[] headers = language == "en-US" ? new[] { XLanguage.TitleHeaderEn, XLanguage.SingerHeaderEn, XLanguage.AuthorHeaderEn, XLanguage.NumberHeaderEn }
            : language == "vi-VN" ? new[] { XLanguage.TitleHeaderCn, XLanguage.SingerHeaderCn, XLanguage.AuthorHeaderCn, "Nr." }
            : language == "de-DE" ? new[] { XLanguage.TitleHeaderTw, XLanguage.SingerHeaderTw, XLanguage.AuthorHeaderTw, XLanguage.NumberHeaderTw }
            : new[] { XLanguage.TitleHeaderAr, XLanguage.SingerHeaderAr, XLanguage.AuthorHeaderAr, XLanguage.NumberHeaderAr };
        List<int> Sort(string header)
        {
            gm.SortSongs(ListSortDirection.Ascending, new Column { Header = header.ToUpper(new CultureInfo("en-US")) });
            return Shown(gm);
        }

        Assert.Equal(new List<int> { 2, 3, 1 }, Sort(headers[0]));
        Assert.Equal(new List<int> { 1, 2, 3 }, Sort(headers[1]));
        Assert.Equal(new List<int> { 3, 2, 1 }, Sort(headers[2]));
        Assert.Equal(new List<int> { 1, 2, 3 }, Sort(headers[3]));
    }

    // MarkPlayed(int) is the player's "song started": it counts the play and puts the song first in PlayedSongs, the songs played
    // (the vocal-track swap acts on PlayedSongs[0], the catalogue's Previous plays PlayedSongs[1]).
    [Fact]
    public void KeepsThePlayedSongsNewestFirstForTheHistory()
    {
        MusicState gm = Load(Row(1, "One", "A", "X"), Row(2, "Two", "B", "Y"), Row(3, "Three", "C", "Z"));
        gm.MarkPlayed(1);
        gm.MarkPlayed(2);
        gm.MarkPlayed(1);
        Assert.Equal(new List<int> { 1, 2 }, gm.PlayedSongs);
        Assert.Equal((2, 1), (gm.GetSong(1).bfd, gm.GetSong(2).bfd));
    }

    // PlaybackInfo.MediaType names the kind of the song playing (SongInfo.Type): the window's Next/Previous are off and its
    // Play only queues for "MIDI", so a playing video or audio song must not answer it; nothing playing keeps the state.
    [Fact]
    public void NamesTheKindOfTheSongPlaying()
    {
        SongInfo song = Load(Row(1, "One", "A", "X")).GetSong(1);
        PlaybackInfo info = new PlaybackInfo { Song = () => song };
        string Kind(string type)
        {
            song.Type = type;
            return info.MediaType;
        }

        List<string> changed = new List<string>();
        info.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
        info.Text = "Ended";
        Assert.Equal("Ended", Kind(".kar"));
        Assert.Equal(new List<string> { "PlayingState" }, changed);
        info.PlayingState = "Playing";
        Assert.Equal(new[] { "MIDI", "MIDI", "AUDIO", "AUDIO", "VIDEO", "VIDEO" }, new[] { ".kar", ".MID", ".mp3", "online", ".mpg", ".wmv" }.Select(Kind));
    }
}
