/*
 * Keeps a list of SongRecord objects in memory and persists it to the UTF-16 text file "a.recs" in
 * the current working directory, as one "Key value" line per field. Save writes each record as a
 * block of exactly 25 lines, and Load reads the file back 25 lines at a time, filling fields by
 * key and appending one record per block. The block length is the contract between the two
 * methods. Both methods catch exceptions and show them in a WPF message box instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows;

namespace A
{
#pragma warning disable

    /// <summary>
    /// Owns the in-memory list and is the only code here that reads or writes the record file.
    /// </summary>
    sealed class RecordStore
    {

        /// <summary>
        /// The list starts empty and is public, so callers add records directly before calling
        /// Save.
        /// </summary>
        public List<SongRecord> records; public RecordStore()
        {
            this.records = new List<SongRecord>();


        }

        /// <summary>
        /// Appends to records without clearing it, so calling Load twice adds the file's blocks
        /// twice. If the file is missing, the method returns quietly.
        /// </summary>
        public void Load()
        {
           
            SongRecord p;
            // The relative name resolves against the process's current directory, not the
            // executable's folder.
            FileInfo f = new FileInfo("a.recs");
            if (f.Exists == true)
            {
                try
                {
                    
                    using FileStream fs = new System.IO.FileStream("a.recs",FileMode.Open);

                    using StreamReader sr =
                                   new StreamReader(fs, Encoding.Unicode);
                    string s;
                    int rc,ps;
                    char[] delimiterChars = { ' ' }; string[] words;
                    // This object receives the first block's fields; the switch below creates
                    // later objects.
                    p = new SongRecord();

                    rc = 0;
                    // The do-while reads at least one block, so an empty file makes the first
                    // ReadLine return null, Split throw, and control land in the catch.
                    do
                    {
                        // A record is always exactly 25 lines, whatever those lines contain. A
                        // line with no space, or an unknown key, still uses one of the 25 slots.
                        for (ps = 0; ps < 25; ps++)
                        {
                            s = sr.ReadLine();

                            // The limit of 2 splits only at the first space, so values may contain
                            // spaces: "Name My Song" gives key "Name" and value "My Song". A line
                            // "Name " with an empty value still yields two parts, so Name becomes
                            // "".
                            words = s.Split(delimiterChars, 2);

                            if (words.Length == 2)
                            {
                                switch (words[0])
                                {
                                    case "Record":
                                        // A new SongRecord is made only when a Record line appears
                                        // after at least one block has been added. Without that
                                        // line, later blocks write into the same object held by p.
                                        if (rc > 0)
                                        {
                                            p = new SongRecord();
                                        }

                                        p.RecordId = words[1];
                                        break;
                                    case "FileSize":
                                        // int.Parse throws FormatException on non-numeric text.
                                        // The exception aborts the rest of the file, but records
                                        // already added stay in the list.
                                        p.FileSize = int.Parse(words[1]);
                                        break;
                                    case "PlayTime":
                                        p.PlayTime = int.Parse(words[1]);
                                        break;
                                    case "ScoreInit":
                                        p.ScoreInit = int.Parse(words[1]);
                                        break;
                                    case "ScoreDiff":
                                        p.ScoreDiff = int.Parse(words[1]);
                                        break;
                                    case "TotalNotes":
                                        p.TotalNotes = int.Parse(words[1]);
                                        break;
                                    case "GoldenNotes":
                                        p.GoldenNotes = int.Parse(words[1]);
                                        break;
                                    case "RapNotes":
                                        p.RapNotes = int.Parse(words[1]);
                                        break;
                                    case "VocalsStart":
                                        p.VocalsStart = int.Parse(words[1]);
                                        break;
                                    case "VocalsEnd":
                                        p.VocalsEnd = int.Parse(words[1]);
                                        break;
                                    case "PlayerScore":
                                        p.PlayerScore = int.Parse(words[1]);
                                        break;
                                    case "MaxScore":
                                        p.MaxScore = int.Parse(words[1]);
                                        break;
                                    case "Reserved1":
                                        p.Reserved1 = int.Parse(words[1]);
                                        break;
                                    case "Reserved2":
                                        p.Reserved2 = int.Parse(words[1]);
                                        break;
                                    case "Reserved3":
                                        p.Reserved3 = int.Parse(words[1]);
                                        break;
                                    case "Reserved4":
                                        p.Reserved4 = int.Parse(words[1]);
                                        break;
                                    case "Name":
                                        p.Name = words[1];
                                        break;
                                    case "FolderPath":
                                        p.FolderPath = words[1];
                                        break;
                                    case "FilePath":
                                        p.FilePath = words[1];
                                        break;
                                    case "Audio":
                                        p.Audio = words[1];
                                        break;
                                    case "Cover":
                                        p.Cover = words[1];
                                        break;
                                    case "Background":
                                        p.Background = words[1];
                                        break;
                                    case "ReservedText":
                                        p.ReservedText = words[1];
                                        break;
                                    case "OwnerName":
                                        p.OwnerName = words[1];
                                        break;
                                    case "Birthday":
                                        p.Birthday = words[1];
                                        break;
                                    case "MyScore":
                                        p.MyScore = words[1];
                                        break;
                                }
                            }

                            // The 25th line closes the block, so p is added only after all its
                            // fields are set. A file that ends mid-block makes ReadLine return
                            // null, and Split throws before the partial record is added.
                            if (ps == 24)
                            {

                                records.Add(p);
                                rc++;
                            }
                        }
                    }
                    while (sr.Peek() != -1);

                    // Peek returning -1 above means no characters remain, which ends the loop
                    // after a whole block.
                    sr.Close();
                    fs.Close();

                    sr.Dispose();
                    fs.Dispose();
                }
                catch (Exception e)
                {
                    // Errors are shown to the user rather than rethrown, so callers cannot tell a
                    // failed load from a successful one.
                    MessageBoxResult r;
                    r = System.Windows.MessageBox.Show(e.ToString());
                }
            }
        }



        /// <summary>
        /// FileMode.Create truncates an existing file, so the file ends up holding exactly the
        /// current list.
        /// </summary>
        public void Save()
        {
            FileStream fs = new System.IO.FileStream("a.recs",FileMode.Create);
            
            StreamWriter sw =
           new StreamWriter(fs, Encoding.Unicode);

            try
            {
                // Each iteration writes 25 lines, matching the block length Load expects. The key
                // order differs from Load's switch, which is harmless because Load matches by key.
                // Adding or removing a line here requires changing Load's count of 25.
                for (int icount = 0; icount < records.Count; icount++)
                {
                    sw.WriteLine("FileSize " + records[icount].FileSize.ToString());

                    sw.WriteLine("PlayTime " + records[icount].PlayTime.ToString());

                    sw.WriteLine("ScoreInit " + records[icount].ScoreInit.ToString());

                    sw.WriteLine("ScoreDiff " + records[icount].ScoreDiff.ToString());

                    sw.WriteLine("TotalNotes " + records[icount].TotalNotes.ToString());

                    sw.WriteLine("RapNotes " + records[icount].RapNotes.ToString());

                    sw.WriteLine("GoldenNotes " + records[icount].GoldenNotes.ToString());

                    sw.WriteLine("VocalsEnd " + records[icount].VocalsEnd.ToString());

                    sw.WriteLine("VocalsStart " + records[icount].VocalsStart.ToString());

                    sw.WriteLine("PlayerScore " + records[icount].PlayerScore.ToString());

                    sw.WriteLine("MaxScore " + records[icount].MaxScore.ToString());

                    sw.WriteLine("Reserved1 " + records[icount].Reserved1.ToString());

                    sw.WriteLine("Reserved2 " + records[icount].Reserved2.ToString());

                    sw.WriteLine("Reserved3 " + records[icount].Reserved3.ToString());

                    sw.WriteLine("Reserved4 " + records[icount].Reserved4.ToString());

                    // A null string concatenates as empty, writing "MyScore ", which Load reads
                    // back as "". A value that contains a line break would split into two lines
                    // and shift every later block.
                    sw.WriteLine("MyScore " + records[icount].MyScore);

                    sw.WriteLine("OwnerName " + records[icount].OwnerName);

                    sw.WriteLine("Birthday " + records[icount].Birthday);

                    sw.WriteLine("Name " + records[icount].Name);

                    sw.WriteLine("FolderPath " + records[icount].FolderPath);

                    sw.WriteLine("FilePath " + records[icount].FilePath);

                    sw.WriteLine("Audio " + records[icount].Audio);

                    sw.WriteLine("Cover " + records[icount].Cover);

                    sw.WriteLine("Background " + records[icount].Background);

                    sw.WriteLine("ReservedText " + records[icount].ReservedText);
                }

                // Close flushes the writer's buffer to the file; the later Dispose calls then do
                // nothing more.
                sw.Close();
                fs.Close();

                sw.Dispose();
                fs.Dispose();
            }

                catch (Exception e)
                {
                    // The FileStream and StreamWriter are created outside this try block, so an
                    // exception from opening the file is not caught here.
                    MessageBoxResult r;
                    r = System.Windows.MessageBox.Show(e.ToString());
                }
        }
    }

#pragma warning restore
}
