namespace MelveDex;
using System;
using System.Collections.Generic;
using System.IO;
using A;

// The song catalogue (A.MusicState's songs) as the upload dialog (YJ) reads it: one row a song, with the member as owner.
internal sealed class SongCollection
{
    internal SongCollection(List<SongInfo> songs, string owner)
    {
        Rows = new List<Row>();
        foreach (SongInfo song in songs)
        {
            Rows.Add(new Row(song, owner));
        }
    }

    internal List<Row> Rows { get; }

    internal sealed class Row
    {
        private readonly SongInfo song;

        internal Row(SongInfo song, string owner)
        {
            this.song = song;
            Owner = owner;
        }

        internal int SongID { get { return song.SongNum; } }
        internal string SongName { get { return song.SongTitle; } }
        internal string Singer { get { return song.Singer; } }
        internal string Language { get { return song.Language; } }
        internal string Category { get { return song.Classified; } }
        internal string FilePath { get { return song.SongPath; } }
        internal string FileName { get { return Path.GetFileName(song.SongPath); } }
        internal string Pinyin { get { return song.bex; } }
        internal string Initials { get { return song.beu; } }
        internal string WordCount { get { return song.SongTitle.Length.ToString(); } }
        internal string Owner { get; }
        internal int Volume { get { return (int)song.PeakVolume; } }
        internal int Track { get { return song.Swapped ? 1 : 0; } }
        internal string Genre { get { return song.Type; } }
        internal string Album { get { return song.Producer; } }
        internal string Remark { get { return song.Author; } }
        internal int PlayCount { get { return song.bfd; } }
        internal string Lyrics { get { return song.Lyric; } }
        internal string LyricsType { get { return song.OnlineLyric; } }

        // when the song file came (its last write); DateTime.MinValue when the file is not there
        internal DateTime AddDate
        {
            get { return File.Exists(song.SongPath) ? File.GetLastWriteTime(song.SongPath) : DateTime.MinValue; }
        }

        // the length TagLib reads from the file's headers; zero when it reads none
        internal TimeSpan Duration
        {
            get
            {
                try
                {
                    using (TagLib.File tags = TagLib.File.Create(song.SongPath))
                    {
                        return tags.Properties.Duration;
                    }
                }
                catch (Exception e) when (e is TagLib.UnsupportedFormatException || e is TagLib.CorruptFileException || e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
                {
                    return TimeSpan.Zero;
                }
            }
        }

        // a cell of the song changed (name "" = all): the lists that show it read it again
        internal void Cell_Changed(string cell)
        {
            song.OnPropertyChanged(cell);
        }
    }
}
