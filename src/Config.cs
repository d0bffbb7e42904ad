/*
 * Holds the program's settings as public fields, gives each one a default in the constructor, and
 * moves them to and from a UTF-16 text file named Configure.ini with one "key<TAB>value" line per
 * setting. ReadConfig and SaveConfig both build the file path by appending that name to the folder
 * string they are given. ReadConfig overwrites only the fields whose keys it finds, so
 * constructing first and reading second leaves every absent key at its constructor default.
 * SaveConfig rewrites the whole file, and a setting survives a save and reload only while the key
 * text in both methods stays identical, including the trailing "~" that some keys carry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Media;
using System.Windows;
using A;

namespace MelveDex
{
    /// <summary>
    /// Nothing checks values when fields are assigned. Ranges and formats are enforced only where
    /// ReadConfig parses text, and SaveConfig writes back whatever a caller stored.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Persisted under the key "BitDeep" and read with int.Parse. A non-numeric value throws
        /// and ends ReadConfig at that line.
        /// </summary>
        public int BitDeep;
        public int SampleRate;
        public int ScanPattern;
        public bool EnableSmallVideo;
        public bool MicSelected;
        public bool LineinSelected;
        public bool EnableMixer;
        public bool PlayNextSong;
        /// <summary>
        /// Persisted under the key "BackgroundFile", which has a lower-case g unlike the field. The
        /// value is kept exactly as written, with no trimming.
        /// </summary>
        public string BackGroundFile;
        /// <summary>
        /// Saved as one of the short names "Mode_PanAndScan", "Mode_None", "ScreenBest",
        /// "CustomFit" or "Mode_PreservePicture", not as the enum member name. ReadConfig maps
        /// those same short names back.
        /// </summary>
        public MediaFoundation.EVR.MFVideoAspectRatioMode AspectRatio;
        /// <summary>
        /// Written with the enum's ToString. ReadConfig recognises only "DirectShow",
        /// "MediaFoundation", "VMR9" and "VideoMixingRenderer9", so any other text leaves this
        /// field as it was.
        /// </summary>
        internal EVRPlayer.FilterTech EVRVideoMode;
        /// <summary>
        /// PostProcessing, AudioTrack and VideoSize are free text, trimmed on read and never
        /// checked against a list of allowed values.
        /// </summary>
        public string PostProcessing;
        public string AudioTrack;
        public string VideoSize;
        /// <summary>
        /// Persisted under the key "EmailAddress", spelled with a double d, unlike the field name.
        /// </summary>
        public string EmailAdress;
        public string Password;
        public string Key;
        /// <summary>
        /// Kept as an int rather than a bool, and read with int.Parse after trimming.
        /// </summary>
        public int EnableAudioRecord;
        public int EnableAutoVolume;
        /// <summary>
        /// Persisted under the key "SaveWAVOption", not under a key matching the field name.
        /// </summary>
        public int RecordOption;
        /// <summary>
        /// Persisted under the key "Latency", which is the first line SaveConfig writes.
        /// </summary>
        public int Latency;
        /// <summary>
        /// Persisted under "AudioDriver~", with the tilde as part of the key text. The value is
        /// stored untrimmed.
        /// </summary>
        public string AudioDriver;
        /// <summary>
        /// Each device name uses its own tilde-suffixed key, from "Mic1~" through "Monitor~", and
        /// keeps any surrounding spaces it was saved with.
        /// </summary>
        public string Mic1, Mic2, Mic3, Mic4, LineIn, Playback, Monitor;
        /// <summary>
        /// Defaults to "resource" and is stored verbatim, so its allowed values are whatever the
        /// code reading this field accepts.
        /// </summary>
        public string PlayBackMode;
        /// <summary>
        /// Saved as its items joined by commas and rebuilt by splitting at commas. For example, the
        /// items "A" and "B" are written "A,B" and come back as the same two items, but an item
        /// that itself contains a comma would come back as two items.
        /// </summary>
        public List<string> MicEffect;
        /// <summary>
        /// Joined and split at "|" instead of commas, so an item may contain commas but not a
        /// vertical bar.
        /// </summary>
        public List<string> MusicEffect;
        public int ClapOff;
        public bool EnableNotes;
        /// <summary>
        /// Column widths in the catalog list, each read with int.Parse. E_VWidth is stored under
        /// the key "E-VWidth" with a hyphen, since the key text and the field name differ.
        /// </summary>
        public int SongNumWidth, E_VWidth, TypeWide, ClassWide, TitleWide, SingerWidth, AuthorWidth, ProducerWidth, LyricWide;
        public int Volume;
        /// <summary>
        /// Widths for the VIP list columns. They are stored under keys that match the field names
        /// exactly, including the capital O in "SOng".
        /// </summary>
        public int VIPListSOngNumWidth, VIPListTitleWidth, VIPListSingerWidth, VIPListAuthorWidth, VIPListLyricWidth;
        /// <summary>
        /// Visibility switches kept as ints, each 1 by default. They are written with int.ToString
        /// and read with int.Parse, so any integer round-trips, not only 0 and 1.
        /// </summary>
        public int ShowEV, ShowType, ShowTone, ShowTempo, ShowClass, ShowTitle, ShowSinger, ShowAuthor, ShowProducer, ShowLyric, SongListWidth, SongListHeight;
        public int ShuffleBG;
        public int SongPlayedNum;
        public int IsVIP;
        public int SampleType;
        /// <summary>
        /// Catalog colours are held as text, not as Color values, and this class never parses them.
        /// Whatever string the file holds is passed on unchanged to the code that uses it.
        /// </summary>
        public string SongCatalogWindowBackgroundColor;
        public string SongCatalogButtonBackgroundColor;
        public string SongCatalogButtonTextColor;
        public string SongCatalogRowHeaderBackgroundColor;
        public string SongCatalogRowHeaderTextColor;
        public string SongCatalogEvenRowColor;
        public string SongCatalogOddRowColor;
        public string SongCatalogSelectColor;
        public string SongCatalogSearchboxBackground;
        public string SongCatalogSearchboxTextColor;
        /// <summary>
        /// Colour fields are read through FontSettings.ParseColor and written with Color.ToString,
        /// so the format ParseColor accepts must include what ToString produces.
        /// </summary>
        public Color MColor, FColor, DColor;
        public Color PColorM;
        public Color PColorF;
        public Color PColorD;
        public Color SystemMessageColor;
        public Color ScoreColor;
        /// <summary>
        /// Brushes are saved by their Color alone. When ReadConfig finds one of these keys it
        /// builds a fresh SolidColorBrush, so after loading, each field holds its own brush object.
        /// </summary>
        public SolidColorBrush TextBorderColorM, TextBorderColorF, TextBorderColorD;
        public SolidColorBrush ScoreBorder;
        public Color XMLShadowColorM;
        public Color XMLShadowColorF;
        public Color XMLShadowColorD;
        public int RotateTime;
        public int WaitTime;
        /// <summary>
        /// Persisted under the key "pitchshift#State" using the enum's ToString. ReadConfig maps
        /// only the texts "Disabled", "VST" and "AudioUnit" and leaves the field unchanged for
        /// anything else.
        /// </summary>
        internal EVRPlayer.AudioDecoder PreferAudioDecoder;
        /// <summary>
        /// Persisted under the key "XMLFont", not "XMLFontSize".
        /// </summary>
        public int XMLFontSize;
        /// <summary>
        /// Persisted under the key "ScoreFontSize~". The tilde is what separates it from the key
        /// used by DisplayFontSize.
        /// </summary>
        public int ScoreFontSize;
        /// <summary>
        /// Persisted under the key "ScoreFontSize" without a tilde. The two font-size keys differ
        /// only by that trailing "~", and swapping them would swap the two values.
        /// </summary>
        public int DisplayFontSize;
        /// <summary>
        /// Persisted under the key "BorderThiness". Both double.ToString and double.Parse use the
        /// current culture, so a value saved with a comma decimal separator may not parse under a
        /// culture that uses a point.
        /// </summary>
        public double BorderThickness;
        public string Font;
        /// <summary>
        /// The style and weight are written with their own ToString and read back through
        /// FontSettings. Their text format must therefore stay one that FontSettings parses.
        /// </summary>
        public FontStyle fontstyle;
        public FontWeight fontweight;
        public string Language;
        public string RecordingLocation;
        public string BackGroundImageLocation;
        public string BackGroundVideoLocation;
        public string ClapsLocation;
        public int WssPort;
        public bool Topmost;
        public string FirstTextAllign;
        public string SecondTextAllign;
        /// <summary>
        /// This flag is persisted under the key "WSonStartup", and both ReadConfig and SaveConfig
        /// use that key for this field.
        /// </summary>
        public bool wss;
        /// <summary>
        /// Default stream location, replaced whenever the file has an "mp3server" line. The value
        /// is stored verbatim.
        /// </summary>
        public string mp3server;
        public bool WSonStartup;
        /// <summary>
        /// Persisted under the key "MyDesiedTone", spelled differently from the field name. The
        /// default text is "original".
        /// </summary>
        public string MyDesiredTone;
        public int Mixing;
        public string MasterCode;
        public bool EnablePitchShift;
        /// <summary>
        /// VOBSPLITTER is persisted under the key "VonbcSPLITTER". MKVSPLITTER and DeleteFolder use
        /// keys matching their own names.
        /// </summary>
        public string VOBSPLITTER, MKVSPLITTER, DeleteFolder;

        /// <summary>
        /// Gives every persisted field a value, so that a missing file or a missing key still
        /// leaves each setting usable. ReadConfig never resets fields itself, so it depends on
        /// this. The constructor also creates both effect lists, which SaveConfig iterates and
        /// which must therefore not be null.
        /// </summary>
        public Config()
        {
            EnableNotes = false;
            IsVIP = 0;
            SongPlayedNum = 0;
            ScanPattern = 0;
            Mixing = 4;
            PlayNextSong = true;
            BitDeep = 16;
            SampleRate = 44100;
            EnableSmallVideo = false;
            MicSelected = false; LineinSelected = false; EnableMixer = false;
            BackGroundFile = string.Empty;
            // This default matches the fallback arm of SaveConfig's switch, so a default
            // configuration is saved as "Mode_PreservePicture".
            AspectRatio = MediaFoundation.EVR.MFVideoAspectRatioMode.MFVideoARMode_PreservePicture;
            EVRVideoMode = EVRPlayer.FilterTech.DirectShow;
            PostProcessing = "none";
            AudioTrack = "aac";
            VideoSize = "720x480";
            EnableAudioRecord = 0;
            RecordOption = 0;
            // These three fields start empty and are written to the file as plain text with no
            // transformation.
            EmailAdress = string.Empty; Password = string.Empty; Key = string.Empty;
            AudioDriver = string.Empty;
            // A chained assignment: each of the seven device fields receives the same empty
            // string.
            Mic1 = Mic2 = Mic3 = Mic4 = LineIn = Playback = this.Monitor = string.Empty;
            this.MicEffect = new List<string>();
            this.MusicEffect = new List<string>();
            // Persisted under the key "Volume~" with a tilde, even though the field name has none.
            Volume = 25;
            this.PlayBackMode = "resource";
            EnableAutoVolume = 0;
            this.ShuffleBG = 0;
            SongNumWidth = 100;
            E_VWidth = 70;
            TypeWide = 120;
            ClassWide = 120;
            TitleWide = 200;
            SingerWidth = 200;
            AuthorWidth = 200;
            ProducerWidth = 200;
            LyricWide = 200;
            VIPListSOngNumWidth = 100;
            VIPListTitleWidth = 200;
            VIPListSingerWidth = 200;
            VIPListAuthorWidth = 200;
            VIPListLyricWidth = 200;
            ShowEV = 1;
            ShowType = 1;
            ShowTone = 1;
            ShowTempo = 1;
            ShowClass = 1;
            ShowTitle = 1;
            ShowSinger = 1;
            ShowAuthor = 1;
            ShowProducer = 1;
            ShowLyric = 1;
            // A WPF Color's ToString gives an "#AARRGGBB" hex string, so Colors.Black is stored
            // here as "#FF000000". That is the same form these fields take after a user edits and
            // saves them.
            this.SongCatalogWindowBackgroundColor = Colors.Black.ToString();
            this.SongCatalogRowHeaderBackgroundColor = Colors.Black.ToString();
            this.SongCatalogRowHeaderTextColor = Colors.WhiteSmoke.ToString();
            this.SongCatalogButtonBackgroundColor = Colors.Black.ToString();
            this.SongCatalogButtonTextColor = Colors.WhiteSmoke.ToString();
            this.SongCatalogSearchboxBackground = Colors.Black.ToString();
            this.SongCatalogSearchboxTextColor = Colors.White.ToString();
            this.SongCatalogEvenRowColor = Colors.GhostWhite.ToString();
            this.SongCatalogOddRowColor = Colors.LightGray.ToString();
            this.SongCatalogSelectColor = Colors.LightBlue.ToString();
            SongListHeight = 100;
            SongListWidth = 100;
            this.ClapOff = 0;
            this.PreferAudioDecoder = EVRPlayer.AudioDecoder.None;
            this.RotateTime = 10;
            WaitTime = 0;
            this.XMLFontSize = 15;
            // Color is a struct, so the chained assignment copies the value. The text colour and
            // the shadow colour start equal but change independently afterwards.
            this.MColor = this.XMLShadowColorM = Colors.Blue;
            FColor = this.XMLShadowColorF = Colors.Red;
            DColor = this.XMLShadowColorD = Colors.HotPink;
            // All three P colours start as the same gold value and are saved under separate
            // tilde-suffixed keys.
            PColorD = PColorM = PColorF = Colors.Gold;
            SystemMessageColor = Colors.Blue;
            ScoreColor = Colors.Gold;
            ScoreBorder = Brushes.Pink;
            ScoreFontSize = 10;
            // After this chained assignment all three fields refer to the same brush object.
            // ReadConfig later replaces each one separately with a new brush.
            TextBorderColorD = TextBorderColorM = TextBorderColorF = Brushes.WhiteSmoke;
            DisplayFontSize = 20;
            BorderThickness = 0;
            fontstyle = FontStyles.Normal;
            fontweight = FontWeights.Bold;
            this.Font = "Arial";
            Language = "en-US";
            this.RecordingLocation = string.Empty;
            BackGroundImageLocation = string.Empty;
            BackGroundVideoLocation = string.Empty;
            ClapsLocation = string.Empty;
            // A port of 0 is the starting value until the file supplies a "WssPort" line.
            WssPort = 0;
            Topmost = false;
            FirstTextAllign = "Right";
            SecondTextAllign = "Left";
            wss = false;
            mp3server = "http://203.0.113.10:8000/stream";
            WSonStartup = false;
            Latency = 0;
            MyDesiredTone = "original";
            MasterCode = string.Empty;
            EnablePitchShift = false;
            // Both splitter settings start as the text "Non-filter" and are read back verbatim.
            VOBSPLITTER = "Non-filter";
            MKVSPLITTER = "Non-filter";
            DeleteFolder = string.Empty;
            SampleType = 0;
        }

        /// <summary>
        /// Looks for Configure.ini in Dir and, if it exists, reads it line by line, splitting each
        /// line at tabs and assigning the value to the field whose key matches. Lines without
        /// exactly one tab, and keys the switch does not list, are skipped. A key that appears
        /// twice is applied twice, so the later line wins. A missing file changes nothing.
        /// </summary>
        public void ReadConfig(String Dir)//read config file
        {
            // This outer handler is empty and catches anything that escapes the inner one, so
            // ReadConfig never passes an exception to its caller.
            try
            {
                // The path is plain string concatenation. For example, a Dir of "cfg/" gives
                // "cfg/Configure.ini", and without a trailing separator the file name is joined
                // onto the folder's last segment.
                if (File.Exists(Dir + "Configure.ini"))
                {
                    {
                        try
                        {
                            // FileMode.Open requires the file to exist, which the File.Exists
                            // check above has just confirmed.
                            FileStream fs = new FileStream(Dir + "Configure.ini", FileMode.Open);
                            // Encoding.Unicode is UTF-16 little-endian, the same encoding
                            // SaveConfig writes, so files produced by SaveConfig decode to the
                            // expected key text.
                            StreamReader sr = new StreamReader(fs, Encoding.Unicode);
                            String s;
                            // This becomes a one-element separator array holding a tab. The "~" it
                            // starts with is overwritten on the next line, so tildes inside keys
                            // are never treated as separators.
                            char[] cc = "~".ToCharArray();
                            cc[0] = '\t';
                            String[] s1;
                            // The do-while reads at least one line before testing. Peek returns -1
                            // once no characters remain, which ends the loop right after the last
                            // line.
                            do
                            {
                                s = sr.ReadLine();
                                // Split keeps empty parts. "Mic1~<TAB>" gives ["Mic1~", ""], which
                                // is two parts and clears the field to an empty string.
                                // "A<TAB>b<TAB>c" gives three parts and the line is ignored, so a
                                // value containing a tab is lost.
                                s1 = s.Split(cc);
                                if (s1.Length == 2)
                                {
                                    // The switch compares keys exactly and case-sensitively, with
                                    // no default arm. A key differing only in case or spacing is
                                    // silently ignored.
                                    switch (s1[0])
                                    {
                                        case "DeleteFolder":
                                            DeleteFolder = s1[1];
                                            break;
                                        case "Latency":
                                            // int.Parse with default styles accepts leading and
                                            // trailing spaces, so these numeric values need no
                                            // Trim. Any other non-digit text throws and ends the
                                            // read.
                                            Latency = int.Parse(s1[1]);
                                            break;
                                        // The key includes the trailing tilde, matching what
                                        // SaveConfig writes for Volume.
                                        case "Volume~":
                                            Volume = int.Parse(s1[1]);
                                            break;
                                        case "MicEffect~":
                                            // Values shorter than two characters leave the current
                                            // list untouched. For example, "MicEffect~<TAB>",
                                            // written for an empty list, keeps whatever list the
                                            // object held before the read.
                                            if (s1[1].Length > 1)
                                            {
                                                // A new list replaces the old one rather than being
                                                // appended to, so a second MicEffect line discards
                                                // the items from the first.
                                                String[] s2 = s1[1].Split(",".ToCharArray()); this.MicEffect = new List<string>();
                                                for (int i = 0; i < s2.Length; i += 1)
                                                {
                                                    MicEffect.Add(s2[i]);
                                                }
                                            }
                                            break;
                                        case "MusicEffect~":
                                            if (s1[1].Length > 1)
                                            {
                                                // The music list is split at "|", the separator
                                                // SaveConfig joins it with. ToList copies the parts
                                                // into a new list that replaces the old one.
                                                String[] s2 = s1[1].Split("|".ToCharArray());
                                                this.MusicEffect = s2.ToList<String>();
                                            }
                                            break;
                                        case "PlayBackMode":
                                            this.PlayBackMode = s1[1];
                                            break;
                                        case "BitDeep":
                                            BitDeep = int.Parse(s1[1]);
                                            break;
                                        case "SampleRate":
                                            SampleRate = int.Parse(s1[1]);
                                            break;
                                        case "mp3server":
                                            this.mp3server = s1[1];
                                            break;
                                        case "WSonStartup":
                                            // The key "WSonStartup" sets the field wss, the same
                                            // field SaveConfig writes under that key.
                                            this.wss = bool.Parse(s1[1]);
                                            break;
                                        case "FirstTextAllign":
                                            this.FirstTextAllign = s1[1];
                                            break;
                                        case "SecondTextAllign":
                                            this.SecondTextAllign = s1[1];
                                            break;
                                        case "Topmost":
                                            // bool.Parse accepts "True" or "False" in any letter
                                            // case, which matches bool.ToString output. Any other
                                            // text throws and stops the read.
                                            this.Topmost = bool.Parse(s1[1]);
                                            break;
                                        case "Language":
                                            // Language is trimmed, so stray spaces around a
                                            // culture name do not reach the code that uses it.
                                            Language = s1[1].Trim();
                                            break;
                                        case "Font":
                                            this.Font = s1[1];
                                            break;
                                        case "FontWeight":
                                            // The weight text is trimmed before parsing, while the
                                            // style text on the next case is passed to
                                            // FontSettings untrimmed.
                                            fontweight = FontSettings.ParseFontWeight(s1[1].Trim());
                                            break;
                                        case "FontStyle":
                                            fontstyle = FontSettings.ParseFontStyle(s1[1]);
                                            break;
                                        case "BorderThiness":
                                            // The key "BorderThiness" is the one SaveConfig
                                            // writes. The value is trimmed and parsed under the
                                            // current culture.
                                            BorderThickness = double.Parse(s1[1].Trim());
                                            break;
                                        case "BackgroundFile":
                                            this.BackGroundFile = s1[1];
                                            break;
                                        case "EVRVideoMode":
                                            // An unrecognised mode name matches no case and there
                                            // is no default arm, so EVRVideoMode keeps its
                                            // previous value. Both "VMR9" and
                                            // "VideoMixingRenderer9" select the same mode.
                                            switch (s1[1].Trim())
                                            {
                                                case "DirectShow":
                                                    EVRVideoMode = EVRPlayer.FilterTech.DirectShow;
                                                    break;
                                                case "MediaFoundation":
                                                    EVRVideoMode = EVRPlayer.FilterTech.MediaFoundation;
                                                    break;
                                                case "VideoMixingRenderer9":
                                                case "VMR9":
                                                    EVRVideoMode = EVRPlayer.FilterTech.VMR9;
                                                    break;
                                            }
                                            break;
                                        case "AspectRatio":
                                            // These short names are the ones SaveConfig's switch
                                            // writes. Text that matches none of them leaves
                                            // AspectRatio unchanged.
                                            switch (s1[1].Trim())
                                            {
                                                case "Mode_PreservePicture":
                                                    this.AspectRatio = MediaFoundation.EVR.MFVideoAspectRatioMode.MFVideoARMode_PreservePicture;
                                                    break;
                                                case "Mode_PanAndScan":
                                                    AspectRatio = MediaFoundation.EVR.MFVideoAspectRatioMode.MFVideoARMode_PanScan;
                                                    break;
                                                case "Mode_None":
                                                    AspectRatio = MediaFoundation.EVR.MFVideoAspectRatioMode.MFVideoARMode_None;
                                                    break;
                                                case "ScreenBest":
                                                    AspectRatio = MediaFoundation.EVR.MFVideoAspectRatioMode.MFVideoARMode_ScreenBest;
                                                    break;
                                                case "CustomFit":
                                                    this.AspectRatio = MediaFoundation.EVR.MFVideoAspectRatioMode.MFVideoARMode_Custom;
                                                    break;
                                            }
                                            break;
                                        case "PostProcessing":
                                            // These three values are trimmed, unlike the device
                                            // names below, which keep any surrounding spaces.
                                            this.PostProcessing = s1[1].Trim();
                                            break;
                                        case "AudioTrack":
                                            this.AudioTrack = s1[1].Trim();
                                            break;
                                        case "VideoSize":
                                            this.VideoSize = s1[1].Trim();
                                            break;
                                        case "EnableAudioRecord":
                                            this.EnableAudioRecord = int.Parse(s1[1].Trim());
                                            break;
                                        // Device keys carry a trailing tilde, and their values are
                                        // assigned without trimming.
                                        case "AudioDriver~":
                                            this.AudioDriver = s1[1];
                                            break;
                                        case "Mic1~":
                                            this.Mic1 = s1[1];
                                            break;
                                        case "Mic2~":
                                            this.Mic2 = s1[1];
                                            break;
                                        case "Mic3~":
                                            this.Mic3 = s1[1];
                                            break;
                                        case "Mic4~":
                                            this.Mic4 = s1[1];
                                            break;
                                        case "LineIn~":
                                            this.LineIn = s1[1];
                                            break;
                                        case "Playback~":
                                            this.Playback = s1[1];
                                            break;
                                        case "Monitor~":
                                            Monitor = s1[1];
                                            break;
                                        case "SaveWAVOption":
                                            // The key "SaveWAVOption" fills RecordOption,
                                            // mirroring SaveConfig.
                                            RecordOption = int.Parse(s1[1].Trim());
                                            break;
                                        case "EmailAddress":
                                            EmailAdress = s1[1];
                                            break;
                                        case "Password":
                                            Password = s1[1];
                                            break;
                                        case "Key":
                                            Key = s1[1];
                                            break;
                                        case "EnableAutoVolume":
                                            EnableAutoVolume = int.Parse(s1[1]);
                                            break;
                                        case "SongNumWidth":
                                            SongNumWidth = int.Parse(s1[1]);
                                            break;
                                        // The hyphenated key "E-VWidth" fills the field E_VWidth.
                                        case "E-VWidth":
                                            E_VWidth = int.Parse(s1[1]);
                                            break;
                                        case "TypeWide":
                                            TypeWide = int.Parse(s1[1]);
                                            break;
                                        case "ClassWide":
                                            ClassWide = int.Parse(s1[1]);
                                            break;
                                        case "TitleWide":
                                            TitleWide = int.Parse(s1[1]);
                                            break;
                                        case "SingerWidth":
                                            SingerWidth = int.Parse(s1[1]);
                                            break;
                                        case "AuthorWidth":
                                            AuthorWidth = int.Parse(s1[1]);
                                            break;
                                        case "ProducerWidth":
                                            ProducerWidth = int.Parse(s1[1]);
                                            break;
                                        case "LyricWide":
                                            LyricWide = int.Parse(s1[1]);
                                            break;
                                        case "VIPListSOngNumWidth":
                                            VIPListSOngNumWidth = int.Parse(s1[1]);
                                            break;
                                        case "VIPListTitleWidth":
                                            VIPListTitleWidth = int.Parse(s1[1]);
                                            break;
                                        case "VIPListSingerWidth":
                                            VIPListSingerWidth = int.Parse(s1[1]);
                                            break;
                                        case "VIPListAuthorWidth":
                                            VIPListAuthorWidth = int.Parse(s1[1]);
                                            break;
                                        case "VIPListLyricWidth":
                                            VIPListLyricWidth = int.Parse(s1[1]);
                                            break;
                                        case "ShowEV":
                                            ShowEV = int.Parse(s1[1]);
                                            break;
                                        case "ShowType":
                                            ShowType = int.Parse(s1[1]);
                                            break;
                                        case "ShowClass":
                                            ShowClass = int.Parse(s1[1]);
                                            break;
                                        case "ShowTitle":
                                            ShowTitle = int.Parse(s1[1]);
                                            break;
                                        case "ShowTone":
                                            ShowTone = int.Parse(s1[1]);
                                            break;
                                        case "ShowTempo":
                                            ShowTempo = int.Parse(s1[1]);
                                            break;
                                        case "ShowAuthor":
                                            ShowAuthor = int.Parse(s1[1]);
                                            break;
                                        case "ShowSinger":
                                            ShowSinger = int.Parse(s1[1]);
                                            break;
                                        case "ShowProducer":
                                            ShowProducer = int.Parse(s1[1]);
                                            break;
                                        case "ShowLyric":
                                            ShowLyric = int.Parse(s1[1]);
                                            break;
                                        case "SongListWidth":
                                            SongListWidth = int.Parse(s1[1]);
                                            break;
                                        case "SongListHeight":
                                            SongListHeight = int.Parse(s1[1]);
                                            break;
                                        // Catalog colours are copied as raw text with no parsing,
                                        // so an invalid colour string only causes trouble where it
                                        // is later used.
                                        case "SongCatalogWindowBackgroundColor":
                                            SongCatalogWindowBackgroundColor = s1[1];
                                            break;
                                        case "SongCatalogButtonBackgroundColor":
                                            SongCatalogButtonBackgroundColor = s1[1];
                                            break;
                                        case "SongCatalogButtonTextColor":
                                            SongCatalogButtonTextColor = s1[1];
                                            break;
                                        case "SongCatalogRowHeaderBackgroundColor":
                                            SongCatalogRowHeaderBackgroundColor = s1[1];
                                            break;
                                        case "SongCatalogRowHeaderTextColor":
                                            SongCatalogRowHeaderTextColor = s1[1];
                                            break;
                                        case "SongCatalogEvenRowColor":
                                            SongCatalogEvenRowColor = s1[1];
                                            break;
                                        case "SongCatalogOddRowColor":
                                            SongCatalogOddRowColor = s1[1];
                                            break;
                                        case "SongCatalogSelectColor":
                                            SongCatalogSelectColor = s1[1];
                                            break;
                                        case "SongCatalogSearchboxBackground":
                                            SongCatalogSearchboxBackground = s1[1];
                                            break;
                                        case "SongCatalogSearchboxTextColor":
                                            SongCatalogSearchboxTextColor = s1[1];
                                            break;
                                        case "XMLShadowColorM":
                                            // Text and shadow colours go through
                                            // FontSettings.ParseColor. Any exception it throws
                                            // ends the read through the inner handler.
                                            XMLShadowColorM = FontSettings.ParseColor(s1[1]);
                                            break;
                                        case "XMLShadowColorF":
                                            XMLShadowColorF = FontSettings.ParseColor(s1[1]);
                                            break;
                                        case "XMLShadowColorD":
                                            XMLShadowColorD = FontSettings.ParseColor(s1[1]);
                                            break;
                                        case "MColor":
                                            MColor = FontSettings.ParseColor(s1[1]);
                                            break;
                                        case "FColor":
                                            FColor = FontSettings.ParseColor(s1[1]);
                                            break;
                                        case "DColor":
                                            DColor = FontSettings.ParseColor(s1[1]);
                                            break;
                                        // The P colour keys end in a tilde, as SaveConfig writes
                                        // them.
                                        case "PColorD~":
                                            PColorD = FontSettings.ParseColor(s1[1]);
                                            break;
                                        case "PColorM~":
                                            PColorM = FontSettings.ParseColor(s1[1]);
                                            break;
                                        case "PColorF~":
                                            PColorF = FontSettings.ParseColor(s1[1]);
                                            break;
                                        case "ScoreColor~":
                                            this.ScoreColor = FontSettings.ParseColor(s1[1]);
                                            break;
                                        case "SystemMessageColor~":
                                            this.SystemMessageColor = FontSettings.ParseColor(s1[1]);
                                            break;
                                        case "TextBorderColorM":
                                            // Each border key gets its own new brush, which also
                                            // separates the three fields that the constructor
                                            // pointed at one shared brush.
                                            TextBorderColorM = new SolidColorBrush(FontSettings.ParseColor(s1[1]));
                                            break;
                                        case "TextBorderColorF":
                                            TextBorderColorF = new SolidColorBrush(FontSettings.ParseColor(s1[1]));
                                            break;
                                        case "TextBorderColorD":
                                            TextBorderColorD = new SolidColorBrush(FontSettings.ParseColor(s1[1]));
                                            break;
                                        case "ScoreBorder~":
                                            this.ScoreBorder = new SolidColorBrush(FontSettings.ParseColor(s1[1]));
                                            break;
                                        // "ScoreFontSize~" sets ScoreFontSize, while the key
                                        // "ScoreFontSize" further down sets DisplayFontSize.
                                        case "ScoreFontSize~":
                                            ScoreFontSize = int.Parse(s1[1]);
                                            break;
                                        case "ClapOff":
                                            ClapOff = int.Parse(s1[1]);
                                            break;
                                        case "pitchshift#State":
                                            // The file text "Disabled" maps to the None decoder.
                                            // Text outside the three listed cases leaves
                                            // PreferAudioDecoder unchanged.
                                            switch (s1[1].Trim())
                                            {
                                                case "Disabled":
                                                    PreferAudioDecoder = EVRPlayer.AudioDecoder.None;
                                                    break;
                                                case "VST":
                                                    this.PreferAudioDecoder = EVRPlayer.AudioDecoder.VST;
                                                    break;
                                                case "AudioUnit":
                                                    PreferAudioDecoder = EVRPlayer.AudioDecoder.AudioUnit;
                                                    break;
                                            }
                                            break;
                                        case "RotateTime":
                                            RotateTime = int.Parse(s1[1]);
                                            break;
                                        // The key "XMLFont" fills XMLFontSize.
                                        case "XMLFont":
                                            this.XMLFontSize = int.Parse(s1[1]);
                                            break;
                                        // This tilde-less key sets DisplayFontSize, not
                                        // ScoreFontSize.
                                        case "ScoreFontSize":
                                            this.DisplayFontSize = int.Parse(s1[1]);
                                            break;
                                        case "RecordingLocation":
                                            RecordingLocation = s1[1];
                                            break;
                                        case "BackGroundImageLocation":
                                            this.BackGroundImageLocation = s1[1];
                                            break;
                                        case "BackgroundVideoLocation":
                                            this.BackGroundVideoLocation = s1[1];
                                            break;
                                        case "ClapsLocation":
                                            this.ClapsLocation = s1[1];
                                            break;
                                        case "WssPort":
                                            this.WssPort = int.Parse(s1[1]);
                                            break;
                                        case "WaitTime":
                                            WaitTime = int.Parse(s1[1]);
                                            break;
                                        case "Mic_Selected":
                                            this.MicSelected = bool.Parse(s1[1]);
                                            break;
                                        case "LineIn_Selected":
                                            LineinSelected = bool.Parse(s1[1]);
                                            break;
                                        case "EnableMixer":
                                            EnableMixer = bool.Parse(s1[1]);
                                            break;
                                        // The key is spelled "MyDesiedTone", matching SaveConfig,
                                        // while the field is MyDesiredTone.
                                        case "MyDesiedTone":
                                            MyDesiredTone = s1[1];
                                            break;
                                        case "EnableNotes":
                                            EnableNotes = bool.Parse(s1[1]);
                                            break;
                                        case "EnableSmallVideo":
                                            EnableSmallVideo = bool.Parse(s1[1]);
                                            break;
                                        case "PlayNextSong":
                                            PlayNextSong = bool.Parse(s1[1]);
                                            break;
                                        case "Mixing":
                                            Mixing = int.Parse(s1[1]);
                                            break;
                                        case "SampleType":
                                            SampleType = int.Parse(s1[1]);
                                            break;
                                        case "ShuffleBG":
                                            this.ShuffleBG = int.Parse(s1[1]);
                                            break;
                                        case "MasterCode":
                                            MasterCode = s1[1];
                                            break;
                                        // The key "VonbcSPLITTER" fills VOBSPLITTER, mirroring the
                                        // line SaveConfig writes.
                                        case "VonbcSPLITTER":
                                            VOBSPLITTER = s1[1];
                                            break;
                                        case "MKVSPLITTER":
                                            this.MKVSPLITTER = s1[1];
                                            break;
                                    }
                                }
                            }
                            while (sr.Peek() != -1);
                            // Closing the reader also closes the FileStream beneath it. The later
                            // Close and Dispose calls then have no further effect.
                            sr.Close();
                            fs.Close();
                            sr.Dispose();
                            fs.Dispose();
                        }
                        catch (Exception eee)
                        {
                            // The full exception text is shown to the user and reading stops.
                            // Fields assigned from earlier lines keep their new values, and fields
                            // for later lines keep the values they had before.
                            MessageBox.Show(eee.ToString());
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Writes every persisted setting to Dir + "Configure.ini" as UTF-16 "key&lt;TAB&gt;value"
        /// lines, replacing any earlier file. Line order does not matter to ReadConfig, which
        /// matches keys rather than positions. Opening the file happens before the try, so failing
        /// to create it, for example when the folder does not exist, throws to the caller. Errors
        /// while writing are shown in a message box instead.
        /// </summary>
        public void SaveConfig(String Dir)//save config file
        {
            // FileMode.Create creates the file or truncates an existing one to zero length before
            // anything is written.
            FileStream fs = new FileStream(Dir + "Configure.ini", FileMode.Create);
            // Encoding.Unicode matches ReadConfig. StreamWriter writes the UTF-16 byte-order mark
            // at the start of the new file.
            StreamWriter sw = new StreamWriter(fs, Encoding.Unicode);
            try
            {
                // Values are written without escaping, so a value containing a tab or a line break
                // would split differently when read back.
                sw.WriteLine("Latency" + "\t" + Latency.ToString());
                sw.WriteLine("Volume~" + "\t" + Volume.ToString());
                // Separators go only between items. Three items are written as "a,b,c" and an
                // empty list writes just the key and a tab, which ReadConfig ignores because the
                // value is shorter than two characters.
                sw.Write("MicEffect~" + "\t");
                for (int i = 0; i < this.MicEffect.Count; i += 1)
                {
                    sw.Write(MicEffect[i]);
                    if (i < this.MicEffect.Count - 1)
                    {
                        sw.Write(",");
                    }
                }
                sw.WriteLine();
                // The music list uses "|" between items, the character ReadConfig splits on.
                sw.Write("MusicEffect~" + "\t");
                for (int i = 0; i < this.MusicEffect.Count; i += 1)
                {
                    sw.Write(MusicEffect[i]);
                    if (i < MusicEffect.Count - 1)
                    {
                        sw.Write("|");
                    }
                }
                sw.WriteLine();
                // RecordOption is written under "SaveWAVOption", the key ReadConfig maps back to
                // it.
                sw.WriteLine("SaveWAVOption" + "\t" + RecordOption.ToString());
                sw.WriteLine("PlayBackMode" + "\t" + this.PlayBackMode);
                sw.WriteLine("BitDeep" + "\t" + BitDeep.ToString());
                sw.WriteLine("SampleRate" + "\t" + SampleRate.ToString());
                // bool.ToString writes "True" or "False", which bool.Parse accepts on read.
                sw.WriteLine("Topmost" + "\t" + Topmost.ToString());
                sw.WriteLine("FirstTextAllign" + "\t" + FirstTextAllign);
                sw.WriteLine("SecondTextAllign" + "\t" + SecondTextAllign);
                sw.WriteLine("BackgroundFile" + "\t" + this.BackGroundFile);
                // The enum member name is written, and ReadConfig's switch must list that same
                // name for the mode to be restored.
                sw.WriteLine("EVRVideoMode" + "\t" + this.EVRVideoMode.ToString());
                // This switch expression mirrors the names in ReadConfig. The discard arm covers
                // PreservePicture and any other value, so an unlisted mode is saved as
                // "Mode_PreservePicture".
                sw.WriteLine("AspectRatio" + "\t" + (this.AspectRatio switch
                {
                    MediaFoundation.EVR.MFVideoAspectRatioMode.MFVideoARMode_PanScan => "Mode_PanAndScan",
                    MediaFoundation.EVR.MFVideoAspectRatioMode.MFVideoARMode_None => "Mode_None",
                    MediaFoundation.EVR.MFVideoAspectRatioMode.MFVideoARMode_ScreenBest => "ScreenBest",
                    MediaFoundation.EVR.MFVideoAspectRatioMode.MFVideoARMode_Custom => "CustomFit",
                    _ => "Mode_PreservePicture"
                }));
                sw.WriteLine("PostProcessing" + "\t" + this.PostProcessing);
                sw.WriteLine("AudioTrack" + "\t" + this.AudioTrack);
                sw.WriteLine("VideoSize" + "\t" + this.VideoSize);
                sw.WriteLine("EnableAudioRecord" + "\t" + this.EnableAudioRecord.ToString());
                // Device names are written with tilde-suffixed keys and untrimmed values, exactly
                // as ReadConfig expects.
                sw.WriteLine("AudioDriver~" + "\t" + AudioDriver);
                sw.WriteLine("Mic1~" + "\t" + this.Mic1);
                sw.WriteLine("Mic2~" + "\t" + this.Mic2);
                sw.WriteLine("Mic3~" + "\t" + this.Mic3);
                sw.WriteLine("Mic4~" + "\t" + this.Mic4);
                sw.WriteLine("LineIn~" + "\t" + this.LineIn);
                sw.WriteLine("Playback~" + "\t" + this.Playback);
                sw.WriteLine("Monitor~" + "\t" + Monitor);
                // The field EmailAdress is written under the key "EmailAddress", the key
                // ReadConfig reads.
                sw.WriteLine("EmailAddress" + "\t" + EmailAdress);
                sw.WriteLine("Password" + "\t" + Password);
                sw.WriteLine("Key" + "\t" + Key);
                sw.WriteLine("EnableAutoVolume" + "\t" + EnableAutoVolume.ToString());
                sw.WriteLine("SongNumWidth" + "\t" + SongNumWidth.ToString());
                sw.WriteLine("E-VWidth" + "\t" + E_VWidth.ToString());
                sw.WriteLine("TypeWide" + "\t" + TypeWide.ToString());
                sw.WriteLine("ClassWide" + "\t" + ClassWide.ToString());
                sw.WriteLine("TitleWide" + "\t" + TitleWide.ToString());
                sw.WriteLine("AuthorWidth" + "\t" + AuthorWidth.ToString());
                sw.WriteLine("SingerWidth" + "\t" + SingerWidth.ToString());
                sw.WriteLine("ProducerWidth" + "\t" + ProducerWidth.ToString());
                sw.WriteLine("LyricWide" + "\t" + LyricWide.ToString());
                sw.WriteLine("VIPListSOngNumWidth" + "\t" + VIPListSOngNumWidth.ToString());
                sw.WriteLine("VIPListTitleWidth" + "\t" + VIPListTitleWidth.ToString());
                sw.WriteLine("VIPListSingerWidth" + "\t" + VIPListSingerWidth.ToString());
                sw.WriteLine("VIPListAuthorWidth" + "\t" + VIPListAuthorWidth.ToString());
                sw.WriteLine("VIPListLyricWidth" + "\t" + VIPListLyricWidth.ToString());
                // Visibility switches are written as plain integers in any order, since ReadConfig
                // matches them by key.
                sw.WriteLine("ShowType" + "\t" + ShowType.ToString());
                sw.WriteLine("ShowClass" + "\t" + ShowClass.ToString());
                sw.WriteLine("ShowTone" + "\t" + ShowTone.ToString());
                sw.WriteLine("ShowTempo" + "\t" + ShowTempo.ToString());
                sw.WriteLine("ShowEV" + "\t" + ShowEV.ToString());
                sw.WriteLine("ShowAuthor" + "\t" + ShowAuthor.ToString());
                sw.WriteLine("ShowSinger" + "\t" + ShowSinger.ToString());
                sw.WriteLine("ShowTitle" + "\t" + ShowTitle.ToString());
                sw.WriteLine("ShowProducer" + "\t" + ShowProducer.ToString());
                sw.WriteLine("ShowLyric" + "\t" + ShowLyric.ToString());
                sw.WriteLine("SongListWidth" + "\t" + SongListWidth.ToString());
                sw.WriteLine("SongListHeight" + "\t" + SongListHeight.ToString());
                // Catalog colours are written back as the exact strings held, whether or not they
                // are valid colours.
                sw.WriteLine("SongCatalogWindowBackgroundColor" + "\t" + this.SongCatalogWindowBackgroundColor);
                sw.WriteLine("SongCatalogButtonBackgroundColor" + "\t" + this.SongCatalogButtonBackgroundColor);
                sw.WriteLine("SongCatalogButtonTextColor" + "\t" + this.SongCatalogButtonTextColor);
                sw.WriteLine("SongCatalogRowHeaderBackgroundColor" + "\t" + this.SongCatalogRowHeaderBackgroundColor);
                sw.WriteLine("SongCatalogRowHeaderTextColor" + "\t" + this.SongCatalogRowHeaderTextColor);
                sw.WriteLine("SongCatalogSearchboxBackground" + "\t" + this.SongCatalogSearchboxBackground);
                sw.WriteLine("SongCatalogSearchboxTextColor" + "\t" + this.SongCatalogSearchboxTextColor);
                sw.WriteLine("SongCatalogEvenRowColor" + "\t" + this.SongCatalogEvenRowColor);
                sw.WriteLine("SongCatalogOddRowColor" + "\t" + this.SongCatalogOddRowColor);
                sw.WriteLine("SongCatalogSelectColor" + "\t" + this.SongCatalogSelectColor);
                // Color.ToString yields "#AARRGGBB" text, for example "#FF0000FF" for Colors.Blue,
                // which ReadConfig hands to FontSettings.ParseColor.
                sw.WriteLine("XMLShadowColorM" + "\t" + XMLShadowColorM.ToString());
                sw.WriteLine("XMLShadowColorF" + "\t" + XMLShadowColorF.ToString());
                sw.WriteLine("XMLShadowColorD" + "\t" + XMLShadowColorD.ToString());
                sw.WriteLine("MColor" + "\t" + MColor.ToString());
                sw.WriteLine("FColor" + "\t" + FColor.ToString());
                sw.WriteLine("DColor" + "\t" + DColor.ToString());
                sw.WriteLine("PColorM~" + "\t" + PColorM.ToString());
                sw.WriteLine("PColorF~" + "\t" + PColorF.ToString());
                sw.WriteLine("PColorD~" + "\t" + PColorD.ToString());
                sw.WriteLine("SystemMessageColor~" + "\t" + SystemMessageColor.ToString());
                // Only the brush's Color is stored, so any other brush property, such as opacity,
                // is not preserved.
                sw.WriteLine("TextBorderColorM" + "\t" + TextBorderColorM.Color.ToString());
                sw.WriteLine("TextBorderColorF" + "\t" + TextBorderColorF.Color.ToString());
                sw.WriteLine("TextBorderColorD" + "\t" + TextBorderColorD.Color.ToString());
                sw.WriteLine("ClapOff" + "\t" + ClapOff.ToString());
                // The decoder is written with its enum name under "pitchshift#State". ReadConfig
                // restores it only when that name is one of the texts its switch lists.
                sw.WriteLine("pitchshift#State" + "\t" + this.PreferAudioDecoder.ToString());
                sw.WriteLine("RotateTime" + "\t" + RotateTime.ToString());
                sw.WriteLine("XMLFont" + "\t" + XMLFontSize.ToString());
                // DisplayFontSize goes under "ScoreFontSize", while ScoreFontSize itself is
                // written further down under "ScoreFontSize~".
                sw.WriteLine("ScoreFontSize" + "\t" + DisplayFontSize.ToString());
                sw.WriteLine("Font" + "\t" + this.Font);
                // The key "BorderThiness" must stay spelled this way to match ReadConfig. The
                // number is formatted with the current culture.
                sw.WriteLine("BorderThiness" + "\t" + BorderThickness.ToString());
                sw.WriteLine("FontWeight" + "\t" + fontweight.ToString());
                sw.WriteLine("FontStyle" + "\t" + fontstyle.ToString());
                sw.WriteLine("Language" + "\t" + Language);
                sw.WriteLine("RecordingLocation" + "\t" + RecordingLocation);
                sw.WriteLine("BackGroundImageLocation" + "\t" + this.BackGroundImageLocation);
                sw.WriteLine("BackgroundVideoLocation" + "\t" + this.BackGroundVideoLocation);
                sw.WriteLine("ClapsLocation" + "\t" + this.ClapsLocation);
                sw.WriteLine("WssPort" + "\t" + WssPort.ToString());
                // The field wss is written under "WSonStartup", the key ReadConfig maps back to
                // wss.
                sw.WriteLine("WSonStartup" + "\t" + wss.ToString());
                sw.WriteLine("mp3server" + "\t" + mp3server);
                sw.WriteLine("WaitTime" + "\t" + WaitTime.ToString());
                sw.WriteLine("Mic_Selected" + "\t" + MicSelected.ToString());
                sw.WriteLine("LineIn_Selected" + "\t" + LineinSelected.ToString());
                sw.WriteLine("ScoreColor~" + "\t" + ScoreColor.ToString());
                // ScoreBorder is saved by its Color, just like the text border brushes.
                sw.WriteLine("ScoreBorder~" + "\t" + this.ScoreBorder.Color.ToString());
                sw.WriteLine("ScoreFontSize~" + "\t" + ScoreFontSize.ToString());
                sw.WriteLine("EnableMixer" + "\t" + EnableMixer.ToString());
                // The key "MyDesiedTone" must keep this spelling for the value to be read back.
                sw.WriteLine("MyDesiedTone" + "\t" + MyDesiredTone);
                sw.WriteLine("EnableNotes" + "\t" + EnableNotes.ToString());
                sw.WriteLine("EnableSmallVideo" + "\t" + EnableSmallVideo.ToString());
                sw.WriteLine("PlayNextSong" + "\t" + PlayNextSong.ToString());
                sw.WriteLine("Mixing" + "\t" + Mixing.ToString());
                sw.WriteLine("MasterCode" + "\t" + this.MasterCode);
                // VOBSPLITTER is written under "VonbcSPLITTER", matching ReadConfig.
                sw.WriteLine("VonbcSPLITTER" + "\t" + VOBSPLITTER);
                sw.WriteLine("MKVSPLITTER" + "\t" + MKVSPLITTER);
                sw.WriteLine("DeleteFolder" + "\t" + DeleteFolder);
                sw.WriteLine("SampleType" + "\t" + SampleType.ToString());
                sw.WriteLine("ShuffleBG" + "\t" + this.ShuffleBG.ToString());
                // Closing the writer flushes its buffered text to the file and closes the
                // FileStream. Until this runs, some lines may still sit in memory.
                sw.Close();
                fs.Close();
                sw.Dispose();
                fs.Dispose();
            }
            catch (Exception exx)
            {
                // The full exception text is shown to the user. The file may then be incomplete,
                // because it was truncated when opened.
                MessageBox.Show(exx.ToString());
            }
        }
    }
}
