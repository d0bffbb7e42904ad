/*
 * Serves remote WebSocket clients of the player window and loads a user's online song list.
 * RemoteClientHandler sends the player's state to a connection when it opens. It passes each
 * incoming message to the owner's ProcessRemoteCommand as a task on PlayerWindow.MyContext, and
 * keeps the owner's vo list of connections current. SongListSender and VipSongListSender stream
 * the owner's song list as a count line, one line per entry, then "finsh". OnlineSongListLoader
 * looks up a per-user database in a login database, reads that user's rows into bqc while driving
 * the aey progress bar, then passes bqc to owner.CB over ranges of the owner's list.
 * RemoteKeyPress turns a remote key code into a keyboard Key, and SearchProgressUpdate writes a
 * percent into aey.
 */
using Fleck;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Management;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using MelveDex.EVRPlayer;
namespace A
{
    internal sealed partial class PlayerWindow : Window, GraphEventCallback
    {
        private sealed partial class RemoteClientHandler
        {
            public RemoteClientHandler()
            {
            }
            /// <summary>
            /// The connection is added to vo before anything is sent. The five 500 ms pauses make
            /// this method block its calling thread for about 2.5 seconds, and the messages go out
            /// in a fixed order: FUserName (optional), MasterCode, FeedBack, the queue, then
            /// Volume.
            /// </summary>
            public void OnOpen()
            {
                string queue = "";
                this.owner.vo.Add(this.connection);
                Thread.Sleep(500);
                // FUserName is sent only when JGB.AB of the owner's yj equals "mes"; otherwise the
                // client's first message is MasterCode.
                if (JGB.AB(this.owner.yj) == "mes")
                {
                    this.connection.Send("FUserName=" + SGB.AB(this.owner.wz));
                }
                Thread.Sleep(500);
                this.connection.Send("MasterCode=" + this.owner.yp.MasterCode);
                Thread.Sleep(500);
                if (this.owner.vo != null)
                {
                    this.connection.Send("FeedBack=" + this.owner.ux);
                }
                // Each entry of xz.bfn adds "<QGB value>,callNumber=<CHB value>;", with every '˛'
                // in the CHB value replaced by 'Ů'. For entries 3/"a" and 5/"b" the message is
                // "3,callNumber=a;5,callNumber=b;". An empty bfn sends an empty string.
                for (int i = 0; i < this.owner.xz.bfn.Count; i++)
                {
                    queue = string.Concat(queue,
                        QGB.AB(this.owner.xz.bfn[i]).ToString(),
                        ",callNumber=", CHB.AB(this.owner.xz.bfn[i]).Replace('˛', 'Ů'),
                        ";");
                }
                Thread.Sleep(500);
                this.connection.Send(queue);
                Thread.Sleep(500);
                this.connection.Send("Volume=" + this.owner.yp.Volume);
            }
            public void OnClose()
            {
                // After removal the connection is no longer in the owner's vo list; the result of
                // Remove is not acted on.
                bool flag = this.owner.vo.Remove(this.connection);
            }
            /// <summary>
            /// Messages are handled in arrival order only as far as the MyContext scheduler runs
            /// the started tasks in that order; this method returns without waiting for the
            /// command.
            /// </summary>
            public void OnMessage(string a)
            {
                Action action = delegate {
                    try
                    {
                        // The command is passed together with the sender's address, taken from the
                        // connection's socket info. An IOException from it is dropped, and any
                        // other exception stays on the task.
                        this.owner.ProcessRemoteCommand(a, ClientAddress.Of(SocketConnectionInfo.Of(this.connection)));
                    }
                    catch (IOException)
                    {
                    }
                };
                // A message exactly equal to this literal removes and closes the connection
                // instead of being run as a command; the delegate built above is then never
                // scheduled.
                if (a == "{unknown")
                {
                    bool flag = this.owner.vo.Remove(this.connection);
                    this.connection.Close();
                    return;
                }
                Task task = global::System.Threading.Tasks.Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.None, PlayerWindow.MyContext);
            }
        }
        /// <summary>
        /// Holds one message string, exposed both as the field and as the text property. AB, CB and
        /// DB each send that same string to the connection they are given.
        /// </summary>
        private sealed class ClientReply
        {
            public string message;
            public PlayerWindow owner;
            public string text { get { return this.message; } set { this.message = value; } }
            public ClientReply()
            {
            }
            public void AB(IWebSocketConnection a)
            {
                a.Send(this.message);
            }
            public void CB(IWebSocketConnection a)
            {
                a.Send(this.message);
            }
            public void DB(IWebSocketConnection a)
            {
                a.Send(this.message);
            }
        }
        private sealed class SongListSender
        {
            public PlayerWindow owner;
            public IWebSocketConnection client;
            public SongListSender()
            {
            }
            /// <summary>
            /// The header carries the entry count, read once. The loop re-reads RHB.AB(xz) on every
            /// pass. Any exception shows its full text in a message box and ends the stream, so the
            /// client may receive the header and some entries but no "finsh".
            /// </summary>
            public void AB()
            {
                try
                {
                    this.client.Send("Q-1,\"PassMode\":0,count:" + RHB.AB(this.owner.xz).Count);
                    for (int i = 0; i < RHB.AB(this.owner.xz).Count; i++)
                    {
                        // Each entry is one message of key:value pairs, separated by commas and
                        // wrapped in braces with a trailing ';'. Some values are trimmed (type,
                        // number, pin, Title) and the rest are inserted unchanged, so a value
                        // holding a comma or colon ends up inside the text as is.
                        this.client.Send("{q:" + QGB.AB(RHB.AB(this.owner.xz)[i]).ToString() + ",type:" + PGB.AB(RHB.AB(this.owner.xz)[i]).Trim() + ",number:" + PHB.AB(RHB.AB(this.owner.xz)[i]).Trim() + ",pin:" + SongSingerIcon.Of(RHB.AB(this.owner.xz)[i]).Trim() + ",Title:" + OHB.AB(RHB.AB(this.owner.xz)[i]).Trim() + ",Name:" + SongProducer.Of(RHB.AB(this.owner.xz)[i]) + ",plc:" + FHB.AB(RHB.AB(this.owner.xz)[i]) + ",Outer Casing:" + NGB.AB(RHB.AB(this.owner.xz)[i]) + ",calc amount:" + SIB.AB(RHB.AB(this.owner.xz)[i]) + ",Cap:" + SongTone.Of(RHB.AB(this.owner.xz)[i]) + ",crush:" + SongBpm.Of(RHB.AB(this.owner.xz)[i]) + ",Color:" + SongLanguage.Of(RHB.AB(this.owner.xz)[i]) + ",CMES Code:" + SongFavorite.Of(RHB.AB(this.owner.xz)[i]).ToString() + ",izag Code:" + SongSwapped.Of(RHB.AB(this.owner.xz)[i]).ToString() + ",Play Count:" + RHB.AB(this.owner.xz)[i].bfd.ToString() + ",cmd:" + SongLyric.Of(RHB.AB(this.owner.xz)[i]) + ",isResponse:" + SongOnlineLyric.Of(RHB.AB(this.owner.xz)[i]) + ",EPin:" + SongPeakVolume.Of(RHB.AB(this.owner.xz)[i]).ToString() + "};");
                    }
                    this.client.Send("finsh");
                }
                catch (Exception ex)
                {
                    global::System.Windows.MessageBoxResult result = MessageBox.Show(ex.ToString(), "", MessageBoxButton.OK);
                }
            }
        }
        private sealed class VipSongListSender
        {
            public PlayerWindow owner;
            public IWebSocketConnection client;
            public VipSongListSender()
            {
            }
            /// <summary>
            /// Same header, loop and "finsh" ending as SongListSender, but each entry carries only
            /// q, type, number, Title, Name, calc amount and crush, with crush taken from NGB here.
            /// Entry lines end after the crush value with no closing brace or ';'.
            /// </summary>
            public void AB()
            {
                try
                {
                    this.client.Send("Q-1,\"PassMode\":0,count:" + RHB.AB(this.owner.xz).Count);
                    for (int i = 0; i < RHB.AB(this.owner.xz).Count; i++)
                    {
                        this.client.Send(string.Concat("{q:", QGB.AB(RHB.AB(this.owner.xz)[i]).ToString(),
                            ",type:", PGB.AB(RHB.AB(this.owner.xz)[i]).Trim(),
                            ",number:", PHB.AB(RHB.AB(this.owner.xz)[i]).Trim(),
                            ",Title:", OHB.AB(RHB.AB(this.owner.xz)[i]).Trim(),
                            ",Name:", SongProducer.Of(RHB.AB(this.owner.xz)[i]),
                            ",calc amount:", SIB.AB(RHB.AB(this.owner.xz)[i]),
                            ",crush:", NGB.AB(RHB.AB(this.owner.xz)[i])));
                    }
                    this.client.Send("finsh");
                }
                catch (Exception ex)
                {
                    global::System.Windows.MessageBoxResult result = MessageBox.Show(ex.ToString(), "", MessageBoxButton.OK);
                }
            }
        }
        private sealed class OnlineSongListLoader
        {
            public List<SongLookupEntry> bqc;
            public PlayerWindow bqd;
            public OnlineSongListLoader()
            {
            }
            /// <summary>
            /// Runs in three stages: read the per-user connection string from the login database,
            /// read the user's rows into bqc, then run owner.CB over ranges of the owner's list. A
            /// failed first stage returns early; a failed second stage shows a message and still
            /// goes on to the third.
            /// </summary>
            public void AB()
            {
                this.bqd.aey.Visibility = Visibility.Visible;
                this.bqd.aey.Value = 0;
                string text = string.Empty;
                string text2 = string.Empty;
                string username = this.bqd.yp.EmailAdress;
                string password = this.bqd.yp.Password;
                SqlConnection sqlConnection = new SqlConnection(MelveDex.CryptHelper.LoginConnectionString);
                sqlConnection.Open();
                // Both values are passed as parameters, and the query returns the connection
                // directory, password and user name for the stored email and password.
                SqlCommand sqlCommand = new SqlCommand("SELECT ConnectionDir, Password, UserName FROM ConnectionTable WHERE UserName=@username AND Password=@password", sqlConnection);
                sqlCommand.CommandType = CommandType.Text;
                SqlParameter sqlParameter = sqlCommand.Parameters.AddWithValue("@username", username);
                SqlParameter sqlParameter2 = sqlCommand.Parameters.AddWithValue("@password", password);
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                string text3 = string.Empty;
                try
                {
                    // Only the first row is read. If there is none, GetString throws, and the
                    // catch below shows "SQLError", disposes the objects and returns before any
                    // song rows are loaded.
                    bool read = sqlDataReader.Read();
                    text = sqlDataReader.GetString(0);
                    text2 = sqlDataReader.GetString(1);
                    // The second connection string is built from column 0 as the data source and
                    // column 1 as the password, with the karaoke catalog and the login user.
                    text3 = "Data Source=" + text + ";Initial Catalog=karaoke;Persist Security Info=True;User ID=login;Password=" + text2;
                    // text and text2 are reused here to hold the returned user name and password,
                    // which the check below compares with the stored settings.
                    text = sqlDataReader.GetString(2);
                    text2 = sqlDataReader.GetString(1);
                    sqlDataReader.Close();
                    sqlCommand.Dispose();
                    sqlConnection.Dispose();
                    sqlDataReader = null;
                    sqlCommand = null;
                    sqlConnection = null;
                }
                catch (Exception)
                {
                    MessageBoxResult result = MessageBox.Show("SQLError");
                    sqlDataReader.Close();
                    sqlCommand.Dispose();
                    sqlConnection.Dispose();
                    sqlDataReader = null;
                    sqlCommand = null;
                    sqlConnection = null;
                    return;
                }
                try
                {
                    // Rows are loaded only when the returned name and password equal the stored
                    // ones exactly (ordinal, case-sensitive string comparison). Otherwise nothing
                    // is added to bqc and the method goes straight on to the range split.
                    if (text == this.bqd.yp.EmailAdress)
                    {
                        if (text2 == this.bqd.yp.Password)
                        {
                            int progress = 0;
                            Action updateProgress = delegate {
                                this.bqd.aey.Value = (double)progress;
                            };
                            SqlConnection sqlConnection2 = new SqlConnection(text3);
                            sqlConnection2.Open();
                            SqlCommand sqlCommand2 = new SqlCommand("SELECT QID,type,number,pin,Title,Name,plc,region2,region,cmd FROM QTable WHERE username=@username AND password=@password", sqlConnection2);
                            sqlCommand2.CommandType = CommandType.Text;
                            SqlParameter sqlParameter3 = sqlCommand2.Parameters.AddWithValue("@username", username);
                            SqlParameter sqlParameter4 = sqlCommand2.Parameters.AddWithValue("@password", password);
                            SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
                            int lastProgress = 0;
                            int row = 1;
                            int total = 0;
                            string text4 = string.Empty;
                            string text5 = string.Empty;
                            string text6 = string.Empty;
                            string text7 = string.Empty;
                            string command = string.Empty;
                            while (sqlDataReader2.Read())
                            {
                                string text8 = sqlDataReader2.GetString(2).Trim();
                                text4 = sqlDataReader2.GetString(3);
                                text5 = sqlDataReader2.GetString(4);
                                text6 = sqlDataReader2.GetString(8);
                                command = sqlDataReader2.GetString(9);
                                // The QID of the first row becomes the denominator for progress.
                                // With total 200, row 50 gives 50*100/200 = 25. A first QID of 0
                                // throws DivideByZeroException, which the catch below reports as
                                // "something wrong".
                                if (total == 0)
                                {
                                    total = sqlDataReader2.GetInt32(0);
                                }
                                // Columns used are region (8), Title (4), pin (3) and cmd (9). The
                                // trimmed number column is read into text8 but not put into the
                                // entry.
                                SongLookupEntry item = new SongLookupEntry(text6, text5, text4, command);
                                this.bqc.Add(item);
                                progress = row++ * 100 / total;
                                // A dispatcher update is queued only when the whole percent rises,
                                // so there are at most about 100 of them. The delegate reads the
                                // captured progress when it runs, so the bar may show a later
                                // value than the one that queued it.
                                if (progress > lastProgress)
                                {
                                    lastProgress = progress;
                                    this.bqd.aey.Dispatcher.BeginInvoke(updateProgress, new object[0]);
                                }
                            }
                            // Queued after the loop so that, behind any pending updates, the bar
                            // ends at 100.
                            this.bqd.aey.Dispatcher.BeginInvoke(new Action(this.CB), new object[0]);
                            sqlCommand2.Dispose();
                            sqlConnection2.Dispose();
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBoxResult result2 = MessageBox.Show("something wrong" + ex.Message);
                }
                // Splits RHB.AB(xz) by its count. With 5 or more items there are four ranges: for
                // 10 items, chunkSize 2 gives [0,2) [2,4) [4,6) [6,10). With 3 or 4 items there
                // are three ranges: 4 gives [0,1) [1,2) [2,4). With 0 items there are two empty
                // ranges, and with 1 or 2 items there is one range [0,Count). wi records the
                // number of ranges.
                int chunkSize = 0;
                if (RHB.AB(this.bqd.xz).Count >= 5)
                {
                    this.bqd.wi = 4;
                    chunkSize = RHB.AB(this.bqd.xz).Count / 4;
                    // Each task's Result is read before the next task starts, so the ranges run
                    // one after another. Each returned int is added to the number NGC.AB reads
                    // from wg.Content, and the sum is stored back.
                    Task<int> task = Task<int>.Factory.StartNew(() => this.bqd.CB(0, chunkSize, this.bqc));
                    this.bqd.wg.Content = NGC.AB(this.bqd.wg.Content) + task.Result;
                    Task<int> task2 = Task<int>.Factory.StartNew(() => this.bqd.CB(chunkSize, 2 * chunkSize, this.bqc));
                    this.bqd.wg.Content = NGC.AB(this.bqd.wg.Content) + task2.Result;
                    Task<int> task3 = Task<int>.Factory.StartNew(() => this.bqd.CB(2 * chunkSize, 3 * chunkSize, this.bqc));
                    this.bqd.wg.Content = NGC.AB(this.bqd.wg.Content) + task3.Result;
                    Task<int> task4 = Task<int>.Factory.StartNew(() => this.bqd.CB(3 * chunkSize, RHB.AB(this.bqd.xz).Count, this.bqc));
                    this.bqd.wg.Content = NGC.AB(this.bqd.wg.Content) + task4.Result;
                }
                else if (RHB.AB(this.bqd.xz).Count < 10 && RHB.AB(this.bqd.xz).Count >= 3)
                {
                    this.bqd.wi = 3;
                    chunkSize = RHB.AB(this.bqd.xz).Count / 3;
                    Task<int> task5 = Task<int>.Factory.StartNew(() => this.bqd.CB(0, chunkSize, this.bqc));
                    this.bqd.wg.Content = NGC.AB(this.bqd.wg.Content) + task5.Result;
                    Task<int> task6 = Task<int>.Factory.StartNew(() => this.bqd.CB(chunkSize, 2 * chunkSize, this.bqc));
                    this.bqd.wg.Content = NGC.AB(this.bqd.wg.Content) + task6.Result;
                    Task<int> task7 = Task<int>.Factory.StartNew(() => this.bqd.CB(2 * chunkSize, RHB.AB(this.bqd.xz).Count, this.bqc));
                    this.bqd.wg.Content = NGC.AB(this.bqd.wg.Content) + task7.Result;
                }
                else if (RHB.AB(this.bqd.xz).Count < 1 && RHB.AB(this.bqd.xz).Count >= 0)
                {
                    this.bqd.wi = 2;
                    chunkSize = RHB.AB(this.bqd.xz).Count / 2;
                    Task<int> task8 = Task<int>.Factory.StartNew(() => this.bqd.CB(0, chunkSize, this.bqc));
                    this.bqd.wg.Content = NGC.AB(this.bqd.wg.Content) + task8.Result;
                    Task<int> task9 = Task<int>.Factory.StartNew(() => this.bqd.CB(chunkSize, RHB.AB(this.bqd.xz).Count, this.bqc));
                    this.bqd.wg.Content = NGC.AB(this.bqd.wg.Content) + task9.Result;
                }
                else
                {
                    this.bqd.wi = 1;
                    chunkSize = RHB.AB(this.bqd.xz).Count;
                    Task<int> task10 = Task<int>.Factory.StartNew(() => this.bqd.CB(0, chunkSize, this.bqc));
                    this.bqd.wg.Content = NGC.AB(this.bqd.wg.Content) + task10.Result;
                }
                // bqc is emptied and dropped once every range has run, so a second call to AB on
                // this instance fails when it tries to add rows.
                this.bqc.Clear();
                this.bqc = null;
            }
            private void CB()
            {
                // Runs through the dispatcher and sets the bar to its final value.
                this.bqd.aey.Value = 100;
            }
        }
        private sealed partial class RemoteKeyPress
        {
            public int remoteKey;
            public PlayerWindow owner;
            public RemoteKeyPress()
            {
            }
            // a key of the HID remote (RemoteControl.RemoteKey, in the order of its key patterns) gives the command
            // of the keyboard key that stands for it
            public void AB()
            {
                System.Windows.Input.Key key = System.Windows.Input.Key.None;
                // Codes 6 to 14 map to the digit keys in order: 6 gives D1 and 14 gives D9, while
                // 15 below gives D0. No listed case falls in 6 to 14, so the switch leaves these
                // keys as they are.
                if (this.remoteKey >= 6 && this.remoteKey <= 14)
                {
                    key = System.Windows.Input.Key.D1 + (this.remoteKey - 6);
                }
                switch (this.remoteKey)
                {
                    case 1: key = System.Windows.Input.Key.F9; break; // Audio: swap the channel
                    case 4: key = System.Windows.Input.Key.Back; break; // Clear: the last digit
                    case 15: key = System.Windows.Input.Key.D0; break;
                    case 20: key = System.Windows.Input.Key.F11; break; // Display: full screen
                    case 28: case 30: key = System.Windows.Input.Key.Left; break; // Up, Left: previous reserved song
                    case 29: case 31: key = System.Windows.Input.Key.Right; break; // Down, Right: next reserved song
                    case 32: key = System.Windows.Input.Key.Return; break; // Enter: the typed song number
                    case 33: key = System.Windows.Input.Key.VolumeDown; break; // L1
                    case 36: key = System.Windows.Input.Key.VolumeUp; break; // R1
                    case 34: key = System.Windows.Input.Key.F5; break; // L2: tone down
                    case 37: key = System.Windows.Input.Key.F6; break; // R2: tone up
                    case 48: key = System.Windows.Input.Key.MediaNextTrack; break; // Next
                }
                // Codes not matched above stay Key.None and are still passed on to owner.CB.
                this.owner.CB(key);
            }
        }
        private sealed class SearchProgressUpdate
        {
            public int percent;
            public PlayerWindow owner;
            public SearchProgressUpdate()
            {
            }
            /// <summary>
            /// Copies the stored percent into the aey progress bar; nothing else is changed.
            /// </summary>
            public void AB()
            {
                this.owner.aey.Value = this.percent;
            }
        }
    }
}
