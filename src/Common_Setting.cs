/*
 * Keeps nine integer settings and saves them to, and loads them from, a Unicode text file in a
 * given folder. The constructor gives every field a starting value. Load then overwrites only the
 * fields whose keys it finds in the file, so missing keys keep their starting values. Save
 * rewrites the whole file. Both build the path the same way, from the folder plus VO.AB(24254), so
 * Load reads the file that Save writes. Exceptions raised inside their try blocks are shown in a
 * MessageBox instead of being passed to the caller.
 */
using System;
using System.Windows;
using System.IO;
using System.Text;

namespace A
{
    sealed class Common_Setting
    {
        #region Fields

        /// <summary>
        /// Every field is an int that Load parses with int.Parse and Save writes with ToString, so
        /// the file holds them as decimal integer text.
        /// </summary>
        public int GryPrior;
        public int WavCapture;
        public int GryOutput;
        public int VersionBackup;
        public int Oscillator1Volume;
        public int Oscillator2Volume;
        public int Oscillator1Status;
        public int Oscillator2Status;
        public int MmfVolume;

        #endregion


        /// <summary>
        /// These values stay in effect when Load finds no file, or when the file has no line for a
        /// given key.
        /// </summary>
        public Common_Setting()
        {
            this.GryPrior = WO.AB(55821);
            this.WavCapture = WO.AB(55825);
            this.GryOutput = WO.AB(55829);
            this.VersionBackup = WO.AB(55833);
            this.Oscillator1Volume = WO.AB(55837);
            this.Oscillator2Volume = WO.AB(55841);
            this.Oscillator1Status = WO.AB(55845);
            this.Oscillator2Status = WO.AB(55849);
            this.MmfVolume = WO.AB(55853);
        }

        #region Load

        public void Load(string folder)
        {
            // If the file is absent, Load returns at once and leaves every field as it was.
            if (File.Exists(folder + VO.AB(24254)))
            {
                try
                {
                    FileStream fs = new FileStream(folder + VO.AB(24254), FileMode.Open);
                    StreamReader sr = new StreamReader(fs, Encoding.Unicode);
                    // The separator array is built from WO.AB values and is passed to Split for
                    // every line.
                    char[] separator = new char[WO.AB(55717)];
                    separator[WO.AB(55721)] = (char)WO.AB(55725);
                   
                    do
                    {
                        string line = sr.ReadLine();
                        if (line == null)
                        {
                            break;
                        }
                        string[] split_result = line.Split(separator);

                        //skip null data
                        if (split_result.Length == WO.AB(55729))
                        {
                            // Keys are compared exactly against lowercase literals, and unknown
                            // keys fall through with no effect. If a key appears twice, the later
                            // line wins.
                            switch (split_result[WO.AB(55733)])
                            {
                                case ("gryprior"):
                                    // If int.Parse throws here, the catch handles it. Fields set
                                    // by earlier lines stay changed, and later lines are not read.
                                    this.GryPrior = int.Parse(split_result[WO.AB(55777)]);
                                    break;

                                case ("wavcapture"):
                                    this.WavCapture = int.Parse(split_result[WO.AB(55781)]);
                                    break;
                                case ("gryoutput"):
                                    this.GryOutput = int.Parse(split_result[WO.AB(55785)]);
                                    break;

                                case ("versionbackup"):
                                    this.VersionBackup = int.Parse(split_result[WO.AB(55789)]);
                                    break;
                                case ("oscillator1volume"):
                                    this.Oscillator1Volume = int.Parse(split_result[WO.AB(55793)]);
                                    break;
                                case ("oscillator2volume"):
                                    this.Oscillator2Volume = int.Parse(split_result[WO.AB(55797)]);
                                    break;
                                case ("oscillator1status"):
                                    this.Oscillator1Status = int.Parse(split_result[WO.AB(55801)]);
                                    break;
                                case ("oscillator2status"):
                                    this.Oscillator2Status = int.Parse(split_result[WO.AB(55805)]);
                                    break;
                                case ("mmfvolume"):
                                    this.MmfVolume = int.Parse(split_result[WO.AB(55809)]);
                                    break;

                            }
                        }

                    } while (sr.Peek() != WO.AB(55813));

                    sr.Close();
                    fs.Close();

                    sr.Dispose();
                    fs.Dispose();
                }
                catch (Exception ex)
                {
                   MessageBox.Show(ex.ToString());
                }

            }

        }

        #endregion

        #region Save

        public void Save(string folder)
        {
            // FileMode.Create truncates any existing file. This constructor sits outside the try,
            // so an exception it raises reaches the caller.
            FileStream fs = new FileStream(folder + VO.AB(24254), FileMode.Create);
            StreamWriter sw = new StreamWriter(fs, Encoding.Unicode);
            try
            {
                // Each line is a VO.AB prefix followed by the value. Load can only read a value
                // back if this prefix splits, on its separator, into one of its case keys.
                sw.WriteLine(VO.AB(24434) + this.GryPrior.ToString());
                sw.WriteLine(VO.AB(24445) + this.WavCapture.ToString());
                sw.WriteLine(VO.AB(24470) + this.GryOutput.ToString());
                sw.WriteLine(VO.AB(24505) + this.VersionBackup.ToString());
                sw.WriteLine(VO.AB(24520) + this.Oscillator1Volume.ToString());
                sw.WriteLine(VO.AB(24531) + this.Oscillator2Volume.ToString());
                sw.WriteLine(VO.AB(24550) + this.Oscillator1Status.ToString());
                sw.WriteLine(VO.AB(24565) + this.Oscillator2Status.ToString());
                sw.WriteLine(VO.AB(24580) + this.MmfVolume.ToString());

                sw.Close();
                fs.Close();

                sw.Dispose();
                fs.Dispose();
            }

            catch (Exception ex)
            {
               MessageBox.Show(ex.ToString());
            }

        }

        #endregion
    }
}
