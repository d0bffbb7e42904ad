/*
 * Holds one song's catalogue record, raises PropertyChanged for bound views, and derives ASCII
 * search keys from its text. The main constructor splits, trims, sorts and rejoins a singer list
 * that contains one of two markers, builds keys through deb and BuildInitials, and picks a
 * classification from the title key unless an explicit class is given. deb and BuildInitials map
 * characters through CharClass and their letter and step tables. CompareTo orders songs by the
 * title key, then the singer key. For IEditableObject, BeginEdit fills a second SongInfo in
 * backup, CancelEdit copies it back, and EndEdit passes it to helper calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO.Compression;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Windows.Forms;

namespace A
{
    internal sealed class SongInfo : IComparable<SongInfo>, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// Edit snapshot. It stays null until the first BeginEdit; later BeginEdit calls reuse and
        /// overwrite the same instance.
        /// </summary>
        private SongInfo backup;

        #region 字段,构造函数
        /// <summary>
        /// Set once from BuildInitials(title) in the main constructor; the SongTitle setter does
        /// not refresh it.
        /// </summary>
        public string beu;
        private int songNum;
        private string songTitle;
        /// <summary>
        /// deb(title). It selects the title-based classification and is CompareTo's first key. Like
        /// bez, IB, KB and SB, it is computed only in the constructor, and no property setter
        /// recomputes it.
        /// </summary>
        public string bex;
        private string singer;
        public string bez;
        private string singerIcon;
        private string author;
        public string IB;
        private string producer;
        public string KB;
        private string songPath;
        private string type;
        private string classified;
        private string tone;
        private int bpm;
        private string language;
        private int favorite;
        private bool swapped;
        /// <summary>
        /// Taken from the constructor's state argument; EndEdit overwrites the backup's copy.
        /// </summary>
        public int bfd;
        private string lyric;
        private string onlineLyric;
        public string SB;
        private float peakVolume;
        private string requester;
        public string UB;
        /// <summary>
        /// Set from WO.AB(69947) in the main constructor and copied by the copy constructor;
        /// BeginEdit and CancelEdit neither save nor restore it.
        /// </summary>
        public bool bff;

        // 字符分类: 0 表示跳过, 1-7 表示替换字母序号, 8 表示保留原字符
        private const int SkipChar = 0;
        /// <summary>
        /// KeepChar is one past the last index of the eight-entry letters and steps tables, so deb
        /// and BuildInitials must test for it before they index those tables.
        /// </summary>
        private const int KeepChar = 8;

        /// <summary>
        /// Order matters: a classification is first taken from the title key, and songClass
        /// replaces it afterwards. singers, songClass and every string passed to deb are
        /// dereferenced, so they must not be null; lang must not be null when the title key holds
        /// the 60019 marker.
        /// </summary>
        public SongInfo(int number, string title, string singers, string icon, string songAuthor, string songProducer, string path, string songType, string songClass,
            string songTone, int bpmValue, string lang, int favoriteCount, bool isSwapped, int state, string lyricText, string onlineLyricText, float volume, string requestedBy)
        {
            songNum = number;
            songTitle = title;
            // Short titles give an empty string here.
            beu = BuildInitials(title);
            bex = deb(title);
            // The first matching test wins. The 59950 or 59961 marker gives one class. The 59983
            // marker gives a second class. The 60019 marker gives that same second class only when
            // lang contains the 15573 text. With no match, classified stays null unless songClass
            // sets it.
            if (bex.Contains(VO.AB(59950)) || bex.Contains(VO.AB(59961)))
            {
                classified = VO.AB(59970);
            }
            else if (bex.Contains(VO.AB(59983)))
            {
                classified = VO.AB(60000);
            }
            else if (bex.Contains(VO.AB(60019)))
            {
                if (lang.Contains(VO.AB(15573)))
                    classified = VO.AB(60000);
            }

            // A singer list holding the 18985 marker is split on the one-character separator built
            // from WO values. Each name is trimmed, the names are sorted with List.Sort
            // (culture-sensitive default string comparison), and they are rejoined with
            // VO.AB(60024) between consecutive names.
            if (singers.Contains(VO.AB(18985)))
            {
                char[] separators = new char[WO.AB(69879)];
                separators[WO.AB(69883)] = (char)WO.AB(69887);
                string[] parts = singers.Split(separators);
                List<string> names = new List<string>();
                for (int i = WO.AB(69891); i < parts.Length; i += WO.AB(69895))
                {
                    parts[i] = parts[i].Trim();
                    names.Add(parts[i]);
                }
                names.Sort();
                for (int i = WO.AB(69899); i < names.Count; i += WO.AB(69907))
                {
                    // singer starts as null; string concatenation treats null as empty, so the
                    // first name goes in with nothing before it.
                    singer += names[i];
                    if (i < names.Count - WO.AB(69903))
                    {
                        singer += VO.AB(60024);
                    }
                }
            }
            else if (singers.Contains(VO.AB(4119)))
            {
                char[] separators = new char[WO.AB(69911)];
                separators[WO.AB(69915)] = (char)WO.AB(69919);
                string[] parts = singers.Split(separators);
                List<string> names = new List<string>();
                for (int i = WO.AB(69923); i < parts.Length; i += WO.AB(69927))
                {
                    parts[i] = parts[i].Trim();
                    names.Add(parts[i]);
                }
                names.Sort();
                for (int i = WO.AB(69931); i < names.Count; i += WO.AB(69939))
                {
                    singer += names[i];
                    if (i < names.Count - WO.AB(69935))
                    {
                        singer += VO.AB(60024);
                    }
                }
            }
            else
            {
                // Any other list is kept exactly as given, with no trimming.
                singer = singers;
            }
            // Derived from the normalised singer rather than the raw argument, so a singer list
            // given in a different order yields the same key.
            bez = deb(singer);
            singerIcon = icon;
            author = songAuthor;
            IB = deb(songAuthor);
            producer = songProducer;
            KB = deb(songProducer);
            songPath = path;
            type = songType;
            // An explicit class whose length exceeds WO.AB(69943) replaces whatever the title
            // tests chose.
            if (songClass.Length > WO.AB(69943))
            {
                classified = songClass;
            }
            tone = songTone;
            bpm = bpmValue;
            language = lang;
            favorite = favoriteCount;
            swapped = isSwapped;
            requester = requestedBy;
            lyric = lyricText;
            onlineLyric = onlineLyricText;
            SB = deb(onlineLyricText);
            peakVolume = volume;
            bfd = state;
            bff = WO.AB(69947) != 0;
        }

        /// <summary>
        /// Copies the stored fields as they are, without recomputing the keys. backup and UB are
        /// not copied, and neither are PlayerCount or the PropertyChanged subscribers, so the copy
        /// starts with no edit snapshot.
        /// </summary>
        public SongInfo(SongInfo other)
        {
            beu = other.beu;
            songNum = other.songNum;
            songTitle = other.songTitle;
            bex = other.bex;
            singer = other.singer;
            bez = other.bez;
            singerIcon = other.singerIcon;
            author = other.author;
            IB = other.IB;
            producer = other.producer;
            KB = other.KB;
            songPath = other.songPath;
            type = other.type;
            classified = other.classified;
            tone = other.tone;
            bpm = other.bpm;
            language = other.language;
            favorite = other.favorite;
            swapped = other.swapped;
            requester = other.requester;
            lyric = other.lyric;
            onlineLyric = other.onlineLyric;
            SB = other.SB;
            peakVolume = other.peakVolume;
            bfd = other.bfd;
            bff = other.bff;
        }
        #endregion

        #region 属性
        /// <summary>
        /// Each setter below stores the value and raises PropertyChanged under a VO.AB name, with
        /// no equality check, so assigning an equal value still notifies. No setter recomputes the
        /// deb keys.
        /// </summary>
        public int SongNum
        {
            get
            {
                return songNum;
            }
            set
            {
                songNum = value;
                OnPropertyChanged(VO.AB(59891));
            }
        }
        public string SongTitle
        {
            get
            {
                return songTitle;
            }

            set
            {
                songTitle = value;
                OnPropertyChanged(VO.AB(56154));
            }
        }
        public string Singer
        {
            get
            {
                return singer;
            }
            set
            {
                singer = value;
                OnPropertyChanged(VO.AB(47022));
            }
        }
        public string SingerIcon
        {
            get
            {
                return singerIcon;
            }
            set
            {
                singerIcon = value;
                OnPropertyChanged(VO.AB(59906));
            }
        }
        public string Author
        {
            get
            {
                return author;
            }
            set
            {
                author = value;
                OnPropertyChanged(VO.AB(47076));
            }
        }
        public string Producer
        {
            get
            {
                return producer;
            }

            set
            {
                producer = value;
                OnPropertyChanged(VO.AB(56248));
            }
        }
        public string SongPath
        {
            get
            {
                return songPath;
            }

            set
            {
                songPath = value;
                OnPropertyChanged(VO.AB(56265));
            }
        }
        public string Type
        {
            get
            {
                return type;
            }

            set
            {
                type = value;
                OnPropertyChanged(VO.AB(58323));
            }
        }
        public string Classified
        {
            get
            {
                return classified;
            }

            set
            {
                classified = value;
                OnPropertyChanged(VO.AB(56299));
            }
        }
        public string Tone
        {
            get
            {
                return tone;
            }

            set
            {
                tone = value;
                OnPropertyChanged(VO.AB(56335));
            }
        }
        public int BPM
        {
            get
            {
                return bpm;
            }

            set
            {
                bpm = value;
                OnPropertyChanged(VO.AB(56344));
            }
        }
        public string Language
        {
            get
            {
                return language;
            }

            set
            {
                language = value;
                OnPropertyChanged(VO.AB(1284));
            }
        }
        public int Favorite
        {
            get
            {
                return favorite;
            }

            set
            {
                favorite = value;
                OnPropertyChanged(VO.AB(24374));
            }
        }
        public string Requester
        {
            get
            {
                return requester;
            }

            set
            {
                requester = value;
                OnPropertyChanged(VO.AB(20560));
            }
        }
        public bool Swapped
        {
            get
            {
                return swapped;
            }

            set
            {
                swapped = value;
                OnPropertyChanged(VO.AB(56320));
            }
        }
        public string Lyric
        {
            get
            {
                return lyric;
            }

            set
            {
                lyric = value;
                OnPropertyChanged(VO.AB(56351));
            }
        }
        public string OnlineLyric
        {
            get
            {
                return onlineLyric;
            }

            set
            {
                onlineLyric = value;
                OnPropertyChanged(VO.AB(59927));
            }
        }
        public float PeakVolume
        {
            get
            {
                return peakVolume;
            }

            // Unlike the other setters, this one raises no PropertyChanged, so bindings do not see
            // changes made through PeakVolume or MaxVolume.
            set
            {
                peakVolume = value;
            }
        }
        // the names the catalogue window (MelveDex.MainWindow, its NotifySong) uses; PlayerCount = the player the song was reserved for
        public int SongNumber { get { return SongNum; } }
        /// <summary>
        /// These aliases forward to the main properties, so setting them raises the main
        /// properties' change names.
        /// </summary>
        public string SongSinger { get { return Singer; } set { Singer = value; } }
        public string SongAuthor { get { return Author; } set { Author = value; } }
        /// <summary>
        /// An auto-property. The copy constructor does not carry it over, and BeginEdit does not
        /// snapshot it.
        /// </summary>
        public int PlayerCount { get; set; }
        // the names the player window's readable code (src/A/PlayerWindow.PlaybackControl.cs) uses; Source = the language the song servers are chosen by
        internal string FullPath { get { return SongPath; } }
        internal string SongType { get { return Type; } }
        internal string Key { get { return Tone; } }
        internal string NewFilename { get { return SongTitle; } }
        internal int Index { get { return SongNum; } }
        internal string Code { get { return SongNum.ToString(); } }
        internal string Source { get { return Language; } }
        internal float MaxVolume { get { return PeakVolume; } set { PeakVolume = value; } }
        #endregion

        #region 事件
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region 函数,程序
        /// <summary>
        /// Internal, so other code can raise a change for this instance. With no subscribers, the
        /// call does nothing.
        /// </summary>
        internal void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The first call builds the snapshot through the main constructor, which reruns singer
        /// normalisation and key derivation on the current values, so that constructor's null rules
        /// apply to them. Later calls copy the raw fields into the existing snapshot and leave its
        /// keys as they were.
        /// </summary>
        void IEditableObject.BeginEdit()
        {
            if (backup == null)
                backup = new SongInfo(songNum, songTitle, singer, singerIcon, author, producer, songPath, type, classified, tone, bpm, language, favorite, swapped, bfd, lyric, onlineLyric, peakVolume, requester);
            else
            {
                backup.songNum = songNum;
                backup.songTitle = songTitle;
                backup.singer = singer;
                backup.singerIcon = singerIcon;
                backup.author = author;
                backup.producer = producer;
                backup.songPath = songPath;
                backup.type = type;
                backup.classified = classified;
                backup.tone = tone;
                backup.bpm = bpm;
                backup.language = language;
                backup.favorite = favorite;
                backup.swapped = swapped;
                backup.requester = requester;
                backup.lyric = lyric;
                backup.onlineLyric = onlineLyric;
                backup.peakVolume = peakVolume;
                backup.bfd = bfd;
            }
        }

        /// <summary>
        /// Reads backup without a null check, so BeginEdit must run first. Fields are assigned
        /// directly, so no PropertyChanged is raised. The derived keys beu, bex, bez, IB, KB and
        /// SB, and bff, keep their current values.
        /// </summary>
        void IEditableObject.CancelEdit()
        {
            songNum = backup.songNum;
            songTitle = backup.songTitle;
            singer = backup.singer;
            singerIcon = backup.singerIcon;
            author = backup.author;
            producer = backup.producer;
            songPath = backup.songPath;
            type = backup.type;
            classified = backup.classified;
            tone = backup.tone;
            bpm = backup.bpm;
            language = backup.language;
            favorite = backup.favorite;
            swapped = backup.swapped;
            requester = backup.requester;
            lyric = backup.lyric;
            onlineLyric = backup.onlineLyric;
            peakVolume = backup.peakVolume;
            bfd = backup.bfd;
        }

        /// <summary>
        /// Keeps this song's edited values and makes no direct field assignments on this instance.
        /// It hands backup to the Set helper calls, resets backup's bfd and lyric, and copies the
        /// current onlineLyric into backup.
        /// </summary>
        void IEditableObject.EndEdit()
        {
            SetSongNumber.Run(backup, WO.AB(69471));
            QIB.AB(backup, NoText.Value);
            SetSongSinger.Run(backup, NoText.Value);
            OIB.AB(backup, NoText.Value);
            SetSongAuthor.Run(backup, NoText.Value);
            SetSongProducer.Run(backup, NoText.Value);
            SetSongPath.Run(backup, NoText.Value);
            SetSongFavorite.Run(backup, WO.AB(69475));
            SetSongRequester.Run(backup, NoText.Value);
            backup.bfd = WO.AB(69479);
            backup.lyric = NoText.Value;
            backup.onlineLyric = onlineLyric;
        }

        /// <summary>
        /// Compares character codes directly (ordinal, not culture-aware), first on bex and then on
        /// bez. A null other throws when other.bex is read.
        /// </summary>
        public int CompareTo(SongInfo other)
        {
            string string1 = bex;
            string string2 = other.bex;
            int len = Math.Min(string1.Length, string2.Length);
            for (int i = WO.AB(69483); i < len; i += WO.AB(69495))
            {
                if (string1[i] < string2[i])
                {
                    return WO.AB(69487);
                }
                else if (string1[i] > string2[i])
                {
                    return WO.AB(69491);
                }
            }
            // When all compared positions match, the key lengths decide before bez is looked at,
            // with a different result for shorter and for longer.
            if (string1.Length < string2.Length)
                return WO.AB(69499);
            else if (string1.Length > string2.Length)
                return WO.AB(69503);

            string1 = bez;
            string2 = other.bez;
            len = Math.Min(string1.Length, string2.Length);
            for (int i = WO.AB(69507); i < len; i += WO.AB(69519))
            {
                if (string1[i] < string2[i])
                {
                    return WO.AB(69511);
                }
                else if (string1[i] > string2[i])
                {
                    return WO.AB(69515);
                }
            }
            if (string1.Length < string2.Length)
                return WO.AB(69523);
            else if (string1.Length > string2.Length)
                return WO.AB(69527);

            // Reached only when both keys match in every compared position and in length.
            return WO.AB(69531);
        }
        #endregion

        #region 静态成员

        /// <summary>
        /// Builds an ASCII key: each character is classed by CharClass and then skipped, replaced
        /// by a letter code, or kept lowercased. text must not be null. SongLookupEntry uses this
        /// to build its keys as well.
        /// </summary>
        internal static string deb(string text)
        {
            ASCIIEncoding encoding = new ASCIIEncoding();
            // Sized from the input length plus a WO margin; the output position moves by per-class
            // steps rather than by one per input character.
            byte[] buffer = new byte[text.Length + WO.AB(69535)];
            int length = WO.AB(69539);

            int[] bounds =
            {
                WO.AB(69547), WO.AB(69551), WO.AB(69555), WO.AB(69559), WO.AB(69563), WO.AB(69567), WO.AB(69571),
                WO.AB(69575), WO.AB(69579), WO.AB(69583), WO.AB(69587), WO.AB(69591), WO.AB(69595)
            };
            // Entry 0 of letters and steps is a placeholder so that class numbers 1 to 7 index the
            // tables directly. SkipChar is filtered out first, so entry 0 is never read.
            byte[] letters =
            {
                0, (byte)WO.AB(69603), (byte)WO.AB(69611), (byte)WO.AB(69619), (byte)WO.AB(69627),
                (byte)WO.AB(69635), (byte)WO.AB(69643), (byte)WO.AB(69651)
            };
            int[] steps =
            {
                0, WO.AB(69599), WO.AB(69607), WO.AB(69615), WO.AB(69623), WO.AB(69631), WO.AB(69639), WO.AB(69647)
            };

            for (int i = WO.AB(69543); i < text.Length; i += WO.AB(69663))
            {
                int kind = CharClass(text[i], bounds);
                if (kind == KeepChar)
                {
                    // A kept character is lowercased and then masked with WO.AB(69659) before it
                    // is stored as one byte.
                    buffer[length] = (byte)(char.ToLower(text[i]) & WO.AB(69659));
                    length += WO.AB(69655);
                }
                else if (kind != SkipChar)
                {
                    buffer[length] = letters[kind];
                    // A step can move the position by more than one, which leaves unwritten zero
                    // bytes behind the letter.
                    length += steps[kind];
                }
            }
            // A terminator byte follows the last code.
            buffer[length] = (byte)WO.AB(69671);
            length += WO.AB(69667);
            // Pads with WO.AB(69675) bytes only while the output is still shorter than the input
            // text.
            while (length < text.Length)
            {
                buffer[length] = (byte)WO.AB(69675);
                length += WO.AB(69679);
            }

            // Decodes the whole buffer. Unwritten bytes decode as NUL characters, and
            // ASCIIEncoding turns bytes above 0x7F into '?'; the split below decides how much of
            // this survives.
            string rst = encoding.GetString(buffer);
            char[] separators = new char[WO.AB(69683)];
            separators[WO.AB(69687)] = (char)WO.AB(69691);
            // Returns the piece selected by WO.AB(69695) after splitting on the separator
            // character.
            return rst.Split(separators)[WO.AB(69695)];
        }

        /// <summary>
        /// Builds an initials key by coding the title's first character and then the first
        /// character of each word in the loop.
        /// </summary>
        private string BuildInitials(string title)
        {
            // The length test runs on the untrimmed title.
            if (title.Length < WO.AB(69699))
                return string.Empty;  //长度过短时直接返回空字符串

            var encoding = new ASCIIEncoding();
            // Sized before trimming, so the buffer is never shorter than the trimmed title.
            byte[] buffer = new byte[title.Length];

            title = title.Trim();   //除去头尾空格

            // Here the first character is masked as in deb, whereas the KeepChar branch in the
            // loop below only lowercases.
            buffer[WO.AB(69703)] = (byte)(char.ToLower(title[WO.AB(69707)]) & WO.AB(69711));   //歌曲首字母

            int[] bounds =
            {
                WO.AB(69731), WO.AB(69735), WO.AB(69739), WO.AB(69743), WO.AB(69747), WO.AB(69751), WO.AB(69755),
                WO.AB(69759), WO.AB(69763), WO.AB(69767), WO.AB(69771), WO.AB(69775), WO.AB(69779)
            };
            byte[] letters =
            {
                0, (byte)WO.AB(69787), (byte)WO.AB(69795), (byte)WO.AB(69803), (byte)WO.AB(69811),
                (byte)WO.AB(69819), (byte)WO.AB(69827), (byte)WO.AB(69835)
            };
            int[] steps =
            {
                0, WO.AB(69783), WO.AB(69791), WO.AB(69799), WO.AB(69807), WO.AB(69815), WO.AB(69823), WO.AB(69831)
            };

            int length = WO.AB(69715);
            // Marks that the next character begins a word; the flag's values come from WO.AB.
            bool wordStart = (byte)WO.AB(69719) != 0;
            for (int i = WO.AB(69723); i < title.Length; i += WO.AB(69855))
            {
                if (wordStart)
                {
                    // A character equal to WO.AB(69727) at a word start is not coded, but it still
                    // clears the flag.
                    if (title[i] != WO.AB(69727))
                    {
                        int kind = CharClass(title[i], bounds);
                        if (kind == KeepChar)
                        {
                            buffer[length] = (byte)char.ToLower(title[i]);
                            length += WO.AB(69839);
                        }
                        else if (kind != SkipChar)
                        {
                            buffer[length] = letters[kind];
                            length += steps[kind];
                        }
                    }
                    // Cleared after a word start is handled. The test below sets it again on the
                    // WO.AB(69847) character, so the character after that one is coded next.
                    wordStart = (byte)WO.AB(69843) != 0;
                }

                if (title[i] == WO.AB(69847))
                    wordStart = (byte)WO.AB(69851) != 0;
            }
            // The terminator is written, but unlike deb no padding follows.
            buffer[length] = (byte)WO.AB(69859);

            string rst = encoding.GetString(buffer);
            char[] separators = new char[WO.AB(69863)];
            separators[WO.AB(69867)] = (char)WO.AB(69871);
            return rst.Split(separators)[WO.AB(69875)];  //返回首字母缩写
        }

        /// <summary>
        /// Returns a class from 0 to 8 by testing ch against the 13 thresholds in bounds; the range
        /// is chosen first by bounds[0], then bounds[7]. In the lowest range, the only values not
        /// returned as KeepChar are bounds[2] (SkipChar) and bounds[3] (class 1).
        /// </summary>
        private static int CharClass(int ch, int[] bounds)
        {
            if (ch <= bounds[0])
            {
                if (ch <= bounds[1])
                {
                    if (ch == bounds[2])
                        return SkipChar;
                    if (ch == bounds[3])
                        return 1;
                    return KeepChar;
                }

                // Example: with offset = ch - bounds[4] = 48 the result is 2. An offset of 5 is
                // not listed, so it falls to the 0..67 test and returns KeepChar. An offset of 70,
                // or a negative one, goes on to the pair checks.
                int offset = ch - bounds[4];
                switch (offset)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 32:
                    case 33:
                    case 34:
                    case 35:
                    case 66:
                    case 67:
                        return 1;
                    case 48:
                        return 2;
                    case 18:
                    case 19:
                    case 20:
                    case 21:
                    case 50:
                    case 51:
                    case 52:
                    case 53:
                        return 3;
                    case 8:
                    case 9:
                    case 10:
                    case 40:
                    case 41:
                    case 42:
                        return 4;
                    case 25:
                    case 26:
                    case 57:
                    case 58:
                        return 5;
                    case 12:
                    case 13:
                    case 44:
                    case 45:
                        return 6;
                    case 29:
                    case 61:
                        return 7;
                }
                if (offset >= 0 && offset <= 67)
                    return KeepChar;

                // These pair checks are reached only for characters outside bounds[4] to
                // bounds[4]+67.
                if (IsPairOf(ch, bounds[5]))
                    return 2;
                if (IsPairOf(ch, bounds[6]))
                    return 6;
                return KeepChar;
            }

            if (ch <= bounds[7])
            {
                if (IsPairOf(ch, bounds[8]))
                    return 5;
                if (IsPairOf(ch, bounds[9]))
                    return 3;
                return KeepChar;
            }

            if (IsPairOf(ch, bounds[10]))
                return 5;

            // Six consecutive bands by index = ch - bounds[11]. Example: index 30 is at least 24
            // and below 40, so the class is 4; index 85 gives 7. Index 95 or a negative index
            // falls through to the bounds[12] test.
            int index = ch - bounds[11];
            if (index >= 0 && index <= 89)
            {
                if (index < 24)
                    return 1;
                if (index < 40)
                    return 4;
                if (index < 44)
                    return 6;
                if (index < 68)
                    return 3;
                if (index < 82)
                    return 5;
                return 7;
            }

            return ch == bounds[12] ? 1 : KeepChar;
        }

        /// <summary>
        /// True when ch equals first or first+1; for example first+2 gives false.
        /// </summary>
        private static bool IsPairOf(int ch, int first)
        {
            int offset = ch - first;
            return offset == 0 || offset == 1;
        }

        #endregion
    }
}
