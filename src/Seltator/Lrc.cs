/*
 * Parses UTF-16 lyric files laid out as bracketed header tags, then a line whose first bracketed
 * token is Opening, then timed lines. LoadLrc reads only the header into an LrcIni and picks a
 * language code from the artist. ReadLrc reads only the timed part into ReadLrcData entries, each
 * a pair of parallel time and text lists. Read errors are shown in a message box instead of being
 * thrown, so callers get partial or empty results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Documents;
using System.Windows;

namespace Seltator
{
    internal sealed class Lrc : IDisposable
    {
        /// <summary>
        /// Null until ReadLrc finds an existing file; Dispose sets it back to null.
        /// </summary>
        public List<ReadLrcData> LrcDataList;

        // the lines as the player window's .lrc lyric engine reads them (none when the file could not be read)
        public List<ReadLrcData> axf { get { return LrcDataList ?? (LrcDataList = new List<ReadLrcData>()); } }

        internal Lrc()
        {

        }
        /// <summary>
        /// Parses at once; a missing file leaves LrcDataList null.
        /// </summary>
        public Lrc(string filename)
        {
            ReadLrc(filename);
        }


        public void ReadLrc(string filename)
        {

            FileInfo fs = new FileInfo(filename);
            ReadLrcData model = new ReadLrcData();
            if (fs.Exists)
            {
                try
                {
                    // The list is created before reading, so entries finished before an exception
                    // stay in it.
                    LrcDataList = new List<ReadLrcData>();//歌词文件内容类型
                    model.TimeList = new List<long>();
                    model.WorldList = new List<string>();
                    // Stays false until the Opening line, so header lines are skipped.
                    bool isBegin = false;
                    using (FileStream fileStream = new FileStream(filename, FileMode.Open))
                    {
                        using (StreamReader reader = new StreamReader(fileStream, Encoding.Unicode))
                        {
                            char[] charSplit = { '[', ']' };

                            string readLine;
                            string[] vs;
                            do
                            {
                                readLine = reader.ReadLine();
                                vs = readLine.Split(charSplit);
                                if (vs.Length > 1 && vs[1] == "Opening")
                                {
                                    isBegin = true;
                                }
                                if (isBegin)
                                {
                                    char[] charSplit1 = { '[', ']', ':', ':' };
                                    vs = readLine.Split(charSplit1);
                                    if (vs.Length > 4)
                                    {
                                        // Needs at least five parts: [01:02:03]text splits into
                                        // "", 01, 02, 03, text. The first two characters of each
                                        // number field give 1*60000 + 2*1000 + 3 = 62003; the
                                        // third field is added unscaled.
                                        long vs1 = int.Parse(vs[1].Substring(0, 2)) * 60000 + int.Parse(vs[2].Substring(0, 2)) * 1000 + int.Parse(vs[3].Substring(0, 2));
                                        // A '/' line adds a ↓ marker at its time to the current
                                        // model without closing it, so the marker becomes the
                                        // first item of the entry built by the next '<' line.
                                        // Lines with neither character are dropped.
                                        if (vs[4].Contains('/'))
                                        {
                                            model.TimeList.Add(vs1);
                                            model.WorldList.Add("↓");
                                        }
                                        else if (vs[4].Contains('<'))
                                        {
                                            char[] charSplit2 = { '<', '>', };

                                            string[] vs3 = vs[4].Split(charSplit2);
                                            model.TimeList.Add(vs1);
                                            // Text before the first '<' is timed with the line's
                                            // own stamp.
                                            model.WorldList.Add(vs3[0]);

                                            if (vs3.Length > 1)
                                            {
                                                for (int i = 1; i < vs3.Length; i++)
                                                {
                                                    // Each later non-empty segment must hold six digits
                                                    // mmssxx, a full-width comma and the word:
                                                    // 010203，abc gives 60000 + 2000 + 3 = 62003 and the
                                                    // word abc. Without that comma IndexOf returns -1,
                                                    // Substring throws, and the catch shows the message.
                                                    if (vs3[i].Length == 0) continue;
                                                    string vs4 = vs3[i].Substring(0, vs3[i].IndexOf('，'));
                                                    long vs2 = int.Parse(vs4.Substring(0, 2)) * 60000 + int.Parse(vs4.Substring(2, 2)) * 1000 + int.Parse(vs4.Substring(4, 2));
                                                    model.TimeList.Add(vs2);
                                                    string word = vs3[i].Substring(vs3[i].IndexOf('，') + 1, vs3[i].Length - vs4.Length - 1);
                                                    model.WorldList.Add(word);
                                                }
                                            }

                                            // Only '<' lines close an entry: the entry is stored
                                            // and a fresh model is started.
                                            LrcDataList.Add(model);
                                            model = new ReadLrcData();
                                            model.TimeList = new List<long>();
                                            model.WorldList = new List<string>();


                                        }
                                    }
                                }
                            }
                            while (reader.Peek() != -1);
                            reader.Close();
                        }
                        fileStream.Close();
                    }
                }
                catch (Exception ex1)
                {
                    MessageBoxResult result = MessageBox.Show(ex1.Message);
                }
            }

        }

        public void Dispose()
        {
            // After this, axf still works by lazily creating a new empty list.
            LrcDataList?.Clear();
            LrcDataList = null;
        }

        internal static LrcIni LoadLrc(string filename)
        {
            // Missing files return this default object with no Filename or LanguageCode set.
            LrcIni lrcNew = new LrcIni();
            FileInfo fileInfo = new FileInfo(filename);
            if (fileInfo.Exists)
            {
                try
                {
                    FileStream fileStream = new FileStream(filename, FileMode.Open);
                    StreamReader reader = new StreamReader(fileStream, Encoding.Unicode);//设置上UNICODE码，且带BOM头；若是通用格式，请编用UTF-8
                    char[] charSplit1 = { '[', ']', ':' };
                    string readLine;
                    string[] vs;
                    do
                    {
                        readLine = reader.ReadLine();

                        vs = readLine.Split(charSplit1);
                        // Lines with fewer than two parts carry no tag and are skipped; continue
                        // inside a do-while still evaluates the Peek condition.
                        if (vs.Length < 2) continue;
                        switch (vs[1])
                        { 
                            case "al":
                                // The value is the third part, so a ':' inside a value cuts it
                                // short: [ti:Song] gives Title Song.
                                lrcNew.Album = readLine.Split(charSplit1)[2];
                                break;
                            case "ar":
                                lrcNew.Artist = readLine.Split(charSplit1)[2];
                                break;
                            case "ti":
                                lrcNew.Title = readLine.Split(charSplit1)[2];
                                break;
                            case "by":
                                lrcNew.Editor = readLine.Split(charSplit1)[2];
                                break;
                        }
                        if (vs[1] == "Opening")
                        {
                            break;
                        }
                    }
                    while (reader.Peek() != -1);
                    reader.Close();
                    fileStream.Close();
                    // Filename is set only when the header was read without error.
                    lrcNew.Filename = fileInfo.FullName;
                }
                catch (Exception ex1)
                {
                    MessageBoxResult result = MessageBox.Show(ex1.Message);
                }
                // The language is picked even after a read error, from whatever Artist holds.
                if (IsAllChinese(lrcNew.Artist))
                {
                    lrcNew.LanguageCode = "zhCN";
                }
                else
                {
                    lrcNew.LanguageCode = "En";
                }
            }
            return lrcNew;

        }

        //判断字符串是否全为中文
        public static bool IsAllChinese(string text)
        {
            // True only for a non-empty string whose every character lies in U+4E00–U+9FA5 or is
            // one of ，《》. Null and empty strings return false.
            bool flag = false;
            if (text == null)
            {
                return flag;
            }
            foreach (char c in text)
            {
                if (!(c >= 0x4e00 && c <= 0x9fa5) && !(c == '，' || c == '《' || c == '》'))
                {
                    flag = false;
                    break;
                }
                else
                {
                    flag = true;
                }
            }
            return flag;
        }
    }
}
