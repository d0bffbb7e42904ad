/*
 * Handles text commands that connected socket clients send to this player window and answers them
 * over the same connections. ProcessRemoteCommand splits each message on '#', takes the first
 * piece as the command code and the remaining pieces as arguments, and runs one branch of a
 * switch. The branches edit the shared queue in smallneedoff.songlist, drive playback and volume,
 * toggle recording, or reply to the sender or to all clients. Most queue-editing branches end by
 * calling SaveSongListForFirstLevel, which stores the queue and then calls the CB overload. The
 * helper methods further down back single commands, and the private properties near the end give
 * readable names to the window's fields that these commands use.
 */
using Fleck;
using MelveDex.EVRPlayer;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using SocketClient = Fleck.IWebSocketConnection;
using Song = A.SongInfo;

namespace A
{
    internal sealed partial class PlayerWindow : Window, GraphEventCallback
    {

        /// <summary>
        /// Gets one raw message and the sender's address. Each branch returns on its own, and an
        /// unknown code does nothing. Numeric arguments go through int.Parse, so a non-numeric
        /// piece raises FormatException before that branch has changed anything.
        /// </summary>
        internal void ProcessRemoteCommand(string intext, string sourceIpAddress)
        {
            // reply gathers the text that the branches build, plus a back-reference to this
            // window. Branches that send to several clients use one of its methods for each
            // connection.
            ClientReply reply = new ClientReply();
            reply.owner = this;
            // When IsVIP is 0 and SongPlayedNum has reached 5, the message is dropped before any
            // parsing: a count of 5 returns here, while 4 goes on. Any other IsVIP value skips
            // this limit.
            if (this.config.IsVIP == 0)
            {
                if (this.config.SongPlayedNum >= 5)
                {
                    return;
                }
            }
            // A linear search for the first connection whose Info.Address equals the sender's
            // address. If none matches, num ends equal to Udpserver.Count, so the branches that
            // index Udpserver[num] need the sender to be in the list.
            int num = 0;
            while (num < this.Udpserver.Count)
            {
                if (string.Equals(this.Udpserver[num].Info.Address, sourceIpAddress))
                {
                    break;
                }
                num += 1;
            }
            reply.text = string.Empty;
            // For example, "21#105#230#P" gives ["21","105","230","P"]. A message with no '#'
            // gives a single piece, and "18#" gives ["18",""], which has two pieces.
            string[] array = intext.Split(new char[]
            {
                '#'
            });
            string text2;
            // Both branches give the same code, because splitting a string that has no '#' returns
            // the whole string as its only element.
            if (array.Length > 1)
            {
                text2 = array[0];
            }
            else
            {
                text2 = intext;
            }
            switch (text2)
            {
                case "17":
                    {
                        // Replies only to the sender. It sends the two configured account values
                        // joined by the type and link markers, or the bare list marker when either
                        // value is empty.
                        if (this.config.EmailAdress != string.Empty && this.config.Password != string.Empty)
                        {
                            reply.text = ("type__text__" + this.config.EmailAdress + "__link__" + this.config.Password);
                        }
                        else
                        {
                            reply.text = "type__list__fornofy";
                        }
                        reply.AB(this.Udpserver[num]);
                        return;
                    }
                case "19":
                    {
                        // This does nothing while the volume or queue label is on screen.
                        if (this.volumedispllabel.IsVisible)
                        {
                            return;
                        }
                        this.DataProcess1();
                        return;
                    }
                case "18":
                    {
                        // Only array[1] is used, so "18#hello#world" passes just "hello". A
                        // further '#' cuts the text short.
                        if (array.Length <= 1)
                        {
                            return;
                        }
                        string text3 = array[1];
                        this.DataProcess2(text3);
                        return;
                    }
                case "21":
                    {
                        // This marker starts the reply. The loop below appends
                        // "<number>-1234-<short name>__fornofy" for each queued song. For example,
                        // song 1023 named "A-B" adds "1023-1234-A_B__fornofy". Dashes in names
                        // become underscores so that a name cannot contain the separator's dashes.
                        reply.text = "type__list__addsong";
                        // At least three pieces are needed: the code, one song number and a
                        // trailing type, as in "21#105#P".
                        if (array.Length <= 2)
                        {
                            return;
                        }
                        // With more than 100 pieces and at least one client, nothing is added. The
                        // sender alone gets the current queue followed by a bare list marker. With
                        // no clients, the code falls through and adds the songs.
                        if (array.Length > 100)
                        {
                            if (this.Udpserver.Count > 0)
                            {
                                for (int i = 0; i < this.smallneedoff.songlist.Count; i++)
                                {
                                    string[] array4 = new string[5];
                                    array4[0] = reply.text;
                                    array4[1] = BasicFunctions.GetSongNoBySong(this.smallneedoff.songlist[i]).ToString();
                                    array4[2] = "-1234-";
                                    array4[3] = BasicFunctions.GetShortSongName(this.smallneedoff.songlist[i]).Replace('-', '_');
                                    array4[4] = "__fornofy";
                                    reply.text = string.Concat(array4);
                                }
                                this.Udpserver[num].Send(reply.text);
                                this.Udpserver[num].Send("type__list__fornofy");
                                return;
                            }
                        }
                        // The first piece and the last piece are skipped. For "21#105#230#P"
                        // (length 4), j runs over 1 and 2, so songs 105 and 230 are appended, and
                        // each gets the type "P".
                        for (int j = 1; j < array.Length - 1; j += 1)
                        {
                            Song song = new Song(this.smallneedoff.ExecuteOneRetSong(int.Parse(array[j])));
                            if (song != null)
                            {
                                BasicFunctions.SetIs_Plus_Type(song, array[array.Length - 1]);
                                // Requester keeps the sender's address. Code 26 later removes
                                // entries by this value.
                                song.Requester = sourceIpAddress;
                                this.smallneedoff.songlist.Add(song);
                            }
                        }
                        // The queue is saved first and then turned into the reply text, so the
                        // list that is sent matches the stored one.
                        this.SaveSongListForFirstLevel(false);
                        for (int k = 0; k < this.smallneedoff.songlist.Count; k++)
                        {
                            string[] array5 = new string[5];
                            array5[0] = reply.text;
                            array5[1] = BasicFunctions.GetSongNoBySong(this.smallneedoff.songlist[k]).ToString();
                            array5[2] = "-1234-";
                            array5[3] = BasicFunctions.GetShortSongName(this.smallneedoff.songlist[k]).Replace('-', '_');
                            array5[4] = "__fornofy";
                            reply.text = string.Concat(array5);
                        }
                        // ToList takes a snapshot, so the per-client calls loop over a fixed copy
                        // even if the connection list changes while they run.
                        List<SocketClient> source2 = this.Udpserver.ToList<SocketClient>();
                        source2.ForEach(new Action<SocketClient>(reply.CB));
                        ClientInfo info = this.Udpserver[num].Info;
                        // This adds the number of song arguments, array.Length - 2, to the
                        // sender's running total. Four pieces add 2. The new total is then sent
                        // back to the sender only.
                        info.SongCount += array.Length - 2;
                        this.Udpserver[num].Send("You total searched sounds number is : " + this.Udpserver[num].Info.SongCount);
                        return;
                    }
                case "29":
                    {
                        reply.text = "type__list__addsong";
                        if (array.Length <= 2)
                        {
                            return;
                        }
                        if (array.Length > 100)
                        {
                            if (this.Udpserver.Count > 0)
                            {
                                for (int l = 0; l < this.smallneedoff.songlist.Count; l++)
                                {
                                    string[] array6 = new string[5];
                                    array6[0] = reply.text;
                                    array6[1] = BasicFunctions.GetSongNoBySong(this.smallneedoff.songlist[l]).ToString();
                                    array6[2] = "-1234-";
                                    array6[3] = BasicFunctions.GetShortSongName(this.smallneedoff.songlist[l]).Replace('-', '_');
                                    array6[4] = "__fornofy";
                                    reply.text = string.Concat(array6);
                                }
                                this.Udpserver[num].Send(reply.text);
                                this.Udpserver[num].Send("type__list__fornofy");
                                return;
                            }
                        }
                        // This is the same as code 21, except that each song is inserted at index
                        // 0. "29#105#230#P" therefore ends as [230, 105, old queue...], which is
                        // the reverse of the argument order.
                        for (int m = 1; m < array.Length - 1; m += 1)
                        {
                            Song song2 = new Song(this.smallneedoff.ExecuteOneRetSong(int.Parse(array[m])));
                            if (song2 != null)
                            {
                                BasicFunctions.SetIs_Plus_Type(song2, array[array.Length - 1]);
                                song2.Requester = sourceIpAddress;
                                this.smallneedoff.songlist.Insert(0, song2);
                            }
                        }
                        this.SaveSongListForFirstLevel(false);
                        for (int n = 0; n < this.smallneedoff.songlist.Count; n++)
                        {
                            string[] array7 = new string[5];
                            array7[0] = reply.text;
                            array7[1] = BasicFunctions.GetSongNoBySong(this.smallneedoff.songlist[n]).ToString();
                            array7[2] = "-1234-";
                            array7[3] = BasicFunctions.GetShortSongName(this.smallneedoff.songlist[n]).Replace('-', '_');
                            array7[4] = "__fornofy";
                            reply.text = string.Concat(array7);
                        }
                        List<SocketClient> source3 = this.Udpserver.ToList<SocketClient>();
                        // Unlike code 21, which calls reply.CB for each client, this branch calls
                        // reply.DB.
                        source3.ForEach(new Action<SocketClient>(reply.DB));
                        ClientInfo info2 = this.Udpserver[num].Info;
                        info2.SongCount += array.Length - 2;
                        this.Udpserver[num].Send("You total searched sounds number is : " + this.Udpserver[num].Info.SongCount);
                        return;
                    }
                case "16":
                    {
                        reply.text = "type__list__addsong";
                        if (array.Length <= 2)
                        {
                            return;
                        }
                        // Only the first argument's length picks the mode. When it is exactly 5
                        // characters, both arguments are looked up with QueueIndexOf. Otherwise
                        // both are parsed as list positions.
                        if (array[1].Length == 5)
                        {
                            int num4 = this.smallneedoff.QueueIndexOf(array[1]);
                            int num5 = this.smallneedoff.QueueIndexOf(array[2]);
                            // Both positions are checked against the count taken before removal.
                            // Insert accepts an index equal to the shortened count, so the last
                            // position stays valid. Any result below 0, or at or above Count,
                            // leaves the queue unchanged.
                            if (num4 >= 0)
                            {
                                if (num4 < this.smallneedoff.songlist.Count && num5 >= 0)
                                {
                                    if (num5 < this.smallneedoff.songlist.Count)
                                    {
                                        Song song3 = this.smallneedoff.songlist[num4];
                                        if (song3 != null)
                                        {
                                            this.smallneedoff.songlist.RemoveAt(num4);
                                            // The insert happens after the removal has shifted the
                                            // items. Moving index 0 to 2 in [a,b,c,d] first gives
                                            // [b,c,d], then [b,c,a,d].
                                            this.smallneedoff.songlist.Insert(num5, song3);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            int num4 = int.Parse(array[1]);
                            int num5 = int.Parse(array[2]);
                            if (num4 >= 0)
                            {
                                if (num4 < this.smallneedoff.songlist.Count && num5 >= 0)
                                {
                                    if (num5 < this.smallneedoff.songlist.Count)
                                    {
                                        Song song4 = this.smallneedoff.songlist[num4];
                                        if (song4 != null)
                                        {
                                            this.smallneedoff.songlist.RemoveAt(num4);
                                            this.smallneedoff.songlist.Insert(num5, song4);
                                        }
                                    }
                                }
                            }
                        }
                        // The queue is saved and broadcast even when the arguments moved nothing.
                        this.SaveSongListForFirstLevel(false);
                        return;
                    }
                case "30":
                    {
                        reply.text = "type__list__addsong";
                        if (array.Length <= 1)
                        {
                            return;
                        }
                        // This moves the song to the front. List.Remove drops the first equal
                        // entry. If the song was not in the list, Remove does nothing and Insert
                        // still adds it at the front.
                        Song song5 = this.smallneedoff.ExecuteOneRetSong(int.Parse(array[1]), string.Empty);
                        if (song5 != null)
                        {
                            this.smallneedoff.songlist.Remove(song5);
                            this.smallneedoff.songlist.Insert(0, song5);
                        }
                        this.SaveSongListForFirstLevel(false);
                        return;
                    }
                case "41":
                    {
                        reply.text = "type__list__addsong";
                        if (array.Length <= 1)
                        {
                            return;
                        }
                        // This is the same as code 30 but appends at the end. A song that was not
                        // queued gets added there.
                        Song song6 = this.smallneedoff.ExecuteOneRetSong(int.Parse(array[1]), string.Empty);
                        if (song6 != null)
                        {
                            this.smallneedoff.songlist.Remove(song6);
                            this.smallneedoff.songlist.Add(song6);
                        }
                        this.SaveSongListForFirstLevel(false);
                        return;
                    }
                case "40":
                    {
                        reply.text = "type__list__addsong";
                        if (array.Length <= 1)
                        {
                            return;
                        }
                        Song song7 = this.smallneedoff.ExecuteOneRetSong(int.Parse(array[1]), string.Empty);
                        if (song7 != null)
                        {
                            // This swaps the song with the one before it: [a,b,c] with c gives
                            // [a,c,b]. An index of 0, or -1 for a song that is not in the list,
                            // leaves the queue unchanged.
                            int num4 = this.smallneedoff.songlist.IndexOf(song7);
                            if (num4 > 0)
                            {
                                int num5 = num4 - 1;
                                Song song8 = this.smallneedoff.songlist[num5];
                                this.smallneedoff.songlist[num5] = song7;
                                this.smallneedoff.songlist[num4] = song8;
                            }
                        }
                        this.SaveSongListForFirstLevel(false);
                        return;
                    }
                case "36":
                    {
                        reply.text = "type__list__addsong";
                        if (array.Length <= 1)
                        {
                            return;
                        }
                        Song song9 = this.smallneedoff.ExecuteOneRetSong(int.Parse(array[1]), string.Empty);
                        if (song9 != null)
                        {
                            int num4 = this.smallneedoff.songlist.IndexOf(song9);
                            // This swaps the song with the one after it: [a,b,c] with b gives
                            // [a,c,b]. The last entry stays where it is.
                            if (num4 < this.smallneedoff.songlist.Count - 1)
                            {
                                int num6 = num4 + 1;
                                Song song10 = this.smallneedoff.songlist[num6];
                                this.smallneedoff.songlist[num6] = song9;
                                this.smallneedoff.songlist[num4] = song10;
                            }
                        }
                        this.SaveSongListForFirstLevel(false);
                        return;
                    }
                case "81":
                    {
                        if (array.Length <= 1)
                        {
                            return;
                        }
                        Song song9 = this.smallneedoff.ExecuteOneRetSong(int.Parse(array[1]), string.Empty);
                        if (song9 != null)
                        {
                            // Only the first equal entry is removed. Code 25 removes every entry
                            // with the number.
                            this.smallneedoff.songlist.Remove(song9);
                        }
                        this.SaveSongListForFirstLevel(false);
                        return;
                    }
                case "80":
                    {
                        // Needs a song number and a type. When the lookup finds nothing, it
                        // returns without saving.
                        if (array.Length <= 2)
                        {
                            return;
                        }
                        Song song11 = this.smallneedoff.ExecuteOneRetSong(int.Parse(array[1]), string.Empty);
                        if (song11 == null)
                        {
                            return;
                        }
                        BasicFunctions.SetIs_Plus_Type(song11, array[2]);
                        this.SaveSongListForFirstLevel(false);
                        return;
                    }
                case "25":
                    {
                        // RemoveFromAllSingList saves and broadcasts on each call, so "25#1#2"
                        // does this twice.
                        for (int num7 = 1; num7 < array.Length; num7 += 1)
                        {
                            this.RemoveFromAllSingList(int.Parse(array[num7]));
                        }
                        return;
                    }
                case "45":
                    {
                        // All arguments are parsed before AddFavorites runs, so a bad piece throws
                        // before anything is added. "45" alone passes an empty list.
                        List<int> list = new List<int>();
                        for (int num8 = 1; num8 < array.Length; num8 += 1)
                        {
                            list.Add(int.Parse(array[num8]));
                        }
                        this.smallneedoff.AddFavorites(list);
                        return;
                    }
                case "44":
                    {
                        this.smallneedoff_MainQXChanged();
                        return;
                    }
                case "12":
                case "13":
                    {
                        // Without a number, only the parameterless overload runs. With a number,
                        // the two-argument lookup is tried first. If it gives null, the
                        // one-argument lookup is used and ispaused becomes true. When the final
                        // result is negative, including when both lookups give null, the state is
                        // sent out.
                        if (array.Length < 2)
                        {
                            this.smallneedoff_NewSongPlayed();
                            return;
                        }
                        Song song12 = this.smallneedoff.ExecuteOneRetSong(int.Parse(array[1]), string.Empty);
                        if (song12 != null)
                        {
                            this.ispaused = false;
                        }
                        else
                        {
                            song12 = this.smallneedoff.ExecuteOneRetSong(int.Parse(array[1]));
                            this.ispaused = true;
                        }
                        this.smallneedoff_MainQXChanged();
                        if (this.smallneedoff_NewSongPlayed(song12) >= 0)
                        {
                            return;
                        }
                        this.smallneedoff_StateChanged();
                        return;
                    }
                case "15":
                    {
                        this.smallneedoff_StateChanged();
                        return;
                    }
                case "14":
                    {
                        // Calls the player's Capture_BeginStreamingAt with 0.
                        VIPplayer.Capture_BeginStreamingAt(this.easyevrplayer, 0);
                        return;
                    }
                case "10":
                    {
                        // The argument is multiplied by 1000, so "10#90" passes 90000. A bare "10"
                        // has no array[1] and throws IndexOutOfRangeException.
                        VIPplayer.SetPosition(this.easyevrplayer, int.Parse(array[1]) * 1000);
                        return;
                    }
                case "11":
                    {
                        this.SwapAudioChannel();
                        return;
                    }
                case "24":
                    {
                        this.Pause_Play_Video();
                        return;
                    }
                case "20":
                    {
                        this.WB();
                        return;
                    }
                case "38":
                    {
                        // When the label is hidden, it is filled, placed and shown. When it is
                        // already visible, only its text is renewed and the running timer is left
                        // as it is.
                        if (!this.volumedispllabel.IsVisible)
                        {
                            this.CurrentQueueNum();
                            return;
                        }
                        this.CurrentQueueNumPreNext();
                        return;
                    }
                case "23":
                    {
                        this.SwapVocalTrack();
                        return;
                    }
                case "22":
                    {
                        // The flag is flipped before smallneedoff_UserChanged reads it. From 1: it
                        // is set to 0, SendRecordOff goes to each client, then UserChanged sees 0,
                        // puts back 1 and calls DisableRecording. From 0: it is set to 1,
                        // SendRecordOn goes out, and EnableRecording runs.
                        if (this.config.EnableAudioRecord == 1)
                        {
                            this.config.EnableAudioRecord = 0;
                            List<SocketClient> source4 = this.Udpserver.ToList<SocketClient>();
                            source4.ForEach(new Action<SocketClient>(PlayerWindow.SendRecordOff));
                        }
                        else
                        {
                            this.config.EnableAudioRecord = 1;
                            List<SocketClient> source5 = this.Udpserver.ToList<SocketClient>();
                            source5.ForEach(new Action<SocketClient>(PlayerWindow.SendRecordOn));
                        }
                        this.smallneedoff_UserChanged();
                        return;
                    }
                case "26":
                    {
                        int num9 = 0;
                        // After a removal the index is stepped back, so the item that shifted into
                        // that slot is checked too. [x(me), y(me), z] removes x at 0, checks y at
                        // 0 and removes it, then keeps z.
                        while (num9 < this.smallneedoff.songlist.Count)
                        {
                            Song song14 = this.smallneedoff.songlist[num9];
                            if (string.Equals(song14.Requester, sourceIpAddress))
                            {
                                this.smallneedoff.songlist.Remove(song14);
                                num9 -= 1;
                            }
                            num9 += 1;
                        }
                        this.SaveSongListForFirstLevel(false);
                        return;
                    }
                case "76":
                    {
                        // double.Parse reads the argument using the current culture's number
                        // format.
                        this.volumeslider.Value = double.Parse(array[1]);
                        this.volumedispllabel.FontSize = 30.0 * this.mainwindowzoom;
                        this.volumedispllabel.Text = "Now volume is : " + this.volumeslider.Value.ToString() + " %";
                        Canvas.SetLeft(this.volumedispllabel, 20.0);
                        Canvas.SetTop(this.volumedispllabel, 20.0);
                        this.volumedispllabel.UpdateLayout();
                        this.volumedispllabel.Visibility = Visibility.Visible;
                        // The timer is started only when it is not running, so a running countdown
                        // is neither restarted nor lengthened.
                        if (!this.labelstop.IsEnabled)
                        {
                            this.labelstop.Interval = TimeSpan.FromSeconds(3.0);
                            this.labelstop.Start();
                        }
                        // The cast truncates toward zero, so a slider value of 37.8 is stored as
                        // 37.
                        this.config.Volume = (int)this.volumeslider.Value;
                        if (this.Udpserver != null)
                        {
                            List<SocketClient> source6 = this.Udpserver.ToList<SocketClient>();
                            source6.ForEach(new Action<SocketClient>(this.QB));
                        }
                        return;
                    }
                case "71":
                    {
                        if (this.easyevrplayer == null)
                        {
                            return;
                        }
                        double num10 = VIPplayer.getVolume(this.easyevrplayer);
                        // The step happens only while CurrentAudioLevel is below 100. At the limit
                        // the label still shows the unchanged volume read just before, and
                        // ischanged stays as it was. For example, 95 becomes 100.
                        if (this.easyevrplayer.CurrentAudioLevel < 100.0)
                        {
                            num10 += 5.0;
                            VIPplayer.setVolume(this.easyevrplayer, num10);
                            this.volumeslider.Value = num10;
                            this.ischanged = true;
                        }
                        this.volumedispllabel.FontSize = 30.0 * this.mainwindowzoom;
                        this.volumedispllabel.Text = "Now volume is : " + num10 + " %";
                        Canvas.SetLeft(this.volumedispllabel, 20.0);
                        Canvas.SetTop(this.volumedispllabel, 20.0);
                        this.volumedispllabel.UpdateLayout();
                        this.volumedispllabel.Visibility = Visibility.Visible;
                        if (!this.labelstop.IsEnabled)
                        {
                            this.labelstop.Interval = TimeSpan.FromSeconds(3.0);
                            this.labelstop.Start();
                        }
                        this.config.Volume = (int)this.volumeslider.Value;
                        if (this.Udpserver != null)
                        {
                            List<SocketClient> source7 = this.Udpserver.ToList<SocketClient>();
                            source7.ForEach(new Action<SocketClient>(this.RB));
                        }
                        return;
                    }
                case "70":
                    {
                        if (this.easyevrplayer == null)
                        {
                            return;
                        }
                        double num10 = VIPplayer.getVolume(this.easyevrplayer);
                        // This mirrors code 71, but steps down by 5 while CurrentAudioLevel is
                        // above 0. For example, 50 becomes 45.
                        if (this.easyevrplayer.CurrentAudioLevel > 0.0)
                        {
                            num10 -= 5.0;
                            VIPplayer.setVolume(this.easyevrplayer, num10);
                            this.volumeslider.Value = num10;
                            this.ischanged = true;
                        }
                        this.volumedispllabel.FontSize = 30.0 * this.mainwindowzoom;
                        this.volumedispllabel.Text = "Now volume is : " + num10 + " %";
                        Canvas.SetLeft(this.volumedispllabel, 20.0);
                        Canvas.SetTop(this.volumedispllabel, 20.0);
                        this.volumedispllabel.UpdateLayout();
                        this.volumedispllabel.Visibility = Visibility.Visible;
                        if (!this.labelstop.IsEnabled)
                        {
                            this.labelstop.Interval = TimeSpan.FromSeconds(3.0);
                            this.labelstop.Start();
                        }
                        this.config.Volume = (int)this.volumeslider.Value;
                        if (this.Udpserver != null)
                        {
                            List<SocketClient> source8 = this.Udpserver.ToList<SocketClient>();
                            source8.ForEach(new Action<SocketClient>(this.SB));
                        }
                        return;
                    }
                case "43":
                    {
                        this.D_replay();
                        return;
                    }
                case "42":
                    {
                        this.D_replayNextSong();
                        return;
                    }
                case "46":
                    {
                        // Invoke blocks until RaiseTone has run on the window's dispatcher thread.
                        // Called from that thread, it runs directly.
                        base.Dispatcher.Invoke(new Action(this.RaiseTone), new object[0]);
                        return;
                    }
                case "47":
                    {
                        base.Dispatcher.Invoke(new Action(this.LowerTone), new object[0]);
                        return;
                    }
                case "48":
                    {
                        // Uses Udpserver[num], so the sender must have been found by the search
                        // above.
                        this.SendSongList(this.Udpserver[num]);
                        return;
                    }
                case "34":
                    {
                        this.SendSongListForVip(this.Udpserver[num]);
                        return;
                    }
                case "49":
                    {
                        // Opens a fixed web address through explorer.exe and then closes this
                        // window. break leaves the switch, and the method ends.
                        Process.Start("explorer.exe", "http://www.karaoke-vendor.example");
                        base.Close();
                        break;
                    }
            }
        }
        /// <summary>
        /// A new sender object gets the connection and this window, and StartNew queues its AB on
        /// the MyContext scheduler. The method returns at once, and the task's result and
        /// exceptions are not observed here.
        /// </summary>
        private void SendSongList(SocketClient item)
        {
            SongListSender task = new SongListSender();
            task.client = item;
            task.owner = this;
            Task.Factory.StartNew(new Action(task.AB), CancellationToken.None, TaskCreationOptions.AttachedToParent, PlayerWindow.MyContext);
        }
        /// <summary>
        /// Works the same way as SendSongList, but uses VipSongListSender.
        /// </summary>
        private void SendSongListForVip(SocketClient item)
        {
            VipSongListSender task = new VipSongListSender();
            task.client = item;
            task.owner = this;
            Task.Factory.StartNew(new Action(task.AB), CancellationToken.None, TaskCreationOptions.AttachedToParent, PlayerWindow.MyContext);
        }
        /// <summary>
        /// Sends a HEAD request with the default credentials and returns true only for status 200.
        /// Other success codes such as 204 give false. A WebException, which GetResponse also
        /// raises for error statuses, gives false. Exceptions from WebRequest.Create, such as a
        /// malformed address, are not caught here.
        /// </summary>
        private bool checkValidUri(string kayit)
        {
            try
            {
                WebRequest request = WebRequest.Create(kayit);
                if (request != null)
                {
                    request.Method = "HEAD";
                    request.Credentials = CredentialCache.DefaultCredentials;
                    using (HttpWebResponse httpWebResponse = (HttpWebResponse)request.GetResponse())
                    {
                        if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (WebException)
            {
                return false;
            }
            return false;
        }
        /// <summary>
        /// Downloads a page and pulls out one audio address. It takes the text from one character
        /// before the first "soundFile" through the first "mp3" after it, then cuts that text to
        /// start at "http". Any failure returns null, including a page without "soundFile", where
        /// the start index -2 makes IndexOf throw.
        /// </summary>
        private string getmp3Url(string mr)
        {
            try
            {
                WebRequest request = WebRequest.Create(mr);
                ((HttpWebRequest)request).UserAgent = "User-Agent: Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; .NET CLR 1.0.3705; .NET CLR 1.1.4322)";
                StreamReader streamReader = new StreamReader(request.GetResponse().GetResponseStream());
                string text = streamReader.ReadToEnd();
                int num = text.IndexOf("soundFile") - 1;
                int startIndex = text.IndexOf("mp3", num) + 3;
                string text2 = text.Substring(num, startIndex - num);
                num = text2.IndexOf("http");
                text2 = text2.Substring(num);
                // "%2F" becomes "/" before the full UrlDecode, which decodes the remaining
                // escapes.
                text2 = text2.Replace("%2F", "/");
                text2 = HttpUtility.UrlDecode(text2);
                // The query markers become underscores in the order written. For example, "&id=7"
                // becomes "_mf_7" and "&amp;" becomes "_".
                text2 = text2.Replace("&gn=", "_").Replace("&amp;", "_").Replace("&id=", "_mf_").Replace("&mid=", "_").Replace("&pid=", "_").Replace("&mf=", "_").Replace("%2F", "/");
                return text2;
            }
            catch (Exception)
            {
            }
            return null;
        }
        /// <summary>
        /// Builds a dictionary from Theme/Theme2.xaml plus the window's brushes and puts it into
        /// slot 4 of the application's merged dictionaries. That collection must already hold at
        /// least five entries, or the assignment throws ArgumentOutOfRangeException.
        /// </summary>
        public void ThemeGenerator()
        {
            ResourceDictionary resourceDictionary = new ResourceDictionary();
            resourceDictionary.Source = new Uri("Theme/Theme2.xaml", UriKind.Relative);
            resourceDictionary.BeginInit();
            resourceDictionary.Add("ServerSendInfoColor", this.ServerSendInfoColor);
            resourceDictionary.Add("ClientShowColor", this.ClientShowColor);
            resourceDictionary.Add("ServerCurrentSongplayingColor", this.ServerCurrentSongplayingColor);
            // VIPColor is fixed to yellow. The keys below reuse brushes: the normal-user song name
            // and number and the three choose-language keys all get GridBackground, and VIPSongNum
            // gets the VIP song-name brush.
            resourceDictionary.Add("VIPColor", Brushes.Yellow);
            resourceDictionary.Add("GridBackground", this.GridBackground);
            resourceDictionary.Add("VIPSingerNameInNameListColor", this.VIPSingerNameInNameListColor);
            resourceDictionary.Add("NormalUserSingerNameInNameListColor", this.NormalUserSingerNameInNameListColor);
            resourceDictionary.Add("VIPSongNameInSongListColor", this.VIPSongNameInSongListColor);
            resourceDictionary.Add("NormalUserSongNameInSongListColor", this.GridBackground);
            resourceDictionary.Add("VIPSongNumInSongListColor", this.VIPSongNameInSongListColor);
            resourceDictionary.Add("NormalUserSongNumInSongListColor", this.GridBackground);
            resourceDictionary.Add("SingerNameInServerChooselanguageSongListColor", this.GridBackground);
            resourceDictionary.Add("SongNameInServerChooselanguageSongListColor", this.GridBackground);
            resourceDictionary.Add("SongNumInServerChooselanguageSongListColor", this.GridBackground);
            resourceDictionary.EndInit();
            Application.Current.Resources.MergedDictionaries[4] = resourceDictionary;
        }

        /// <summary>
        /// Runs once for each content change of totallabel. totalvalue must be nonzero by then,
        /// because the percentage divides by it. The integer division rounds down, so 3 of 8 gives
        /// 37.
        /// </summary>
        private void totallabel_ContentChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.compareanswervalue += 1;
            this.totalficglobal.Dispatcher.BeginInvoke(new Action(new SearchProgressUpdate { percent = this.compareanswervalue * 100 / this.totalvalue, owner = this }.AB), new object[0]);
            // On the last change, the catalogue is saved and a modal box shows the label's new
            // content. Only after the box is dismissed is the total reset to 0 and the hiding of
            // the progress display queued.
            if (this.compareanswervalue == this.totalvalue)
            {
                this.smallneedoff.SaveCatalog();
                System.Windows.MessageBox.Show("Total searched sounds number is : " + e.NewValue + ".");
                this.totalvalue = 0;
                this.totalficglobal.Dispatcher.BeginInvoke(new Action(this.HideSearchProgress), new object[0]);
            }
        }
        /// <summary>
        /// Creates a loader that points back at this window and starts with an empty list, then
        /// queues its AB on the dispatcher, so AB runs after this method returns. Each call makes a
        /// new label.
        /// </summary>
        public void InitTotalLabel()
        {
            OnlineSongListLoader loader = new OnlineSongListLoader();
            loader.bqd = this;
            this.totallabel = BasicFunctions.getnewmylable();
            // Content is set to 0 before the handler is attached, so this first assignment does
            // not count toward compareanswervalue.
            this.totallabel.Content = 0;
            this.totallabel.ContentChanged += new DependencyPropertyChangedEventHandler(this.totallabel_ContentChanged);
            loader.bqc = new List<SongLookupEntry>();
            base.Dispatcher.BeginInvoke(new Action(loader.AB), new object[0]);
        }

        // the names the commands above are written with, for A.PlayerWindow's own
        private MelveDex.Config config { get { return this.yp; } }
        /// <summary>
        /// Every command that reaches all clients takes a ToList snapshot of this list first.
        /// </summary>
        private List<IWebSocketConnection> Udpserver { get { return this.vo; } }
        private MusicState smallneedoff { get { return this.xz; } }
        private Slider volumeslider { get { return this.agn; } }
        private TextBlock volumedispllabel { get { return this.afl; } }
        private DispatcherTimer labelstop { get { return this.xs; } }
        private double mainwindowzoom { get { return this.xi; } }
        private VIPplayer easyevrplayer { get { return this.wz; } }
        /// <summary>
        /// Unlike most of these properties, this one is writable. Codes 71 and 70 set it to true
        /// after changing the volume.
        /// </summary>
        private bool ischanged { get { return this.zt; } set { this.zt = value; } }
        private MelveDex.MyLabel totallabel { get { return this.wg; } set { this.wg = value; } }
        private ProgressBar totalficglobal { get { return this.aey; } }
        /// <summary>
        /// The count of content changes seen. TC resets it to 0 before each run, and
        /// totallabel_ContentChanged compares it with totalvalue.
        /// </summary>
        private int compareanswervalue { get { return this.wh; } set { this.wh = value; } }
        /// <summary>
        /// The expected number of changes. It is reset to 0 when the count reaches it. It is not
        /// set anywhere in this class part.
        /// </summary>
        private int totalvalue { get { return this.wi; } set { this.wi = value; } }
        private SolidColorBrush ServerSendInfoColor { get { return this.abm; } }
        private SolidColorBrush ClientShowColor { get { return this.abp; } }
        private SolidColorBrush ServerCurrentSongplayingColor { get { return this.abl; } }
        private SolidColorBrush GridBackground { get { return this.abn; } }
        private SolidColorBrush VIPSingerNameInNameListColor { get { return this.abj; } }
        private SolidColorBrush NormalUserSingerNameInNameListColor { get { return this.abk; } }
        private SolidColorBrush VIPSongNameInSongListColor { get { return this.abo; } }

        // 12/13 with a number: that song not found in the queue but taken from the catalogue
        private bool ispaused;

        // 19: the sound off and on again at the slider's volume
        private void DataProcess1()
        {
            // Only the player's volume changes. The slider keeps its value, so switching back sets
            // the level the slider still shows. EB then goes to each client.
            this.xn = !this.xn;
            VIPplayer.setVolume(this.easyevrplayer, this.xn ? 0.0 : this.volumeslider.Value);
            this.UpdateMuteButtonForeground();
            this.Udpserver.ToList().ForEach(new Action<IWebSocketConnection>(this.EB));
        }

        // 18#text: a phone's message, on the screen and to every phone
        private void DataProcess2(string text)
        {
            // ux keeps the text after this call.
            this.ux = text;
            this.ShowMarqueeText(text);
            this.Udpserver.ToList().ForEach(new Action<IWebSocketConnection>(this.FB));
        }

        // after a phone changed the queue: saved, shown and, unless quiet, sent to every phone
        private void SaveSongListForFirstLevel(bool quiet)
        {
            // The queue is stored before CB runs. Every caller in this class part passes false, so
            // CB gets true each time.
            this.xz.SaveQueue(this.yo);
            this.CB(!quiet);
        }

        // 25#n: song n out of the queue wherever it stands
        private void RemoveFromAllSingList(int number)
        {
            // RemoveAll drops every entry with the number, not only the first. The queue is saved
            // and broadcast even when nothing matched.
            this.smallneedoff.songlist.RemoveAll(song => BasicFunctions.GetSongNoBySong(song) == number);
            this.SaveSongListForFirstLevel(false);
        }

        // 44: the queue shown again and sent to every phone
        private void smallneedoff_MainQXChanged()
        {
            this.CB(true);
        }

        // 12/13 without a number: the song stopped
        private void smallneedoff_NewSongPlayed()
        {
            this.QB();
            this.smallneedoff_StateChanged();
        }

        // 12/13#n: song n played now, out of the queue; a negative result = it could not be opened
        private int smallneedoff_NewSongPlayed(SongInfo song)
        {
            if (song == null)
            {
                return -1;
            }
            // Order matters here. QB runs first, then the song leaves the queue (a song taken from
            // the catalogue is not in the queue, so Remove does nothing), the queue goes out, and
            // yi is set before CB(song). yi therefore holds the song even when opening it fails.
            this.QB();
            this.smallneedoff.songlist.Remove(song);
            this.smallneedoff_MainQXChanged();
            this.yi = song;
            int result = this.CB(song);
            if (result >= 0)
            {
                // Clients get HB only when CB(song) gave a result of 0 or more.
                this.Udpserver.ToList().ForEach(new Action<IWebSocketConnection>(this.HB));
            }
            return result;
        }

        // 15: the state to every phone: the last message, the default and the playing track, the volume
        private void smallneedoff_StateChanged()
        {
            // One snapshot is used for four passes. Every client gets FB before any client gets
            // GB, then HB, then QB.
            List<IWebSocketConnection> clients = this.Udpserver.ToList();
            clients.ForEach(new Action<IWebSocketConnection>(this.FB));
            clients.ForEach(new Action<IWebSocketConnection>(this.GB));
            clients.ForEach(new Action<IWebSocketConnection>(this.HB));
            clients.ForEach(new Action<IWebSocketConnection>(this.QB));
        }

        // 22: the recording switched by a phone, as the REC button does it (which finds the setting not yet flipped)
        private void smallneedoff_UserChanged()
        {
            if (this.yp.EnableAudioRecord == 1)
            {
                this.EnableRecording();
            }
            else
            {
                // In this branch the flag is 0 when the method starts, because code 22 has just
                // flipped it from 1.
                this.yp.EnableAudioRecord = 1;
                this.DisableRecording();
            }
        }

        // 24: pause or play
        private void Pause_Play_Video()
        {
            this.PlayPause();
            this.Udpserver.ToList().ForEach(new Action<IWebSocketConnection>(this.SendTrack));
        }

        // 23: the vocal track of this song swapped
        private void SwapVocalTrack()
        {
            this.SwapedTrack();
            this.Udpserver.ToList().ForEach(new Action<IWebSocketConnection>(this.LB));
        }

        // 43: the song played again from its start
        private void D_replay()
        {
            // The local copy lets yi be set back to the same song after QB, whatever QB leaves in
            // it. If CB(song) fails, WB runs. MB goes to each client in either case.
            SongInfo song = this.yi;
            if (song == null)
            {
                return;
            }
            this.QB();
            this.yi = song;
            if (this.CB(song) < 0)
            {
                this.WB();
            }
            this.Udpserver.ToList().ForEach(new Action<IWebSocketConnection>(this.MB));
        }

        // 42: the song played again after this one
        private void D_replayNextSong()
        {
            if (this.yi == null)
            {
                return;
            }
            // The current song goes to index 0, so it is the next one taken. yi keeps pointing at
            // the same object, which now also sits in the queue.
            this.smallneedoff.songlist.Insert(0, this.yi);
            this.SaveSongListForFirstLevel(false);
            this.Udpserver.ToList().ForEach(new Action<IWebSocketConnection>(this.KB));
        }

        // 38: how many songs wait and which one is next, on the screen for 3 s
        private void CurrentQueueNum()
        {
            this.CurrentQueueNumPreNext();
            // The font scales with the window zoom: 30 × 1.5 gives 45. The label is placed 20
            // units from the top-left corner of the canvas.
            this.volumedispllabel.FontSize = 30.0 * this.mainwindowzoom;
            Canvas.SetLeft(this.volumedispllabel, 20.0);
            Canvas.SetTop(this.volumedispllabel, 20.0);
            this.volumedispllabel.UpdateLayout();
            this.volumedispllabel.Visibility = Visibility.Visible;
            if (!this.labelstop.IsEnabled)
            {
                this.labelstop.Interval = TimeSpan.FromSeconds(3.0);
                this.labelstop.Start();
            }
        }

        // 38 while the label shows: its text renewed
        private void CurrentQueueNumPreNext()
        {
            // For three songs with song 1023 "X" first, the text is "Songs in queue : 3\nNext :
            // 1023 X". An empty queue shows only the count line.
            string text = "Songs in queue : " + this.smallneedoff.songlist.Count;
            if (this.smallneedoff.songlist.Count > 0)
            {
                text += "\nNext : " + BasicFunctions.GetSongNoBySong(this.smallneedoff.songlist[0]) + " " + BasicFunctions.GetShortSongName(this.smallneedoff.songlist[0]);
            }
            this.volumedispllabel.Text = text;
        }

        // the queue to one phone (CB(bool))
        private void Insert_the_Requested_Time_Of_A_Person_Into_The_Queue(IWebSocketConnection client, string queue)
        {
            // A new ClientMessage is made for each call and carries the queue text and this
            // window. Its AB is called with the one connection.
            ClientMessage sender = new ClientMessage();
            sender.text = queue;
            sender.owner = this;
            sender.AB(client);
        }

        // Get lyrics (menu): the member's online song data merged into the catalogue (OnlineSongListLoader); for VIP members
        private void TC()
        {
            // Only IsVIP equal to 1 passes. Any other value shows a message box and returns with
            // nothing changed.
            if (this.yp.IsVIP != 1)
            {
                MessageBoxResult result = MessageBox.Show("您还不是VIP账户用户！");
                return;
            }
            // The counter is reset before the new label and loader are made, so progress starts
            // from 0 for this run.
            this.compareanswervalue = 0;
            this.InitTotalLabel();
        }

        // the catalogue as rows for the upload (YJ)
        internal MelveDex.SongCollection songrows
        {
            // Each read builds a new collection from RHB.AB(xz) and the configured account value.
            // Nothing is cached between reads.
            get { return new MelveDex.SongCollection(RHB.AB(this.xz), this.yp.EmailAdress); }
        }
    }
}
