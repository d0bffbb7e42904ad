/*
 * Keeps a list of song records, reached through A.RHB.CB(this), that LoadCatalog fills from a
 * UTF-16 comma-separated file and SaveCatalog writes back, and a queue list, bfn, that LoadQueue
 * and SaveQueue handle in the same line format. ScanFolder and AddFiles turn file names into
 * SongInfo records through ParseScannedFile and ParseNameParts. They pass each record to
 * A.SetSongNumber.Run with ascending values starting above the highest A.QGB.AB value already
 * present, append them, and save when anything was processed. The search, favourite, duplicate,
 * top, history, random and sort methods rebuild observable collections from these lists, so the
 * same SongInfo objects sit in both. Sorting by most columns works on a copy in sortBuffer, which
 * Partition, Swap and ParallelQuickSort share only while SortSongs runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Threading;
using MelveDex;
using System.Globalization;
namespace A
{
    /// <summary>
    /// One instance owns every list and collection below. The lists and the shown collections hold
    /// the same SongInfo objects, so a field changed through one view is seen in the others.
    /// Dispose clears and drops them; after that the nulled lists throw NullReferenceException when
    /// used.
    /// </summary>
    sealed class MusicState : IDisposable
	{
		/// <summary>
		/// Scratch list for DoSearch's field search. It is filled while matching, sorted, copied
		/// into the results and cleared before DoSearch returns, so it is empty between calls
		/// unless a search throws midway.
		/// </summary>
		private List<SongInfo> searchMatches;
		/// <summary>
		/// LoadQueue appends to it and SaveQueue writes it. ShowReservedList copies it into the
		/// collection from A.DJB.CB(this), GetQueuedSong and both QueueIndexOf overloads scan it in
		/// order, and Dispose sets it to null.
		/// </summary>
		public List<SongInfo> bfn;
		public List<string> ClapFiles;
		public List<string> BackgroundImages;
		public List<string> BackgroundFiles;
		public string FirstSettingPath;
		public string SecondSettingPath;
		/// <summary>
		/// Working array for one SortSongs call. SortSongs fills it with a copy of the song list,
		/// and ParallelQuickSort, Partition and Swap reorder it in place. It is set back to null
		/// once the results are refilled, so those helpers only work while SortSongs runs.
		/// </summary>
		private SongInfo[] sortBuffer;
		/// <summary>
		/// Target of SaveCatalog and source of its _backup.txt copy. Both the three-argument
		/// constructor and ScanFolder set it as a config folder followed by expandedList.txt.
		/// </summary>
		private string expandedListPath;
		/// <summary>
		/// Folder that RemoveSongs, RemoveDuplicates and RemoveDuplicateTitles move files into
		/// before dropping their records; LoadCatalog derives it from a 19-field row.
		/// RemoveDuplicates and RemoveDuplicateTitles join it to a file name by plain
		/// concatenation, so the value needs its trailing separator.
		/// </summary>
		public string bfv;
		public List<SongInfo> songList;
		/// <summary>
		/// Played ids, newest first. MarkPlayed removes an id before inserting it at the front, so
		/// each id appears once and ShowHistory lists each song once.
		/// </summary>
		public List<int> PlayedSongs = new List<int>();
		private ObservableCollection<SongInfo> outList;
		private ObservableCollection<SongInfo> reservedOutList;
		private object syncRoot = new object();
		/// <summary>
		/// Built on the first SortSongs call and shared by all instances. It maps a lower-cased
		/// column header to a code from 0 to 16, and that code selects the comparer group.
		/// </summary>
		private static Dictionary<string, int> sortColumns;

        public List<SongInfo> lists
        {
            get
            {
                return songList;
            }
            set
            {
                songList = value;
            }
        }
        // the queue and the song lookups under the names the web remote's commands (ProcessRemoteCommand) use
        public List<SongInfo> songlist { get { return bfn; } }
        public SongInfo ExecuteOneRetSong(int id) { return GetSong(id); }
        public SongInfo ExecuteOneRetSong(int id, string tag) { return GetQueuedSong(id, tag); }
        // the names the catalogue window (MelveDex.MainWindow, its MusicState) and the online lists (shore) use
        public ObservableCollection<SongInfo> songCollectionList { get { return outList; } }
        public ObservableCollection<SongInfo> reservedSongList { get { return reservedOutList; } }
        public List<SongInfo> reservedList { get { return bfn; } }
        public List<SongInfo> shore { get { return songList; } }
        public Version Version { get { return typeof(MusicState).Assembly.GetName().Version; } }
        /// <summary>
        /// An empty text takes DoSearch's length-0 branch, which copies every song of the list in
        /// its current order; the field flags and file type are not consulted.
        /// </summary>
        public void LoadAllSongs() { DoSearch(string.Empty, 0, 0, 0, 0, 0, string.Empty); }
        /// <summary>
        /// Takes DoSearch's "new" branch, which keeps the songs whose A.QGB.AB value is below 1.
        /// </summary>
        public void ShowNewSongs() { DoSearch("new", 0, 0, 0, 0, 0, string.Empty); }
        public void ShowTopSongs() { ShowTopSongs(songList.Count); }
        public void SpawnRefreshReservedThreadIfEnabled() { ShowReservedList(); }
        public ObservableCollection<SongInfo> Outlists
        {
            get
            {
                return outList;
            }
            set
            {
                outList = value;
            }
        }
        public ObservableCollection<SongInfo> ReservedOutlists
        {
            get
            {
                return reservedOutList;
            }
            set
            {
                reservedOutList = value;
            }
        }
		/// <summary>
		/// Leaves expandedListPath and both setting paths unset and loads nothing. Data only
		/// arrives through later calls such as LoadCatalog, LoadQueue, ScanFolder or AddFiles.
		/// </summary>
		public MusicState()
		{
			searchMatches = new List<SongInfo>();
			A.UNB.AB(this, new List<SongInfo>());
			A.SetOutlists.Run(this, new ObservableCollection<SongInfo>());
            bfn = new List<SongInfo>();
			A.SetReservedOutlists.Run(this, new ObservableCollection<SongInfo>());
			ClapFiles = new List<string>();
            BackgroundImages = new List<string>();
			BackgroundFiles = new List<string>();
			bfv = string.Empty;
		}

		/// <summary>
		/// configFolder is joined to the file names by plain concatenation, so it must end with a
		/// separator. bfv is reset before LoadCatalog because LoadCatalog tests it against
		/// string.Empty before deriving a folder from a row. The catalogue loads before the queue,
		/// and neither load clears earlier content.
		/// </summary>
		public MusicState(string configFolder, string firstSetting, string secondSetting)
		{
			bfv = string.Empty;
			expandedListPath = configFolder + "expandedList.txt";
			FirstSettingPath = firstSetting;
			SecondSettingPath = secondSetting;
			searchMatches = new List<SongInfo>();
			A.UNB.AB(this, new List<SongInfo>());
			A.SetOutlists.Run(this, new ObservableCollection<SongInfo>());
			bfn = new List<SongInfo>();
			A.SetReservedOutlists.Run(this, new ObservableCollection<SongInfo>());
			ClapFiles = new List<string>();
            BackgroundImages = new List<string>();
			BackgroundFiles = new List<string>();
			LoadCatalog(expandedListPath);
			LoadQueue(configFolder + "unexpandedList.txt");
		}

		/// <summary>
		/// SortSongs passes this count minus one as the last index of sortBuffer. sortBuffer is a
		/// ToArray copy of the same list, so the lengths agree while the list is not changed during
		/// the sort. An empty list gives -1, and ParallelQuickSort then does nothing because high
		/// is not greater than low.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public int get_AB()
		{
			return A.RHB.CB(this).Count;
		}

		/// <summary>
		/// Both strings pass through SongInfo.deb and Trim and are then compared character by
		/// character by code value. Strings of different length give -1 without any character test:
		/// "ab" against "abc" and "abc" against "ab" both give -1. The duplicate checks only test
		/// for 0, which means the same length and the same characters.
		/// </summary>
		private int CompareNormalized(string first, string second)
		{
			string left = SongInfo.deb(first).Trim();
			string right = SongInfo.deb(second).Trim();
			if (left.Length != right.Length)
			{
				return -1;
			}
			int num = 0;
			while (num < left.Length)
			{
				if (left[num] < right[num])
				{
					return -1;
				}
				if (left[num] > right[num])
				{
					return 1;
				}
				num++;
			}
			return 0;
		}

		/// <summary>
		/// Reads a UTF-16 file, one line per record, and appends to the list without clearing it.
		/// Rows with 19 fields use the full layout, rows with 14 fields the short one, and any
		/// other field count is skipped. A parse error, such as a non-numeric number field, ends
		/// the read: rows added before it stay and the exception text is shown. A missing file does
		/// nothing.
		/// </summary>
		public void LoadCatalog(string path)
		{
			if (File.Exists(path))
			{
				try
				{
					FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
					StreamReader streamReader = new StreamReader(fileStream, Encoding.Unicode);
					char[] separatorChars = new char[] { ',' };
					string text;
					do
					{
						text = streamReader.ReadLine();
						if (text != null)
						{
							// Splitting happens before "&#44;" is turned back into a comma, so a
							// comma that CatalogueRow escaped stays inside its field instead of
							// making an extra one. For example, "Rock&#44; Pop" becomes the one
							// field "Rock, Pop".
							string[] array = Array.ConvertAll(text.Split(separatorChars), field => field.Replace("&#44;", ","));
							if (array.Length == 19)
							{
								// Fields 0, 10, 12 and 14 are parsed as int, field 13 as bool and
								// field 17 as float with the invariant culture. This matches
								// SaveCatalog, which writes that value with
								// CultureInfo.InvariantCulture, so "0.5" reads back as 0.5
								// whatever the machine's decimal separator.
								SongInfo item = new SongInfo(int.Parse(array[0]), array[1], array[2], array[3], array[4], array[5], array[6], array[7], array[8], array[9], int.Parse(array[10]), array[11], int.Parse(array[12]), bool.Parse(array[13]), int.Parse(array[14]), array[15], array[16], float.Parse(array[17], CultureInfo.InvariantCulture), array[18]);
								A.RHB.CB(this).Add(item);
                                // The folder is derived from 19-field rows only. 14-field rows
                                // never set bfv, and no other method derives it.
                                if (A.RTB.AB(bfv, string.Empty))
                                {
                                    // Underscores at index 1 and 2 of the A.FHB.AB value select
                                    // the first branch. That branch splits on '_' and combines,
                                    // through A.MXB.AB, the pieces from index 3 up to but not
                                    // including Math.Max(4, count - 2): 7 pieces give indices 3
                                    // and 4, and 4 pieces give index 3 alone. Otherwise the text
                                    // before the first '/' plus "/" is taken, so "D:/songs/x.mp3"
                                    // gives "D:/".
                                    if (A.FHB.AB(item)[1] == '_' && A.FHB.AB(item)[2] == '_')
                                    {
                                        string[] array2 = A.FHB.AB(item).Split(new char[]
                                        {
                                            '_'
                                        });
                                        string text2 = string.Empty;
                                        for (int i = 3; i < Math.Max(4, array2.Length - 2); i++)
                                        {
                                            text2 = A.MXB.AB(text2, array2[i], "_");
                                        }
                                        bfv = A.BTB.AB(text2, "/");
                                    }
                                    else
                                    {
                                        bfv = A.FHB.AB(item).Split(new char[]
                                        {
                                            '/'
                                        })[0] + "/";
                                    }
                                    // An IOException while creating the folder is ignored so
                                    // loading goes on; any other exception reaches the outer catch
                                    // and ends the read.
                                    if (!Directory.Exists(bfv))
                                    {
                                        try
                                        {
                                            Directory.CreateDirectory(bfv);
                                        }
                                        catch (IOException)
                                        {
                                        }
                                    }
                                }
                            }
                            else if (array.Length == 14)
                            {
                                // In the 14-field layout only field 7 equal to "CDG" makes the
                                // flag false. The missing fields become empty strings, and the
                                // constructor's eleventh argument becomes -1.
                                bool flag = true;
                                if (array[7] == "CDG")
                                {
                                    flag = false;
                                }
                                SongInfo item2 = new SongInfo(int.Parse(array[0]), array[1], array[2], string.Empty, array[3], array[4], array[5], array[6], string.Empty, string.Empty, -1, array[8], int.Parse(array[9]), flag, int.Parse(array[10]), array[11], array[12], float.Parse(array[13], CultureInfo.InvariantCulture), string.Empty);
                                A.RHB.CB(this).Add(item2);
                            }
                        }
                    }
                    while (streamReader.Peek() != -1);
					streamReader.Close();
					fileStream.Close();
					streamReader.Dispose();
					fileStream.Dispose();
				}
				catch (Exception ex)
				{
					MessageBoxResult messageBoxResult = MessageBox.Show(ex.ToString());
				}
			}
		}

		/// <summary>
		/// Uses the same line format and comma escaping as LoadCatalog, but keeps only 19-field
		/// rows and appends them to bfn. Other rows are ignored and bfn is never cleared first, so
		/// loading one file twice queues its songs twice. Errors show the exception text and keep
		/// the rows read so far.
		/// </summary>
		public void LoadQueue(string path)
		{
			if (File.Exists(path))
			{
				try
				{
					FileStream fileStream = new FileStream(path, FileMode.Open);
					StreamReader streamReader = new StreamReader(fileStream, Encoding.Unicode);
					char[] separatorChars = new char[] { ',' };
					string text;
					do
					{
						text = streamReader.ReadLine();
						if (text != null)
						{
							string[] array = Array.ConvertAll(text.Split(separatorChars), field => field.Replace("&#44;", ","));
							if (array.Length == 19)
							{
								SongInfo item = new SongInfo(int.Parse(array[0]), array[1], array[2], array[3], array[4], array[5], array[6], array[7], array[8], array[9], int.Parse(array[10]), array[11], int.Parse(array[12]), bool.Parse(array[13]), int.Parse(array[14]), array[15], array[16], float.Parse(array[17], CultureInfo.InvariantCulture), array[18]);
								bfn.Add(item);
							}
						}
					}
					while (streamReader.Peek() != -1);
					streamReader.Close();
					fileStream.Close();
				}
				catch (Exception ex)
				{
					MessageBoxResult messageBoxResult = MessageBox.Show(ex.ToString());
				}
			}
		}

		/// <summary>
		/// Membership is a substring test on the joined extension string, so any extension found
		/// inside it counts. ".wav" matches because ".wave" contains it, and ".mp4" counts both
		/// here and in IsVideoFile. The extension is lower-cased first, so ".MP3" matches.
		/// </summary>
		private bool IsAudioFile(FileInfo file)
		{
			return ".mp3.wave.ogg.wma.aif.m4a.aac.mp4".Contains(file.Extension.ToLower());
		}

		private bool IsKaraokeFile(FileInfo file)
		{
			// ScanFolder reads files with these extensions as pattern files through
			// ReadScanPattern; it does not add them as songs.
			return ".cdg.kar".Contains(file.Extension.ToLower());
		}

		private bool IsVideoFile(FileInfo file)
		{
			return ".mpg.avi.mkv.swf.wmv.rmv.asf.mpv.mp4.flv.mo2".Contains(file.Extension.ToLower());
		}

		private bool IsImageFile(FileInfo file)
		{
			return ".jpg.gif.bmp.jpeg".Contains(file.Extension.ToLower());
		}

		/// <summary>
		/// Returns null when the file is missing, and otherwise an object with its directory set.
		/// Each ASCII line of exactly 9 comma fields whose second field names a property
		/// (case-insensitive) sets that property from the third field. For example,
		/// x,Title,2,a,b,c,d,e,f sets Title to 2, the 1-based part position GetPatternField later
		/// reads. Other lines are ignored, and an exception ends reading quietly, keeping what was
		/// already set.
		/// </summary>
		private MelveDex.scanpattern ReadScanPattern(string path, string directory)
		{
			MelveDex.scanpattern scanpattern = null;
			if (File.Exists(path))
			{
				try
				{
					scanpattern = new MelveDex.scanpattern();
					scanpattern.directory = directory;
					FileStream fileStream = new FileStream(path, FileMode.Open);
					StreamReader streamReader = new StreamReader(fileStream, Encoding.ASCII);
					do
					{
						string text = streamReader.ReadLine();
						string[] array = text.Split(new char[] { ',' });
						if (array.Length == 9)
						{
							switch (array[1].ToLower())
							{
                                case "author":
                                    scanpattern.Author = int.Parse(array[2]);
                                    break;
                                case "producer":
                                    scanpattern.Producer = int.Parse(array[2]);
                                    break;
                                case "singer":
                                    scanpattern.Singer = int.Parse(array[2]);
                                    break;
                                case "title":
                                    scanpattern.Title = int.Parse(array[2]);
                                    break;
                                case "language":
                                    scanpattern.Language = int.Parse(array[2]);
                                    break;
                                case "tone":
                                    scanpattern.Tone = int.Parse(array[2]);
                                    break;
                                case "tempo":
                                    scanpattern.Tempo = int.Parse(array[2]);
                                    break;
                                case "swapped":
                                    scanpattern.Swapped = bool.Parse(array[2]);
                                    break;
                                case "classified":
                                    scanpattern.Classified = int.Parse(array[2]);
                                    break;
							}
						}
					}
					while (streamReader.Peek() != -1);
					streamReader.Close();
					fileStream.Close();
					streamReader.Dispose();
					fileStream.Dispose();
				}
				catch (Exception)
				{
				}
			}
			return scanpattern;
		}

		private int GetPatternPriority(MelveDex.scanpattern pattern)
		{
			int result = 1;
			return result;
		}

		/// <summary>
		/// Lists every file under songFolder recursively, reads .cdg and .kar files as
		/// per-directory patterns and turns files with audio extensions into records. The records
		/// are parsed in parallel into an array at the same index as their file. They are then
		/// numbered in array order above the highest existing A.QGB.AB value and appended. A
		/// message box reports the count and elapsed time even when the scan failed.
		/// </summary>
		public void ScanFolder(string songFolder, string configFolder, int namingMode)
		{
			int nextId = 1;
			// Reset so that the SaveCatalog call at the end writes into this configFolder, which
			// must end with a separator.
			expandedListPath = configFolder + "expandedList.txt";
			char[] fieldSeparators = new char[] { '-' };
			char[] subSeparators = new char[] { ',' };
			DirectoryInfo directoryInfo = new DirectoryInfo(songFolder);
			if (directoryInfo.Exists)
			{
				int added = 0;
				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();
				try
				{
					if (A.YVB.AB(bfv, string.Empty) && !Directory.Exists(bfv))
					{
						try
						{
							Directory.CreateDirectory(bfv);
						}
						catch (IOException)
						{
						}
					}
                    List<FileInfo> files = new List<FileInfo>();
                    files.AddRange(directoryInfo.GetFiles("*.*", SearchOption.AllDirectories));
                    // patternFiles is taken from the full listing before files is narrowed to
                    // audio extensions, so both filters see every file.
                    List<FileInfo> patternFiles = files.FindAll(file => IsKaraokeFile(file));
                    files = files.FindAll(file => IsAudioFile(file));
					int maxId = 0;
					List<scanpattern> patterns = new List<scanpattern>();
					int i = 0;
					while (i < patternFiles.Count)
					{
						if (File.Exists(patternFiles[i].FullName))
						{
							// Each pattern records the directory of its file, and ParseScannedFile
							// matches song files to patterns by that directory.
							scanpattern scanpattern = ReadScanPattern(patternFiles[i].FullName, patternFiles[i].DirectoryName);
							patterns.Add(scanpattern);
						}
						i++;
					}
					SongInfo[] found = new SongInfo[files.Count];

					// Finds the largest A.QGB.AB value, and new records start one above it: values
					// 1, 5 and 3 give 6. If no value is at least 1, numbering starts at 1.
					if (A.RHB.CB(this).Count > 0)
					{
						int num2 = 0;
						while (num2 < A.RHB.CB(this).Count)
						{
							if (A.QGB.AB(A.RHB.CB(this)[num2]) > maxId)
							{
								maxId = A.QGB.AB(A.RHB.CB(this)[num2]);
							}
							num2++;
						}
						if (maxId >= 1)
						{
							nextId = maxId + 1;
						}
					}
					else
					{
						A.UNB.AB(this, new List<SongInfo>());
					}
                    int startId = nextId;
                    // Each worker counts the files it handled in its own local value, and the
                    // final delegate adds that value to added with Interlocked.Add, so no counter
                    // is shared inside the loop. added therefore equals the number of files
                    // processed, including files for which ParseScannedFile returned null.
                    Parallel.For<int>(0, files.Count,
                        () => 0,
                        (index, state, local) =>
                        {
                            // Every record is built with the same startId; the real numbers are
                            // assigned afterwards in array order. Because of this the workers need
                            // no shared id counter, and the final numbering does not depend on
                            // thread timing. An exception in any iteration ends the loop and
                            // reaches the outer catch, so nothing from this scan is appended.
                            found[index] = ParseScannedFile(files[index], patterns, startId, namingMode, fieldSeparators, subSeparators);
                            return local + 1;
                        },
                        local => Interlocked.Add(ref added, local));
                    // Any exception from TK.CB is ignored, so numbering goes on over the array as
                    // it stands.
                    try
                    {
                        TK.CB<SongInfo>(found);
                    }
                    catch (Exception)
                    {
                    }

                    // Null entries, from files that yielded no record, are skipped and use no
                    // number. With a highest value of 5 and [a, null, b], a gets 6 and b gets 7.
                    for (int j = 0; j < found.Length; j++)
                    {
                        SongInfo item = found[j];
                        if (item != null)
                        {
                            A.SetSongNumber.Run(item, nextId++);
                            A.RHB.CB(this).Add(item);
                        }
                    }
				}
				catch (Exception ex)
				{
                    MessageBoxResult messageBoxResult = MessageBox.Show(ex.ToString());
				}
				stopwatch.Stop();
				MessageBoxResult messageBoxResult2 = MessageBox.Show("Add " + added + " songs to the karaoke program." + Environment.NewLine + "Done in " + stopwatch.ElapsedMilliseconds + " ms");
				if (added > 0)
				{
					this.SaveCatalog();
				}
			}
		}

		/// <summary>
		/// When several patterns share the file's directory, the loop keeps the last one. With a
		/// pattern, the name is split on '-', must have at least two parts, and positions come from
		/// the pattern. Without a pattern, mode 1 uses the name without extension as the title, and
		/// other modes need three or more parts for ParseNameParts. Except for mode 1 without a
		/// pattern, records need a non-empty file or the A.RTB.AB ".wmv" test to hold.
		/// </summary>
		private static SongInfo ParseScannedFile(FileInfo file, List<scanpattern> patterns, int id, int mode, char[] fieldSeparators, char[] subSeparators)
		{
			scanpattern pattern = null;
			for (int i = 0; i < patterns.Count; i++)
			{
				if (A.RTB.AB(patterns[i].directory, file.DirectoryName))
				{
					pattern = patterns[i];
				}
			}
			if (pattern != null)
			{
				if (file.Length > 0L || A.RTB.AB(file.Extension, ".wmv"))
				{
					string[] parts = file.Name.Split(fieldSeparators);
					if (parts.Length >= 2)
					{
						string author = GetPatternField(parts, pattern.Author, string.Empty);
						string producer = GetPatternField(parts, pattern.Producer, string.Empty);
						string singer = GetPatternField(parts, pattern.Singer, string.Empty);
						string language = GetPatternField(parts, pattern.Language, string.Empty);
						string title = GetPatternField(parts, pattern.Title, string.Empty);
						string tone = GetPatternField(parts, pattern.Tone, string.Empty);
						// Tempo defaults to "0" because it goes through int.Parse below. A tempo
						// part that is not a number throws, which ends ScanFolder's parallel loop.
						string tempo = GetPatternField(parts, pattern.Tempo, "0");
						string classified = GetPatternField(parts, pattern.Classified, string.Empty);
						return new SongInfo(id, title, singer, string.Empty, author, producer, file.FullName, file.Extension, classified, tone, int.Parse(tempo), language, 0, pattern.Swapped, 0, string.Empty, string.Empty, 0f, string.Empty);
					}
				}
				return null;
			}
			if (mode == 1)
			{
				string language = "zzzz";
				// The language is "nonlatin" when ded finds a marked character anywhere in the
				// full path, and "zzzz" otherwise.
				if (ded(file.FullName))
				{
					language = "nonlatin";
				}
				return NewSong(id, Path.GetFileNameWithoutExtension(file.Name), string.Empty, string.Empty, string.Empty, file.FullName, file.Extension, string.Empty, string.Empty, 0, language);
			}
			if (file.Length > 0L || A.RTB.AB(file.Extension, ".wmv"))
			{
				string[] parts = file.Name.Split(fieldSeparators);
				if (parts.Length >= 3)
				{
					// parseShortTempo is false here, so the four-part mode 3 layout leaves tempo
					// at 0. A null result means the part count fell outside 3 to 8.
					SongInfo song = ParseNameParts(parts, mode, id, file.FullName, file.Extension, subSeparators, false);
					if (song != null)
					{
						return song;
					}
					if (A.RTB.AB(file.Extension.ToLower(), ".wmv"))
					{
						// In this fallback the record's first argument comes from
						// SongFile.ReadTags rather than id. ScanFolder then passes the record to
						// A.SetSongNumber.Run like every other record.
						ZN info = SongFile.ReadTags(file.FullName);
						return NewSong(info.bnh, info.AB, info.DB, info.CB, ".MPG", file.FullName, file.Extension, info.EB, string.Empty, 1, "nonlatin");
					}
					string text = "zzzz";
					if (ded(file.FullName))
					{
						text = "nonlatin";
					}
					// Any other file keeps its full name, extension included, as the title.
					return NewSong(id, file.Name, string.Empty, string.Empty, string.Empty, file.FullName, file.Extension, string.Empty, string.Empty, 1, text);
				}
			}
			return null;
		}

		/// <summary>
		/// Positions are 1-based, and 0 or a position past the last part gives defaultValue. The
		/// last part still carries the extension, so it is cut at its first '.'. With parts
		/// ["Song", "Artist.mp3"], position 2 gives "Artist" and position 3 gives the default.
		/// </summary>
		private static string GetPatternField(string[] parts, int position, string defaultValue)
		{
			if (position > 0 && parts.Length >= position)
			{
				string value = parts[position - 1];
				if (position == parts.Length)
				{
					value = value.Split(new char[] { '.' })[0];
				}
				return value;
			}
			return defaultValue;
		}

		/// <summary>
		/// Fills the constructor's remaining arguments with fixed values: an empty fourth string, 0
		/// for the thirteenth and fifteenth, false for the fourteenth, empty strings for the
		/// sixteenth, seventeenth and nineteenth, and 0f for the eighteenth.
		/// </summary>
		private static SongInfo NewSong(int id, string title, string singer, string author, string producer, string path, string type, string classified, string tone, int tempo, string language)
		{
			return new SongInfo(id, title, singer, string.Empty, author, producer, path, type, classified, tone, tempo, language, 0, false, 0, string.Empty, string.Empty, 0f, string.Empty);
		}

		/// <summary>
		/// The number of '-' parts picks the layout, and mode refines it for 4, 5 and 6 parts;
		/// other counts return null so the caller falls back. Splitting a part on the comma and
		/// taking element 0 keeps only the text before its first comma. Tempo parts use int.Parse
		/// for 4 to 6 parts, so a non-number throws, and TryParse for 7 and 8 parts, which leaves
		/// 0.
		/// </summary>
		private static SongInfo ParseNameParts(string[] parts, int mode, int id, string path, string type, char[] sub, bool parseShortTempo)
		{
			string language;
			int tempo = 0;
			switch (parts.Length)
			{
			case 3:
				language = ded(parts[0]) ? "nonlatin" : "zzzz";
				if (mode == 1)
				{
					// Three parts, as in "Song-Singer-x.mp3": the last part is unused, and the
					// producer argument is always "pop". Mode 1 cuts the second part at a comma,
					// while other modes cut the first.
					return NewSong(id, parts[0], parts[1].Split(sub)[0], string.Empty, "pop", path, type, string.Empty, string.Empty, 0, language);
				}
				return NewSong(id, parts[0].Split(sub)[0], parts[1], string.Empty, "pop", path, type, string.Empty, string.Empty, 0, language);
			case 4:
				language = ded(parts[0]) ? "nonlatin" : "zzzz";
				switch (mode)
				{
				case 0:
					// Mode 0 with "Song-C-120-x.mp3" gives the title "Song", the tone "C" and the
					// tempo 120.
					return NewSong(id, parts[0].Split(sub)[0], string.Empty, string.Empty, string.Empty, path, type, string.Empty, parts[1], int.Parse(parts[2].Split(sub)[0]), language);
				case 3:
					// Mode 3 stores parts[3] as the tone with its extension still on, such as
					// "96.mp3". Only with parseShortTempo, which AddFiles passes, is the tempo
					// read from it as 96; otherwise the tempo is 0.
					return NewSong(id, parts[0].Split(sub)[0], parts[1], parts[2], string.Empty, path, type, string.Empty, parts[3], parseShortTempo ? int.Parse(parts[3].Split(new char[] { '.' })[0]) : 0, language);
				case 4:
					return NewSong(id, parts[0], parts[1].Split(sub)[0], parts[2], string.Empty, path, type, string.Empty, string.Empty, 0, language);
				case 5:
					return NewSong(id, parts[0].Split(sub)[0], parts[2], string.Empty, parts[1], path, type, string.Empty, string.Empty, 0, language);
				case 6:
					return NewSong(id, parts[0], parts[1].Split(sub)[0], string.Empty, parts[2], path, type, string.Empty, string.Empty, 0, language);
				default:
					return NewSong(id, parts[0].Split(sub)[0], parts[1], parts[2], string.Empty, path, type, string.Empty, string.Empty, 0, language);
				}
			case 5:
				language = ded(parts[0]) ? "nonlatin" : "zzzz";
				switch (mode)
				{
				case 0:
					return NewSong(id, parts[0], parts[1].Split(sub)[0], string.Empty, string.Empty, path, type, string.Empty, parts[2], int.Parse(parts[3].Split(sub)[0]), language);
				case 1:
					// Mode 1 reaches this only from AddFiles, because ParseScannedFile handles
					// mode 1 itself. The tempo is the last part cut at '.', so "110.mp3" gives
					// 110.
					return NewSong(id, parts[0], parts[1].Split(sub)[0], parts[2], string.Empty, path, type, string.Empty, parts[3], int.Parse(parts[4].Split(new char[] { '.' })[0]), language);
				case 6:
				case 7:
					return NewSong(id, parts[0].Split(sub)[0], parts[1], parts[2], parts[3], path, type, string.Empty, string.Empty, 0, language);
				case 8:
					return NewSong(id, parts[0].Split(sub)[0], parts[1], string.Empty, parts[2], path, type, parts[3], string.Empty, 0, language);
				default:
					return NewSong(id, parts[0].Split(sub)[0], parts[1], parts[2], parts[3], path, type, string.Empty, string.Empty, 0, language);
				}
			case 6:
				language = ded(parts[0]) ? "nonlatin" : "zzzz";
				switch (mode)
				{
				case 0:
					return NewSong(id, parts[0], parts[1], parts[2], string.Empty, path, type, string.Empty, parts[3], int.Parse(parts[4].Split(sub)[0]), language);
				case 1:
					return NewSong(id, parts[0], parts[1].Split(sub)[0], parts[2], string.Empty, path, type, string.Empty, parts[3], int.Parse(parts[4].Split(sub)[0]), language);
				case 2:
					return NewSong(id, parts[0].Split(sub)[0], parts[1], string.Empty, parts[2], path, type, string.Empty, parts[3], int.Parse(parts[4].Split(sub)[0]), language);
				case 3:
					return NewSong(id, parts[0], parts[1].Split(sub)[0], string.Empty, parts[2], path, type, string.Empty, parts[3], int.Parse(parts[4].Split(sub)[0]), language);
				case 7:
					return NewSong(id, parts[0].Split(sub)[0], parts[1], parts[2], parts[3], path, type, parts[4], string.Empty, 0, language);
				default:
					return NewSong(id, parts[0].Split(sub)[0], parts[1], string.Empty, parts[2], path, type, string.Empty, parts[3], int.Parse(parts[4].Split(sub)[0]), language);
				}
			// Seven parts: parts[0] is the producer and parts[1] the tempo, 0 if not a number.
			// parts[2] to parts[4] give the title, singer and author, and parts[5] gives the tone
			// and is the part tested for the language. parts[6], which carries the extension, is
			// unused.
			case 7:
				int.TryParse(parts[1].Split(sub)[0], out tempo);
				language = "zzzz";
				if (ded(parts[5]))
				{
					language = "nonlatin";
				}
				return NewSong(id, parts[2], parts[3], parts[4], parts[0], path, type, string.Empty, parts[5], tempo, language);
			// Eight parts: author parts[0], classified parts[1], tone parts[2], tempo parts[3],
			// producer parts[4], title parts[5], and singer parts[6], which is also tested for the
			// language. parts[7] is unused.
			case 8:
				int.TryParse(parts[3].Split(sub)[0], out tempo);
				language = "zzzz";
				if (ded(parts[6]))
				{
					language = "nonlatin";
				}
				return NewSong(id, parts[5], parts[6], parts[0], parts[4], path, type, parts[1], parts[2], tempo, language);
			default:
				return null;
			}
		}

		/// <summary>
		/// Handles a given list of paths one at a time. The extension is the last four characters
		/// lower-cased, and the name is the text after the last '/' or '\'. Unlike ScanFolder,
		/// namingMode 0 skips name parsing and uses the whole name as the title. num2 counts every
		/// path handled. Any exception, such as a path shorter than four characters, stops the loop
		/// before anything is appended.
		/// </summary>
		public void AddFiles(List<string> paths, int namingMode)
		{
			int num = 1;
			char[] subSeparators = new char[] { ',' };
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			int num2 = 0;
			try
			{
				SongInfo[] array = new SongInfo[paths.Count];
				if (A.RHB.CB(this).Count > 0)
				{
					int num3 = 0;
					for (int i = 0; i < A.RHB.CB(this).Count; i++)
					{
						if (A.QGB.AB(A.RHB.CB(this)[i]) > num3)
						{
							num3 = A.QGB.AB(A.RHB.CB(this)[i]);
						}
					}
					if (num3 >= 1)
					{
						num = num3 + 1;
					}
				}
				else
				{
					A.UNB.AB(this, new List<SongInfo>());
				}
				for (int j = 0; j < paths.Count; j++)
				{
					string text = paths[j].Substring(paths[j].Length - 4, 4).ToLower();
					string[] array2 = paths[j].Split(new char[]
					{
                        '/', '\\'
					});
					string text2 = array2[array2.Length - 1];
					if (namingMode == 0)
					{
						string language = "zzzz";
						if (ded(paths[j]))
						{
							language = "nonlatin";
						}
						array[j] = NewSong(num, text2, string.Empty, string.Empty, string.Empty, paths[j], text, string.Empty, string.Empty, 0, language);
					}
					else
					{
                        string[] array3 = text2.Split(new char[]
						{
						'-'
						});
						// parseShortTempo is true here, so the four-part mode 3 layout reads its
						// tempo from the last part.
						array[j] = ParseNameParts(array3, namingMode, num, paths[j], text, subSeparators, true);
						if (array[j] == null)
						{
							if (RTB.AB(text, ".wmv"))
							{
								ZN info = SongFile.ReadTags(paths[j]);
								array[j] = NewSong(info.bnh, info.AB, info.DB, info.CB, ".MPG", paths[j], text, info.EB, string.Empty, 1, "nonlatin");
							}
							else
							{
								string text7 = "zzzz";
								if (ded(paths[j]))
								{
									text7 = "nonlatin";
								}
								array[j] = NewSong(num, text2, string.Empty, string.Empty, string.Empty, paths[j], text, string.Empty, string.Empty, 1, text7);
							}
						}
					}
					num2++;
				}
				try
				{
					TK.CB<SongInfo>(array);
				}
				catch (Exception)
				{
				}
				int num6 = 0;
				while (num6 < array.Length)
				{
					SongInfo item = array[num6];
					if (item != null)
					{
						A.SetSongNumber.Run(item, num++);
						A.RHB.CB(this).Add(item);
					}
					num6++;
				}
			}
			catch (Exception ex)
			{
                MessageBoxResult messageBoxResult = MessageBox.Show(ex.ToString());
			}
			stopwatch.Stop();
			MessageBoxResult messageBoxResult2 = MessageBox.Show("Add " + num2 + " songs to the karaoke program." + Environment.NewLine + "Done in " + stopwatch.ElapsedMilliseconds + " ms");
			if (num2 > 0)
			{
				this.SaveCatalog();
			}
		}

		/// <summary>
		/// Keeps only the .mp3 files directly inside folder. ClapFiles is cleared only after the
		/// listing succeeds, so an unreadable or missing folder leaves the previous entries in
		/// place.
		/// </summary>
		public void LoadClaps(string folder)
		{
			DirectoryInfo directoryInfo = new DirectoryInfo(folder);
			if (directoryInfo.Exists)
			{
				try
				{
					List<FileInfo> list = new List<FileInfo>();
					list.AddRange(directoryInfo.GetFiles("*.mp3", SearchOption.TopDirectoryOnly));
					ClapFiles.Clear();
					using (List<FileInfo>.Enumerator enumerator = list.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							FileInfo current = enumerator.Current;
							ClapFiles.Add(current.FullName);
						}
					}
					list.Clear();
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Follows the same steps as LoadClaps, filtering every top-level file with IsImageFile.
		/// The earlier list survives a missing or unreadable folder.
		/// </summary>
		public void LoadBackgroundImages(string folder)
		{
			DirectoryInfo directoryInfo = new DirectoryInfo(folder);
			if (directoryInfo.Exists)
			{
				try
				{
					List<FileInfo> list = new List<FileInfo>();
                    list.AddRange(directoryInfo.GetFiles("*.*", SearchOption.TopDirectoryOnly));
					list = list.FindAll(file => IsImageFile(file));
					BackgroundImages.Clear();
					using (List<FileInfo>.Enumerator enumerator = list.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							FileInfo current = enumerator.Current;
							BackgroundImages.Add(current.FullName);
						}
					}
					list.Clear();
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Works like LoadBackgroundImages, but filters with IsVideoFile and fills BackgroundFiles.
		/// </summary>
		public void LoadBackgroundFiles(string folder)
		{
			DirectoryInfo directoryInfo = new DirectoryInfo(folder);
			if (directoryInfo.Exists)
			{
				try
				{
					List<FileInfo> list = new List<FileInfo>();
					list.AddRange(directoryInfo.GetFiles("*.*", SearchOption.TopDirectoryOnly));
                    list = list.FindAll(file => IsVideoFile(file));
					BackgroundFiles.Clear();
					using (List<FileInfo>.Enumerator enumerator = list.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							FileInfo current = enumerator.Current;
							BackgroundFiles.Add(current.FullName);
						}
					}
					list.Clear();
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// IndexOfSong reports a missing id as the list's count, which fails the range check, so
		/// the result is null.
		/// </summary>
		public SongInfo GetSong(int id)
		{
			SongInfo result = null;
			int num = IndexOfSong(id);
			if (num >= 0 && num < A.RHB.CB(this).Count)
			{
				result = A.RHB.CB(this)[num];
			}
			return result;
		}

		/// <summary>
		/// Only the record in memory changes; the value reaches disk with the next SaveCatalog. An
		/// unknown id is ignored.
		/// </summary>
		public void SaveVolume(int id, float value)
		{
			int num = IndexOfSong(id);
			if (num >= 0 && num < A.RHB.CB(this).Count)
			{
				A.SetSongPeakVolume.Run(A.RHB.CB(this)[num], value);
			}
		}

		/// <summary>
		/// Scans bfn in queue order and returns the first record whose A.QGB.AB value equals id and
		/// which passes either tag test. Returns null when no record does.
		/// </summary>
		public SongInfo GetQueuedSong(int id, string tag)
		{
			SongInfo result = null;
			for (int i = 0; i < bfn.Count; i++)
			{
				if (A.QGB.AB(bfn[i]) == id && (A.RTB.AB(A.CHB.AB(bfn[i]), tag) || A.RTB.AB(tag, string.Empty)))
				{
					result = bfn[i];
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// int.Parse throws on text that is not a whole number. The result is 0 both when the first
		/// queue entry matches and when nothing matches.
		/// </summary>
		public int QueueIndexOf(string idText)
		{
			int result = 0;
			int num = int.Parse(idText);
			int j = 0;
			while (j < bfn.Count)
			{
				if (A.QGB.AB(bfn[j]) == num)
				{
					result = j;
					break;
				}
				j++;
			}
			return result;
		}

		private int BinarySearchById(int id, int low, int high)
		{
			if (high < low)
			{
				return -1;
			}
			int num = low + (high - low) / 2;
			if (A.QGB.AB(A.RHB.CB(this)[num]) > id)
			{
				return this.BinarySearchById(id, low, num - 1);
			}
			if (A.QGB.AB(A.RHB.CB(this)[num]) < id)
			{
				return this.BinarySearchById(id, num + 1, high);
			}
			return num;
		}

		/// <summary>
		/// A linear scan that returns the first match. A missing id gives the list's count rather
		/// than -1, such as 3 for a three-song list. GetSong, SaveVolume, RemoveSongs and
		/// ToggleSwapped compare the result with the count before using it.
		/// </summary>
		private int IndexOfSong(int id)
		{
			int num = A.RHB.CB(this).Count;
			for (int i = 0; i < A.RHB.CB(this).Count; i++)
			{
				if (A.QGB.AB(A.RHB.CB(this)[i]) == id)
				{
					num = i;
					break;
				}
			}
			return num;
		}

		/// <summary>
		/// For each id, the record's file is moved into bfv under its own name when bfv passes its
		/// test and exists. The record then leaves the list, and the first entry with the same
		/// number leaves the results. Nothing is saved here. Any exception, such as File.Move
		/// finding a file already at the target, stops the loop: ids handled before it stay
		/// removed, and a fixed message is shown.
		/// </summary>
		public void RemoveSongs(List<int> ids)
		{
			try
			{
				for (int i = 0; i < ids.Count; i++)
				{
					int num = this.IndexOfSong(ids[i]);
					if (num >= 0 && num < A.RHB.CB(this).Count)
					{
						if (A.YVB.AB(bfv, string.Empty) && Directory.Exists(bfv))
						{
							string[] array = A.FHB.AB(A.RHB.CB(this)[num]).Split(new char[]
							{
                                '/', '\\'
							});
							string text2 = A.BTB.AB(bfv, array[array.Length - 1]);
							File.Move(A.FHB.AB(A.RHB.CB(this)[num]), text2);
						}
						A.RHB.CB(this).RemoveAt(num);
						for (int j = 0; j < A.BHB.CB(this).Count; j++)
						{
							if (A.QGB.AB(A.BHB.CB(this)[j]) == ids[i])
							{
								bool flag = A.BHB.CB(this).Remove(A.BHB.CB(this)[j]);
								break;
							}
						}
					}
				}
			}
			catch (Exception)
			{
                MessageBoxResult messageBoxResult = MessageBox.Show(A.VO.AB(60469));
			}
		}

		public void AddFavorites(List<int> ids)
		{
			try
			{
				// Iterations may run on several threads, each passing one record to
				// A.SetSongFavorite.Run with 1. An exception in any iteration arrives as an
				// AggregateException caught below, and ShowFavoriteList is then skipped.
				ParallelLoopResult parallelLoopResult = Parallel.For(0, ids.Count, index =>
                {
                    SetSongFavorite.Run(RHB.CB(this)[IndexOfSong(ids[index])], 1);
                });
				this.ShowFavoriteList();
			}
			catch (Exception ex)
			{
                MessageBoxResult messageBoxResult = MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Clears the results and refills them from the list according to text, after text passes
		/// through SongInfo.deb. An empty text copies all songs, and one character other than "*"
		/// matches the first character of bex. Texts that pass A.RTB.AB against "#", "*", "cdg",
		/// "new", "old" or "nonlatin", or that start with '#', pick their own filters. Anything
		/// else is a field search ranked by TitleLengthComparer.
		/// </summary>
		public void DoSearch(string text, int field1, int field2, int field3, int field4, int field5, string fileType)
		{
			text = SongInfo.deb(text);
			if (A.BHB.CB(this).Count > 0)
			{
				A.BHB.CB(this).Clear();
			}
			switch (text.Length)
			{
			case 0:
				for (int i = 0; i < A.RHB.CB(this).Count; i++)
				{
					A.BHB.CB(this).Add(A.RHB.CB(this)[i]);
				}
				break;
			// The guard sends a lone "*" past this branch to the "*" keyword test below, so it
			// does not match songs whose bex starts with '*'.
			case 1 when text != "*":
				for (int i = 0; i < A.RHB.CB(this).Count; i++)
				{
					if (A.PGB.AB(A.RHB.CB(this)[i]).Length > 0 && A.RHB.CB(this)[i].bex[0] == text[0])
					{
						A.BHB.CB(this).Add(A.RHB.CB(this)[i]);
					}
				}
				break;
			default:
				if (A.RTB.AB(text, "#"))
				{
					for (int i = 0; i < A.RHB.CB(this).Count; i++)
					{
						// Keeps songs whose A.PGB.AB value starts with a character from 'A' to
						// 'Z'; the length check keeps empty values from being indexed.
						if (A.PGB.AB(A.RHB.CB(this)[i]).Length > 0 && A.PGB.AB(A.RHB.CB(this)[i])[0] >= 'A' && A.PGB.AB(A.RHB.CB(this)[i])[0] <= 'Z')
						{
							A.BHB.CB(this).Add(A.RHB.CB(this)[i]);
						}
					}
				}
				else if (A.RTB.AB(text, "*"))
				{
					for (int i = 0; i < A.RHB.CB(this).Count; i++)
					{
						if (A.RTB.AB(A.SongLanguage.Of(A.RHB.CB(this)[i]).Trim().ToLower(), "*"))
						{
							A.BHB.CB(this).Add(A.RHB.CB(this)[i]);
						}
					}
				}
				else if (A.RTB.AB(text, "cdg"))
				{
					for (int i = 0; i < A.RHB.CB(this).Count; i++)
					{
						if (A.RTB.AB(A.SongLanguage.Of(A.RHB.CB(this)[i]).Trim().ToLower(), "cdg"))
						{
							A.BHB.CB(this).Add(A.RHB.CB(this)[i]);
						}
					}
				}
				else if (A.RTB.AB(text, "new"))
				{
					// A value of exactly 1 falls in neither "new" (below 1) nor "old" (above 1).
					for (int i = 0; i < A.RHB.CB(this).Count; i++)
					{
						if (A.QGB.AB(A.RHB.CB(this)[i]) < 1)
						{
							A.BHB.CB(this).Add(A.RHB.CB(this)[i]);
						}
					}
				}
				else if (A.RTB.AB(text, "old"))
				{
					for (int i = 0; i < A.RHB.CB(this).Count; i++)
					{
						if (A.QGB.AB(A.RHB.CB(this)[i]) > 1)
						{
							A.BHB.CB(this).Add(A.RHB.CB(this)[i]);
						}
					}
				}
				else if (A.RTB.AB(text, "nonlatin"))
				{
					for (int i = 0; i < A.RHB.CB(this).Count; i++)
					{
						if (A.RTB.AB(A.SongLanguage.Of(A.RHB.CB(this)[i]).Trim().ToLower(), "nonlatin"))
						{
							A.BHB.CB(this).Add(A.RHB.CB(this)[i]);
						}
					}
				}
				else if (text[0] == '#')
				{
					// After a leading '#', the rest of the text is tested against the lower-cased
					// A.NGB.AB value, and only songs whose A.QGB.AB value is above 1 are kept.
					for (int i = 0; i < A.RHB.CB(this).Count; i++)
					{
						if (A.QGB.AB(A.RHB.CB(this)[i]) > 1 && A.RTB.AB(A.NGB.AB(A.RHB.CB(this)[i]).ToLower(), text.Substring(1)))
						{
							A.BHB.CB(this).Add(A.RHB.CB(this)[i]);
						}
					}
				}
				else
				{
					// Packs the five flags into bits 16, 8, 4, 2 and 1 for GetSearchText, so
					// field1 = 1 and field3 = 1 give 20, which searches bex and IB. All flags at 0
					// give 0, which skips the field pass and leaves only the first pass.
					int selection = field1 << 4 | field2 << 3 | field3 << 2 | field4 << 1 | field5;
					for (int i = 0; i < A.RHB.CB(this).Count; i++)
					{
						// In this first pass bff marks a song as taken, so neither pass adds it
						// twice; this pass ignores the flags and fileType. A song matches when
						// A.RTB.AB holds for beu and the text, or when beu contains the text and
						// its character at index text.Length is a digit. For example, text "12"
						// and beu "123" match through '3'.
						if (!A.RHB.CB(this)[i].bff && (A.RTB.AB(A.RHB.CB(this)[i].beu, text) || (A.RHB.CB(this)[i].beu.Contains(text) && char.IsDigit(A.RHB.CB(this)[i].beu[text.Length]))))
						{
							A.RHB.CB(this)[i].bff = true;
							searchMatches.Add(A.RHB.CB(this)[i]);
						}
					}
					if (selection >= 1 && selection <= 31)
					{
						for (int i = 0; i < A.RHB.CB(this).Count; i++)
						{
							SongInfo song = A.RHB.CB(this)[i];
							// A second pass over the songs the first pass did not take. The text
							// must occur in the fields the flags select, joined without
							// separators, and the song must also pass MatchesType.
							if (!song.bff && this.ContainsText(GetSearchText(song, selection), text) && MatchesType(song, fileType))
							{
								song.bff = true;
								searchMatches.Add(song);
							}
						}
					}

					TitleLengthComparer<SongInfo> byTitleLength = new TitleLengthComparer<SongInfo>();
                    // Results from both passes are ordered together. Resetting bff below matters,
                    // because a flag left true would make later searches skip that song.
                    searchMatches.Sort(byTitleLength);
					for (int i = 0; i < searchMatches.Count; i++)
					{
						searchMatches[i].bff = false;
						A.BHB.CB(this).Add(searchMatches[i]);
					}
					searchMatches.Clear();
				}
				break;
			}
		}

		/// <summary>
		/// Appends the selected fields in the order bex, bez, IB, KB, SB with no separator, so a
		/// match may span two fields. For example, bex "ab" and bez "cd" under selection 24 give
		/// "abcd", which contains "bc".
		/// </summary>
		private static string GetSearchText(SongInfo song, int selection)
		{
			string result = string.Empty;
			if ((selection & 16) != 0)
			{
				result += song.bex;
			}
			if ((selection & 8) != 0)
			{
				result += song.bez;
			}
			if ((selection & 4) != 0)
			{
				result += song.IB;
			}
			if ((selection & 2) != 0)
			{
				result += song.KB;
			}
			if ((selection & 1) != 0)
			{
				result += song.SB;
			}
			return result;
		}

		/// <summary>
		/// "+" accepts every song. "!*" accepts a song only when A.YVB.AB holds between its
		/// A.NGB.AB value and each of four values: three from VO.AB and ".wmv". Any other fileType,
		/// and null, falls to the final A.RTB.AB test.
		/// </summary>
		private static bool MatchesType(SongInfo song, string fileType)
		{
			if (fileType != null)
			{
				if (A.RTB.AB(fileType, "+"))
				{
					return true;
				}
				if (A.RTB.AB(fileType, "!*"))
				{
					return A.YVB.AB(A.NGB.AB(song), VO.AB(8965)) && A.YVB.AB(A.NGB.AB(song), VO.AB(9466)) && A.YVB.AB(A.NGB.AB(song), VO.AB(9475)) && A.YVB.AB(A.NGB.AB(song), ".wmv");
				}
			}
			return A.RTB.AB(A.NGB.AB(song), fileType);
		}

		private bool ContainsText(string source, string value)
		{
			return !A.RTB.AB(source, string.Empty) && source.Contains(value);
		}

		/// <summary>
		/// Neither saves nor refreshes the results, so ShowFavoriteList and SaveCatalog must follow
		/// for the change to be seen or kept.
		/// </summary>
		public void AddFavorite(int id)
		{
			A.SetSongFavorite.Run(A.RHB.CB(this)[this.IndexOfSong(id)], 1);
		}

		/// <summary>
		/// Keeps songs whose A.SongFavorite.Of value is exactly 1, the value that AddFavorite and
		/// AddFavorites set and that RemoveFavorites replaces with 0.
		/// </summary>
		public void ShowFavoriteList()
		{
			A.BHB.CB(this).Clear();
			for (int i = 0; i < A.RHB.CB(this).Count; i++)
			{
				if (A.SongFavorite.Of(A.RHB.CB(this)[i]) == 1)
				{
					A.BHB.CB(this).Add(A.RHB.CB(this)[i]);
				}
			}
		}

		/// <summary>
		/// Only neighbours are compared, so equal songs must already be adjacent; two equal songs
		/// with another entry between them are both kept. bex and bez must both give 0 from
		/// CompareNormalized. After a removal i stays put, so A, A, A loses two entries. The
		/// results are cleared and not refilled, nothing is saved, and an exception from File.Move
		/// is not caught here.
		/// </summary>
		public void RemoveDuplicates()
		{
			int num = 0;
			A.BHB.CB(this).Clear();
			int i = 0;
			while (i < A.RHB.CB(this).Count - 1)
			{
				if (this.CompareNormalized(A.RHB.CB(this)[i].bex, A.RHB.CB(this)[i + 1].bex) == 0)
				{
					if (this.CompareNormalized(A.RHB.CB(this)[i].bez, A.RHB.CB(this)[i + 1].bez) == 0)
					{
						if (A.YVB.AB(bfv, string.Empty) && Directory.Exists(bfv))
						{
							string[] array = A.FHB.AB(A.RHB.CB(this)[i]).Split(new char[]
							{
                                '/', '\\'
							});
							string text = array[array.Length - 1];
							string text2 = bfv + text;
							File.Move(A.FHB.AB(A.RHB.CB(this)[i]), text2);
						}
						A.RHB.CB(this).RemoveAt(i);
						num++;
						continue;
					}
				}
				i++;
			}
            MessageBoxResult messageBoxResult = MessageBox.Show(num + " removed songs");
		}

		/// <summary>
		/// Adds the first song of each equal neighbour pair, so a run of three equal songs adds its
		/// first two and counts 2, the same number RemoveDuplicates would remove. The list itself
		/// is not changed.
		/// </summary>
		public void ShowDuplicates()
		{
			A.BHB.CB(this).Clear();
			int num = 0;
			int num2 = 0;
			while (num < A.RHB.CB(this).Count - 1)
			{
				if (this.CompareNormalized(A.RHB.CB(this)[num].bex, A.RHB.CB(this)[num + 1].bex) == 0)
				{
					if (this.CompareNormalized(A.RHB.CB(this)[num].bez, A.RHB.CB(this)[num + 1].bez) == 0)
					{
						A.BHB.CB(this).Add(A.RHB.CB(this)[num]);
						num2++;
					}
				}
				num++;
			}
            MessageBoxResult messageBoxResult = MessageBox.Show("There are total " + num2 + " duplicated songs");
		}

		/// <summary>
		/// Works like RemoveDuplicates but compares only bex, through A.RTB.AB instead of
		/// CompareNormalized. When neighbours match, the earlier entry is removed and i stays put.
		/// </summary>
		public void RemoveDuplicateTitles()
		{
			int num = 0;
			A.BHB.CB(this).Clear();
			int i = 0;
			while (i < A.RHB.CB(this).Count - 1)
			{
				if (A.RTB.AB(A.RHB.CB(this)[i].bex, A.RHB.CB(this)[i + 1].bex) || A.RTB.AB(A.RHB.CB(this)[i].bex, A.RHB.CB(this)[i + 1].bex))
				{
					if (A.YVB.AB(bfv, string.Empty) && Directory.Exists(bfv))
					{
						string[] array = A.FHB.AB(A.RHB.CB(this)[i]).Split(new char[]
						{
                            '/', '\\'
						});
						string text = array[array.Length - 1];
						string text2 = bfv + text;
						File.Move(A.FHB.AB(A.RHB.CB(this)[i]), text2);
					}
					A.RHB.CB(this).RemoveAt(i);
					num++;
				}
				else
				{
					i++;
				}
			}
            MessageBoxResult messageBoxResult = MessageBox.Show(num + " removed songs");
		}

		/// <summary>
		/// The listing counterpart of RemoveDuplicateTitles: each song whose bex passes the
		/// A.RTB.AB test against its successor's is added, and nothing is removed.
		/// </summary>
		public void ShowDuplicateTitles()
		{
			A.BHB.CB(this).Clear();
			int num = 0;
			int num2 = 0;
			while (num < A.RHB.CB(this).Count - 1)
			{
				if (A.RTB.AB(A.RHB.CB(this)[num].bex, A.RHB.CB(this)[num + 1].bex) || A.RTB.AB(A.RHB.CB(this)[num].bex, A.RHB.CB(this)[num + 1].bex))
				{
					A.BHB.CB(this).Add(A.RHB.CB(this)[num]);
					num2++;
				}
				num++;
			}
            MessageBoxResult messageBoxResult = MessageBox.Show("There are total " + num2 + " duplicated songs");
		}

		/// <summary>
		/// Collects the A.QGB.AB value and bfd of every song whose bfd is above 0, sorts the pairs
		/// with PlayCountComparer, and shows the last count of them through GetSong. With 5 played
		/// songs and count 3, the start is index 2, so indices 2, 3 and 4 are shown. A count at or
		/// above the number of played songs shows them all.
		/// </summary>
		public void ShowTopSongs(int count)
		{
			A.BHB.CB(this).Clear();
			List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
            PlayCountComparer<KeyValuePair<int, int>> byPlayCount = new PlayCountComparer<KeyValuePair<int, int>>();
			for (int i = 0; i < A.RHB.CB(this).Count; i++)
			{
				if (A.RHB.CB(this)[i].bfd > 0)
				{
					list.Add(new KeyValuePair<int, int>(A.QGB.AB(A.RHB.CB(this)[i]), A.RHB.CB(this)[i].bfd));
				}
			}
			list.Sort(byPlayCount);
			int num = Math.Max(0, list.Count - count);
			while (num < list.Count)
			{
				A.BHB.CB(this).Add(this.GetSong(list[num].Key));
				num++;
			}
            list.Clear();
		}

		/// <summary>
		/// Rebuilds the list from the results in their current order, so songs absent from the
		/// results are dropped. Songs whose A.QGB.AB value is 0 or below are skipped, yet num still
		/// advances for them, so values [3, 0, 7] become 1 and 3. Nothing is saved.
		/// </summary>
		public void Renumber()
		{
			int num = 1;
			A.RHB.CB(this).Clear();
			int i = 0;
			while (i < A.BHB.CB(this).Count)
			{
				if (A.QGB.AB(A.BHB.CB(this)[i]) > 0)
				{
					A.SetSongNumber.Run(A.BHB.CB(this)[i], num);
					A.RHB.CB(this).Add(A.BHB.CB(this)[i]);
				}
				num++;
				i++;
			}
		}

		/// <summary>
		/// Reverses the results in place by swapping from both ends toward the middle. An odd
		/// middle entry stays where it is, and the list itself keeps its order.
		/// </summary>
		public void ReverseSongs()
		{
			int num = 0;
			while (num < A.BHB.CB(this).Count / 2)
			{
				SongInfo item = A.BHB.CB(this)[num];
				A.BHB.CB(this)[num] = A.BHB.CB(this)[A.BHB.CB(this).Count - 1 - num];
				A.BHB.CB(this)[A.BHB.CB(this).Count - 1 - num] = item;
				num++;
			}
		}

		public ObservableCollection<SongInfo> ShownSongs()
		{
			return A.BHB.CB(this);
		}

		/// <summary>
		/// Looks up by position in the list, not by number, and gives null for positions outside
		/// it.
		/// </summary>
		public SongInfo SongAt(int index)
		{
			if (index >= 0 && index < A.RHB.CB(this).Count)
			{
				return A.RHB.CB(this)[index];
			}
			return null;
		}

		/// <summary>
		/// The collection is cleared and refilled from bfn, so it mirrors the queue at the time of
		/// the call and does not follow later changes to bfn.
		/// </summary>
		public void ShowReservedList()
		{
			A.DJB.CB(this).Clear();
			for (int i = 0; i < bfn.Count; i++)
			{
				A.DJB.CB(this).Add(bfn[i]);
			}
		}

		/// <summary>
		/// The same search as the string overload, without parsing; here too 0 also means no match.
		/// </summary>
		public int QueueIndexOf(int id)
		{
			int result = 0;
			for (int i = 0; i < bfn.Count; i++)
			{
				if (A.QGB.AB(bfn[i]) == id)
				{
					result = i;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Appends through LoadQueue without clearing bfn first.
		/// </summary>
		public void LoadQueueFile(string path)
		{
			this.LoadQueue(path);
		}

		/// <summary>
		/// Increments bfd on the list record and moves id to the front of PlayedSongs, so [4, 7, 9]
		/// with MarkPlayed(7) becomes [7, 4, 9], and a new id is simply inserted. Nothing is saved;
		/// bfd reaches disk through SaveCatalog.
		/// </summary>
		public void MarkPlayed(int id)
		{
			int index = this.IndexOfSong(id);
			A.RHB.CB(this)[index].bfd++;
			PlayedSongs.Remove(id);
			PlayedSongs.Insert(0, id);
		}

		// the songs played, the last one first (PlayedSongs[0] is the song now playing)
		public void ShowHistory()
		{
			outList.Clear();
			// Ids whose song has left the list give null from GetSong and are skipped. Such songs
			// drop out of the view but stay in PlayedSongs.
			foreach (int id in PlayedSongs)
			{
				SongInfo song = this.GetSong(id);
				if (song != null)
				{
					outList.Add(song);
				}
			}
		}

		/// <summary>
		/// Shuffles by repeatedly taking a random entry out of a copy of songList, so each song
		/// appears exactly once and songList keeps its order.
		/// </summary>
		public void ShowRandomSongs()
		{
			Random random = new Random();
			List<SongInfo> songs = new List<SongInfo>(songList);
			outList.Clear();
			while (songs.Count > 0)
			{
				int index = random.Next(songs.Count);
				outList.Add(songs[index]);
				songs.RemoveAt(index);
			}
		}

		// letter 1 = the titles that start with "a", 2 = "b", ...
		public void SearchAndShowSongsOfLetter(int letter)
		{
			// The single character sends DoSearch into its one-character branch, so letter 3
			// searches "c".
			this.DoSearch(((char)('a' + letter - 1)).ToString(), 0, 0, 0, 0, 0, string.Empty);
		}

		// the opposite of AddFavorites(List<int>): the songs leave the favourites, which are then shown
		public void RemoveFavorites(List<int> ids)
		{
			// Runs sequentially and without a catch, unlike AddFavorites, and refreshes the
			// favourites view only after every id is handled.
			for (int i = 0; i < ids.Count; i++)
			{
				A.SetSongFavorite.Run(A.RHB.CB(this)[this.IndexOfSong(ids[i])], 0);
			}
			this.ShowFavoriteList();
		}

		/// <summary>
		/// Flips the swapped value of one record, saves the whole catalogue each time, and returns
		/// the new state. An empty list or an unknown id returns false without saving. Any
		/// exception, including one from SaveCatalog, shows a fixed message and returns the value
		/// set so far.
		/// </summary>
		public bool ToggleSwapped(int id)
		{
			bool result = false;
			try
			{
				if (A.RHB.CB(this).Count > 0)
				{
					int num = this.IndexOfSong(id);
					if (num >= 0 && num < A.RHB.CB(this).Count)
					{
						if (!A.SongSwapped.Of(A.RHB.CB(this)[num]))
						{
							A.SetSongSwapped.Run(A.RHB.CB(this)[num], true);
							result = true;
						}
						else
						{
							A.SetSongSwapped.Run(A.RHB.CB(this)[num], false);
							result = false;
						}
						this.SaveCatalog();
					}
				}
			}
			catch (Exception)
			{
                MessageBoxResult messageBoxResult = MessageBox.Show(A.VO.AB(60747));
			}
			return result;
		}

		// one row of the catalogue or queue file: the fields (the even places) with a comma in them written as "&#44;",
		// which the readers turn back, so that the comma stays inside its field
		private static string CatalogueRow(object[] parts)
		{
			// Changes the array in place. For example, "Rock, Pop" is written as "Rock&#44; Pop".
			// In SaveCatalog the closing part sits at an odd position, so it is written as it is.
			for (int i = 0; i < parts.Length; i += 2)
			{
				parts[i] = Convert.ToString(parts[i]).Replace(",", "&#44;");
			}
			return string.Concat(parts);
		}

		/// <summary>
		/// Copies the current file to expandedListPath + "_backup.txt", overwriting the earlier
		/// backup, then rewrites the file from the list in the 19-field order LoadCatalog reads.
		/// There is no catch here, so file errors reach the caller; ScanFolder and AddFiles call it
		/// outside their own try blocks.
		/// </summary>
		public void SaveCatalog()
		{
			string text = expandedListPath + "_backup.txt";
			if (File.Exists(expandedListPath))
			{
				File.Copy(expandedListPath, text, true);
			}
            // FileMode.Create truncates an existing file, which is why the backup copy is made
            // first.
            FileStream fileStream = new FileStream(expandedListPath, FileMode.Create);
			StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.Unicode);
			for (int i = 0; i < A.RHB.CB(this).Count; i++)
			{
				streamWriter.WriteLine(CatalogueRow(new object[]
				{
					A.QGB.AB(A.RHB.CB(this)[i]).ToString(),
					",",
					A.PGB.AB(A.RHB.CB(this)[i]).Trim(),
					",",
					A.PHB.AB(A.RHB.CB(this)[i]).Trim(),
					",",
					A.SongSingerIcon.Of(A.RHB.CB(this)[i]).Trim(),
					",",
					A.OHB.AB(A.RHB.CB(this)[i]).Trim(),
					",",
					A.SongProducer.Of(A.RHB.CB(this)[i]),
					",",
					A.FHB.AB(A.RHB.CB(this)[i]),
					",",
					A.NGB.AB(A.RHB.CB(this)[i]),
					",",
					A.SIB.AB(A.RHB.CB(this)[i]),
					",",
					A.SongTone.Of(A.RHB.CB(this)[i]),
					",",
					A.SongBpm.Of(A.RHB.CB(this)[i]),
					",",
					A.SongLanguage.Of(A.RHB.CB(this)[i]),
					",",
					A.SongFavorite.Of(A.RHB.CB(this)[i]).ToString(),
					",",
					A.SongSwapped.Of(A.RHB.CB(this)[i]).ToString(),
					",",
					A.RHB.CB(this)[i].bfd.ToString(),
					",",
					A.SongLyric.Of(A.RHB.CB(this)[i]),
					",",
					A.SongOnlineLyric.Of(A.RHB.CB(this)[i]),
					",",
					A.SongPeakVolume.Of(A.RHB.CB(this)[i]).ToString(CultureInfo.InvariantCulture),
					A.VO.AB(60874)
				}));
			}
			streamWriter.Close();
			fileStream.Close();
			streamWriter.Dispose();
			fileStream.Dispose();
		}

		/// <summary>
		/// folder must end with a separator, and an IOException on opening returns without writing.
		/// Each row carries the same fields as a catalogue row followed, after one more comma, by
		/// the A.CHB.AB value, the one GetQueuedSong tests against its tag.
		/// </summary>
		public void SaveQueue(string folder)
		{
            FileStream fileStream;
			try
			{
                fileStream = new FileStream(folder + "unexpandedList.txt", FileMode.Create);
			}
			catch (IOException)
			{
				return;
			}
			StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.Unicode);
			for (int i = 0; i < bfn.Count; i++)
			{
				streamWriter.WriteLine(CatalogueRow(new object[]
				{
					A.QGB.AB(bfn[i]).ToString(),
					",",
					A.PGB.AB(bfn[i]).Trim(),
					",",
					A.PHB.AB(bfn[i]).Trim(),
					",",
					A.SongSingerIcon.Of(bfn[i]).Trim(),
					",",
					A.OHB.AB(bfn[i]).Trim(),
					",",
					A.SongProducer.Of(bfn[i]),
					",",
					A.FHB.AB(bfn[i]),
					",",
					A.NGB.AB(bfn[i]),
					",",
					A.SIB.AB(bfn[i]),
					",",
					A.SongTone.Of(bfn[i]),
					",",
					A.SongBpm.Of(bfn[i]),
					",",
					A.SongLanguage.Of(bfn[i]),
					",",
					A.SongFavorite.Of(bfn[i]).ToString(),
					",",
					A.SongSwapped.Of(bfn[i]).ToString(),
					",",
					bfn[i].bfd.ToString(),
					",",
					A.SongLyric.Of(bfn[i]),
					",",
					A.SongOnlineLyric.Of(bfn[i]),
					",",
					A.SongPeakVolume.Of(bfn[i]).ToString(CultureInfo.InvariantCulture),
					",",
					A.CHB.AB(bfn[i])
					}));
				}
			streamWriter.Close();
			fileStream.Close();
			streamWriter.Dispose();
			fileStream.Dispose();
		}

		/// <summary>
		/// Returns true as soon as one character passes IsMarkedChar, and false for an empty
		/// string. ScanFolder, AddFiles and ParseNameParts use it to choose "nonlatin" over "zzzz"
		/// as the language.
		/// </summary>
		internal static bool ded(string text)
		{
			bool result = false;
			for (int i = 0; i < text.Length; i++)
			{
				if (IsMarkedChar(text[i]))
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// A fixed decision tree on the character code, with every threshold and accepted code
		/// taken from WO.AB. Single codes are tested with ==, two-code runs with IsPair, and the
		/// last branch accepts a window of 90 consecutive codes plus one more single code. Each
		/// inner test relies on the outer &lt;= bounds already holding, so the nesting order
		/// matters.
		/// </summary>
		private static bool IsMarkedChar(int code)
		{
			if (code <= WO.AB(74103))
			{
				if (code <= WO.AB(74107))
				{
					if (code <= WO.AB(74111))
					{
						int low = code - WO.AB(74119);
						return code == WO.AB(74115) || low == 0 || low == 2;
					}
					if (IsPair(code, WO.AB(74123)))
					{
						return true;
					}
					int offset = code - WO.AB(74127);
					return offset == 0 || offset == 1 || offset == 3;
				}
				if (code <= WO.AB(74131))
				{
					return code == WO.AB(74135) || code == WO.AB(74139);
				}
				int delta = code - WO.AB(74143);
				if (delta == 0 || delta == 2)
				{
					return true;
				}
				if (delta == 1)
				{
					return false;
				}
				if (IsPair(code, WO.AB(74147)))
				{
					return true;
				}
				delta = code - WO.AB(74151);
				return delta == 0 || delta == 1 || delta == 3;
			}
			if (code <= WO.AB(74155))
			{
				if (code <= WO.AB(74159))
				{
					return code == WO.AB(74163) || code == WO.AB(74167);
				}
				return IsPair(code, WO.AB(74171)) || IsPair(code, WO.AB(74175)) || IsPair(code, WO.AB(74179));
			}
			if (code <= WO.AB(74183))
			{
				return IsPair(code, WO.AB(74187)) || IsPair(code, WO.AB(74191));
			}
			if (IsPair(code, WO.AB(74195)))
			{
				return true;
			}
			int index = code - WO.AB(74199);
			return (index >= 0 && index <= 89) || code == WO.AB(74203);
		}

		/// <summary>
		/// True only for start and start + 1, so start 100 accepts 100 and 101.
		/// </summary>
		private static bool IsPair(int code, int start)
		{
			int difference = code - start;
			return difference == 0 || difference == 1;
		}

		/// <summary>
		/// Clears the contents before dropping the references, so any other holder of these same
		/// list objects also sees them empty. Afterwards the lists are null, and methods that use
		/// them throw NullReferenceException.
		/// </summary>
		public void Dispose()
		{
			if (bfn != null)
			{
				bfn.Clear();
			}
			A.BHB.CB(this).Clear();
			A.RHB.CB(this).Clear();
            ClapFiles.Clear();
			BackgroundImages.Clear();
			BackgroundFiles.Clear();
			bfn = null;
			A.SetOutlists.Run(this, null);
			A.UNB.AB(this, null);
			ClapFiles = null;
			BackgroundImages = null;
			BackgroundFiles = null;
		}

		/// <summary>
		/// Looks up the clicked column's lower-cased header in sortColumns, and an unknown header
		/// does nothing. Codes 0 to 14 copy the list into sortBuffer, sort the copy with
		/// ParallelQuickSort and refill the results, leaving the list's own order unchanged. Codes
		/// 15 and 16 sort the list itself through SortAndShow. The direction picks the ascending or
		/// descending comparer of the Number, Title, Singer, Author or Type pair.
		/// </summary>
		public void SortSongs(ListSortDirection direction, DataGridColumn column)
		{
			// A fixed culture keeps the lower-casing the same on every machine, so a header maps
			// to the same key whatever the user's culture.
			CultureInfo cultureInfo = new CultureInfo("en-US");
			string text = column.Header.ToString().ToLower(cultureInfo);
			if (sortColumns == null)
			{
				Dictionary<string, int> columns = new Dictionary<string, int>();
				columns.Add(VO.AB(58770), 0);
				columns.Add(VO.AB(58779), 1);
				columns.Add(VO.AB(58794), 2);
				columns.Add(VO.AB(58856), 3);
				columns.Add(VO.AB(58867), 4);
				columns.Add(VO.AB(58890), 5);
				columns.Add(VO.AB(58901), 6);
				columns.Add(VO.AB(58912), 7);
				columns.Add(VO.AB(58925), 8);
				columns.Add(VO.AB(58936), 9);
				columns.Add(VO.AB(58949), 10);
				columns.Add(VO.AB(58966), 11);
				columns.Add(VO.AB(58979), 12);
				columns.Add(VO.AB(58994), 13);
				columns.Add(VO.AB(59005), 14);
				columns.Add(VO.AB(58816), 15);
				columns.Add(VO.AB(58809), 16);
				sortColumns = columns;
			}
            int PN;
            if (sortColumns.TryGetValue(text, out PN))
			{
                switch (PN)
                {
                    case 0:
                    case 1:
                    case 2:
                        // ParallelQuickSort gets get_AB() - 1 as its last index, which fits
                        // sortBuffer because both come from the same list.
                        sortBuffer = A.RHB.CB(this).ToArray();
                        if (direction == ListSortDirection.Ascending)
                        {
                            NumberAscendingComparer<SongInfo> iComparer = new NumberAscendingComparer<SongInfo>();
                            this.ParallelQuickSort(0, this.get_AB() - 1, iComparer);
                        }
                        else
                        {
                            NumberDescendingComparer<SongInfo> iComparer2 = new NumberDescendingComparer<SongInfo>();
                            this.ParallelQuickSort(0, this.get_AB() - 1, iComparer2);
                        }
                        A.BHB.CB(this).Clear();
                        for (int i = 0; i < sortBuffer.Length; i++)
                        {
                            A.BHB.CB(this).Add(sortBuffer[i]);
                        }
                        // Dropping the buffer ends the window in which Swap and Partition can be
                        // used.
                        sortBuffer = null;
                        return;
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                        sortBuffer = A.RHB.CB(this).ToArray();
                        if (direction == ListSortDirection.Ascending)
                        {
                            TitleAscendingComparer<SongInfo> iComparer3 = new TitleAscendingComparer<SongInfo>();
                            this.ParallelQuickSort(0, this.get_AB() - 1, iComparer3);
                        }
                        else
                        {
                            TitleDescendingComparer<SongInfo> iComparer4 = new TitleDescendingComparer<SongInfo>();
                            this.ParallelQuickSort(0, this.get_AB() - 1, iComparer4);
                        }
                        A.BHB.CB(this).Clear();
                        for (int i = 0; i < sortBuffer.Length; i++)
                        {
                            A.BHB.CB(this).Add(sortBuffer[i]);
                        }
                        sortBuffer = null;
                        return;
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                        sortBuffer = A.RHB.CB(this).ToArray();
                        if (direction == ListSortDirection.Ascending)
                        {
                            SingerAscendingComparer<SongInfo> iComparer5 = new SingerAscendingComparer<SongInfo>();
                            this.ParallelQuickSort(0, this.get_AB() - 1, iComparer5);
                        }
                        else
                        {
                            SingerDescendingComparer<SongInfo> iComparer6 = new SingerDescendingComparer<SongInfo>();
                            this.ParallelQuickSort(0, this.get_AB() - 1, iComparer6);
                        }
                        A.BHB.CB(this).Clear();
                        for (int i = 0; i < sortBuffer.Length; i++)
                        {
                            A.BHB.CB(this).Add(sortBuffer[i]);
                        }
                        sortBuffer = null;
                        return;
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                        sortBuffer = A.RHB.CB(this).ToArray();
                        if (direction == ListSortDirection.Ascending)
                        {
                            AuthorAscendingComparer<SongInfo> iComparer7 = new AuthorAscendingComparer<SongInfo>();
                            this.ParallelQuickSort(0, this.get_AB() - 1, iComparer7);
                        }
                        else
                        {
                            AuthorDescendingComparer<SongInfo> iComparer8 = new AuthorDescendingComparer<SongInfo>();
                            this.ParallelQuickSort(0, this.get_AB() - 1, iComparer8);
                        }
                        A.BHB.CB(this).Clear();
                        for (int i = 0; i < sortBuffer.Length; i++)
                        {
                            A.BHB.CB(this).Add(sortBuffer[i]);
                        }
                        sortBuffer = null;
                        return;
                    case 15:
                    case 16:
                        if (direction == ListSortDirection.Ascending)
                        {
                            TypeAscendingComparer<SongInfo> iComparer9 = new TypeAscendingComparer<SongInfo>();
                            this.SortAndShow(iComparer9);
                            return;
                        }
                        TypeDescendingComparer<SongInfo> iComparer10 = new TypeDescendingComparer<SongInfo>();
                        this.SortAndShow(iComparer10);
                        return;
                    default:
                        return;
                }
			}
		}

		/// <summary>
		/// List.Sort does not keep the order of equal elements, so records that compare equal may
		/// change places between sorts.
		/// </summary>
		private void SortAndShow(IComparer<SongInfo> comparer)
		{
			A.RHB.CB(this).Sort(comparer);
			A.BHB.CB(this).Clear();
			for (int i = 0; i < A.RHB.CB(this).Count; i++)
			{
				A.BHB.CB(this).Add(A.RHB.CB(this)[i]);
			}
		}

		/// <summary>
		/// Recursive quicksort of sortBuffer from low to high inclusive; ranges of one element or
		/// fewer end the recursion.
		/// </summary>
		private void QuickSort(int low, int high, IComparer<SongInfo> comparer)
		{
			if (high > low)
			{
				int num = this.Partition(low, high, comparer);
				this.QuickSort(low, num - 1, comparer);
				this.QuickSort(num + 1, high, comparer);
			}
		}

		/// <summary>
		/// Ranges where high - low is below 8192 sort sequentially. Larger ones are partitioned
		/// once, and the two sides, low..pivot-1 and pivot+1..high, sort concurrently through
		/// Parallel.Invoke. The sides never overlap and the pivot is already in its final slot, so
		/// each task writes only its own part of sortBuffer.
		/// </summary>
		private void ParallelQuickSort(int low, int high, IComparer<SongInfo> comparer)
		{
            if (high > low)
            {
                if (high - low < 8192)
                {
                    this.QuickSort(low, high, comparer);
                    return;
                }
                int pivot = this.Partition(low, high, comparer);
                Parallel.Invoke(
                    () => this.ParallelQuickSort(low, pivot - 1, comparer),
                    () => this.ParallelQuickSort(pivot + 1, high, comparer));
            }
		}

		private void Swap(int first, int second)
		{
			SongInfo item = this.sortBuffer[first];
            this.sortBuffer[first] = this.sortBuffer[second];
            this.sortBuffer[second] = item;
		}

		/// <summary>
		/// Takes the middle element as pivot, parks it at low, moves every element that compares
		/// below it to the front, then swaps the pivot to the boundary and returns that index. For
		/// [4, 8, 2, 6, 1] with low 0 and high 4, pivot 2 goes to the front to give [2, 8, 4, 6,
		/// 1]. Only 1 is below it and moves to index 1, giving [2, 1, 4, 6, 8], and the last swap
		/// gives [1, 2, 4, 6, 8] with result 1.
		/// </summary>
		private int Partition(int low, int high, IComparer<SongInfo> comparer)
		{
			int num = (high + low) / 2;
			SongInfo x = this.sortBuffer[num];
			this.Swap(low, num);
			int num2 = low;
			for (int i = low + 1; i <= high; i++)
			{
				if (comparer.Compare(this.sortBuffer[i], x) < 0)
				{
					num2++;
					this.Swap(i, num2);
				}
			}
			this.Swap(low, num2);
			return num2;
		}
    }
}
