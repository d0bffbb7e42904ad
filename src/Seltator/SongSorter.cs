using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Xml;

namespace Seltator
{
    sealed partial class SongSorter : IDisposable
    {
        public Song _Song;
        public List<SongLine> _Songs;

        public SongSorter(string pathserver, string pathlocal)
        {
            _Song.ServerPathFoldername = pathserver;
            _Song.LocalPathFoldername = pathlocal;
            getServerListHttp();
        }

        public SongSorter(string filepath, int cnt)
        {
            if (cnt == MelveDex.Player.GetXmlServerFromWeb)
            {
                _Song = getSongInfo(filepath);
                getLocalListFromXml(_Song.LocalPathFoldername);
                return;
            }
            if (cnt == MelveDex.Player.GetXmlLocalFromLocal) { getLocalListFromXml(filepath); }
        }

        public static Song getSongInfo(string filepath)
        {
            Song returnsong = new Song();
            FileInfo Fi = new System.IO.FileInfo(filepath);
            if (Fi.Exists)
            {
                returnsong.IsWeb = false;
                XmlTextReader reader = new XmlTextReader(filepath);
                reader.XmlResolver = null;
                while (reader.Read())
                {
                    try
                    {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        
                       switch (reader.Name)
                            {
                                case "Name":
                                    reader.Read();
                                    returnsong.Name = reader.Value;
                                    break;
                                    
                                case "Artist":
                                    reader.Read();
                                    returnsong.Artist = reader.Value;
                                    if (returnsong.Artist.Length < 1) { returnsong.Artist = "unknown"; }
                                    break;
                                case "Lyricist":
                                    reader.Read();
                                    returnsong.Lyricist = reader.Value;
                                    if (returnsong.Lyricist.Length < 1) { returnsong.Lyricist = "unknown"; }
                                    break;
                                case "Genre":
                                    reader.Read();
                                    returnsong.Genre = reader.Value;
                                    if (returnsong.Genre.Length < 1) { returnsong.Genre = "unknown_g"; }
                                    break;
                                case "Dbcount":
                                    reader.Read();
                                    bool IsInt = int.TryParse(reader.Value, out returnsong.Dbcount);
                                    if (returnsong.Dbcount < 1) { returnsong.Dbcount = 0; }
                                    break;
                                case "folder":
                                    reader.Read();
                                    returnsong.LocalPathFoldername = reader.Value;
                                    
                                    string[] getsecondstring = returnsong.LocalPathFoldername.Split(new[] { @"\" }, StringSplitOptions.None);

                                    if (getsecondstring.Length > 1)
                                    {
                                        returnsong.LocalPathFoldername = Fi.DirectoryName + @"\songs\" + getsecondstring[getsecondstring.Length - 2];
                                    }
                                    else
                                    {
                                        returnsong.LocalPathFoldername = Fi.DirectoryName + @"\songs\" + returnsong.LocalPathFoldername;
                                    }
                                    break;
                                case "path":
                                    reader.Read();
                                    returnsong.ServerPathFoldername = reader.Value;
                                    string[] getsecondstring1 = returnsong.ServerPathFoldername.Split(new[] { @"\" }, StringSplitOptions.None);

                                    if (getsecondstring1.Length > 1)
                                    {
                                        returnsong.ServerPathFoldername = Fi.DirectoryName + @"\songs\" + getsecondstring1[getsecondstring1.Length - 2];
                                    }
                                    else
                                    {
                                        returnsong.ServerPathFoldername = Fi.DirectoryName + @"\songs\" + returnsong.ServerPathFoldername;
                                    }
                                    break;

                             }
                            
                        }
                    
                    }
                    catch
                    {
                        returnsong.IsWeb = false;
                    }
                }
            
            if (IsEnglish(returnsong.Name))
            {
                returnsong.SName = sname_svalue;
            }
            else
            {
                returnsong.SName = sname_nvalue;
            }
           
          }
            
      return returnsong;
      }

        public void getLocalListFromXml(string filepath)
        {
            FileInfo Fi = new FileInfo(filepath);
            _Songs = new List<SongLine>();
            if (Fi.Exists)
            {
                XmlTextReader reader = new XmlTextReader(Fi.FullName);
                reader.XmlResolver = null;
                readSongLines(reader);
            }
        }

        public void getServerListFtp()
        {
            FtpWebRequest request;
            string url = FtpListUrl + _Song.LocalPathFoldername;
            try
            {
                request = (FtpWebRequest)WebRequest.Create(new Uri(url));
                request.Method = FtpDownloadMethod;
                request.UsePassive = true;
                request.Credentials = new NetworkCredential("<ftp-user>", "<ftp-password>");
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                Stream stream = response.GetResponseStream();
                _Songs = new List<SongLine>();
                XmlTextReader reader = new XmlTextReader(stream);
                reader.XmlResolver = null;
                readSongLines(reader);
                reader.Close();
                stream.Close();
                response.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public void getServerListHttp()
        {
            HttpWebRequest request;
            string url = HttpListUrl + _Song.LocalPathFoldername;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(url);
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Stream stream = response.GetResponseStream();
                _Songs = new List<SongLine>();
                XmlTextReader reader = new XmlTextReader(stream);
                reader.XmlResolver = null;
                readSongLines(reader);
                reader.Close();
                stream.Close();
                response.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void readSongLines(XmlTextReader reader)
        {
            SongLine line = new SongLine();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == LineElement)
                    {
                        line.Times = new List<long>();
                        line.Words = new List<string>();
                        reader.MoveToNextAttribute();
                        line.Id = reader.Value;
                        reader.Read();
                    }
                    if (reader.Name != WordElement)
                    {
                        continue;
                    }
                    while (reader.MoveToNextAttribute())
                    {
                        string[] parts = reader.Value.Split(TimeSeparator);
                        if (parts.Length == 3)
                        {
                            long time = int.Parse(parts[0]) * MinuteFactor + int.Parse(parts[1]) * SecondFactor + int.Parse(parts[2]);
                            line.Times.Add(time);
                        }
                    }
                    reader.Read();
                    if (reader.Value.Contains(BlankWordMark))
                    {
                        line.Words.Add(BlankWordText);
                    }
                    else
                    {
                        line.Words.Add(reader.Value);
                    }
                }
                else if (reader.NodeType == XmlNodeType.EndElement)
                {
                    if (reader.Name == LineElement)
                    {
                        _Songs.Add(line);
                        line = new SongLine();
                    }
                }
            }
        }

        public void Dispose()
        {
            _Song.Artist = null;
            _Song.LocalPathFoldername = null;
            _Song.ServerPathFoldername = null;
            _Song.Lyricist = null;
            _Song.Name = null;
            if (_Songs != null) _Songs.Clear();
            _Songs = null;
        }

        public static bool IsEnglish(string name)
        {
            bool isEnglish = false;
            char letter;
            string text = name;
            int i = 0;
            while (i < text.Length)
            {
                letter = text[i];
                if (letter > 31 && letter < 127 || letter == '\t' | letter == '\n')
                {
                    isEnglish = true;
                }
                else
                {
                    isEnglish = false;
                    break;
                }
                i += 1;
            }
            return isEnglish;
        }
    }
}
