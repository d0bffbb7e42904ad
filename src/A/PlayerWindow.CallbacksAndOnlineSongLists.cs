/*
 * Handles part of the player window's work: WebSocket messages to remote clients, restoring the
 * background after a skip, score percentages, short on-screen notices for tone and volume, loading
 * a VIP song catalog from SQL Server into xz.shore, and queuing selected songs. Both catalog
 * loaders take two steps. First they look up the configured email and password in a login
 * database. That row gives the catalog name and user ID for a second connection, and the catalog
 * is read only if the row's stored email and password match the configured ones. The volume and
 * tone notices share the afl text block and the xs timer. The nested classes carry captured state
 * into deferred actions such as opening a background or updating a level meter.
 */
using Fleck;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using MelveDex;


namespace A
{
    internal sealed partial class PlayerWindow : Window, MelveDex.EVRPlayer.GraphEventCallback
    {
        /// <summary>
        /// Sends one text frame: the VO.AB(20763) prefix followed by SGB.AB applied to wz.
        /// </summary>
        private void SendVocalTrack(IWebSocketConnection a)
        {
            a.Send(VO.AB(20763) + SGB.AB(this.wz));
        }

        /// <summary>
        /// Same shape as SendVocalTrack; only the VO.AB prefix differs.
        /// </summary>
        private void SendTrack(IWebSocketConnection a)
        {
            a.Send(VO.AB(20776) + SGB.AB(this.wz));
        }

        /// <summary>
        /// KB, LB and MB all send the same frame, VO.AB(20741) plus SGB.AB(wz); only their names
        /// differ.
        /// </summary>
        private void KB(IWebSocketConnection a)
        {
            a.Send(VO.AB(20741) + SGB.AB(this.wz));
        }

        private void LB(IWebSocketConnection a)
        {
            a.Send(VO.AB(20741) + SGB.AB(this.wz));
        }

        private void MB(IWebSocketConnection a)
        {
            a.Send(VO.AB(20741) + SGB.AB(this.wz));
        }

        private void UD()
        {
            this.RB();
        }

        private void VD()
        {
            this.SB();
        }

        /// <summary>
        /// Runs in one checked block. It optionally resets the lyric panels, then reapplies the
        /// background chosen in xa, then picks either XB or BeginScoreCount.
        /// </summary>
        private void ContinueAfterSkip()
        {
            checked
            {
                if (this.yi != null)
                {
                    // Only for these four author values are the lyric panels torn down; other
                    // songs keep their lyric words.
                    if (this.yi.Author == "杨坤" || this.yi.Author == "李宗盛" || this.yi.Author == "刘文正" || this.yi.Author == "周华健")
                    {
                        // The chained assignment sets both yv and yw to true.
                        this.yv = (this.yw = true);
                        foreach (object obj in this.afu.Children)
                        {
                            // The cast throws InvalidCastException if either panel holds a child
                            // that is not a LyricWord.
                            LyricWord item = (LyricWord)obj;
                            XGB.AB(item);
                        }
                        foreach (object obj2 in this.afv.Children)
                        {
                            LyricWord item2 = (LyricWord)obj2;
                            XGB.AB(item2);
                        }
                        // The panels are cleared only after both loops finish, because changing
                        // Children while enumerating it would throw.
                        this.afu.Children.Clear();
                        this.afv.Children.Clear();
                        this.ys = 0;
                        // ys, yr and yq all go back to zero together with the emptied panels.
                        this.yr = (this.yq = 0);
                    }
                }
                // Image mode uses brush yy. CB runs only when the mode differs from xb, and xb
                // then records it, so a second call in the same mode skips CB.
                if (this.xa == BackGround.Image)
                {
                    this.wz.Visibility = Visibility.Hidden;
                    this.aet.Background = this.yy;
                    if (this.xb != this.xa)
                    {
                        this.CB(MGB.AB(BackGround.Image));
                    }
                    this.xb = this.xa;
                    // The ua timer starts only for a positive RotateTime; zero or a negative value
                    // leaves it stopped.
                    if (this.yp.RotateTime > 0)
                    {
                        this.ua.Start();
                    }
                }
                else if (this.xa == BackGround.Video)
                {
                    this.wz.Visibility = Visibility.Hidden;
                    this.aet.Background = this.yz;
                    checked
                    {
                        // ze keeps a running video from being restarted. The first time, playback
                        // seeks to yf milliseconds, starts, and xy starts with it.
                        if (this.yz != null && !this.ze)
                        {
                            this.aet.Background = this.yz;
                            this.zb.Position = TimeSpan.FromMilliseconds((double)this.yf);
                            this.zb.Play();
                            this.xy.Start();
                            this.ze = true;
                        }
                    }
                    if (this.xb != this.xa)
                    {
                        this.CB(MGB.AB(BackGround.Video));
                    }
                    this.xb = this.xa;
                }
                else if (this.xa != BackGround.Queue)
                {
                    this.wz.Visibility = Visibility.Visible;
                }
                // BeginScoreCount runs only when uh is false, ClapOff is 0 and JGB.AB(yj) equals
                // VO.AB(15099); any other combination goes to XB.
                if (this.uh || this.yp.ClapOff != 0 || JGB.AB(this.yj) != VO.AB(15099))
                {
                    this.XB();
                }
                else
                {
                    this.BeginScoreCount();
                }
            }
        }

        /// <summary>
        /// Computes vq as a whole percentage of hits over hits plus misses, then shows aas centered
        /// through afk and starts aah.
        /// </summary>
        private void StartScoreCount()
        {
            checked
            {
                this.vz = this.wz.Hits;
                this.wa = this.wz.Misses;
                if (this.vz + this.wa == 0)
                {
                    // With no hits and no misses a random value is used. Random.Next excludes its
                    // upper bound, so the value falls in 10 to 99.
                    this.vq = this.vb.Next(10, 100);
                }
                else
                {
                    // Integer division truncates. For example, 37 hits and 13 misses give 3700 /
                    // 50 = 74. Inside checked, an overflow of 100 * vz throws OverflowException.
                    this.vq = 100 * this.vz / (this.vz + this.wa);
                }
                QFB.AB(this.aas, VO.AB(20789));
                this.afk.Child = this.aas;
                // Left = (vj - W) / 2 - W / 2. With vj = 1920 and W = 400 that is 760 - 200 = 560.
                // ActualWidth comes from the last layout pass, not from the child just assigned.
                this.afk.SetValue(Canvas.LeftProperty, ((double)this.vj - this.afk.ActualWidth) / 2.0 - this.afk.ActualWidth / 2.0);
                this.afk.Visibility = Visibility.Visible;
                this.aah.Start();
            }
        }

        /// <summary>
        /// Places the desired-tone text 100 units below afk's current height, with a font scaled by
        /// xi. ShowLoweredTone does exactly the same.
        /// </summary>
        private void ShowRaisedTone()
        {
            checked
            {
                this.afl.FontSize = this.yp.DisplayFontSize * this.xi;
                this.afl.Text = "原调：" + this.wz.pi.MyDesiredTone;
                this.afl.SetValue(Canvas.TopProperty, this.afk.ActualHeight + 100.0);
                this.afl.SetValue(Canvas.LeftProperty, 0.0);
                this.afl.UpdateLayout();
                this.afh.Visibility = Visibility.Visible;
                this.afl.Visibility = Visibility.Visible;
                // xs starts only if it is not already running, so repeated presses do not extend
                // how long the notice stays on screen.
                if (!this.xs.IsEnabled)
                {
                    this.xs.Interval = TimeSpan.FromSeconds(1.5);
                    this.xs.Start();
                }
            }
        }

        private void ShowLoweredTone()
        {
            checked
            {
                this.afl.FontSize = this.yp.DisplayFontSize * this.xi;
                this.afl.Text = "原调：" + this.wz.pi.MyDesiredTone;
                this.afl.SetValue(Canvas.TopProperty, this.afk.ActualHeight + 100.0);
                this.afl.SetValue(Canvas.LeftProperty, 0.0);
                this.afl.UpdateLayout();
                this.afh.Visibility = Visibility.Visible;
                this.afl.Visibility = Visibility.Visible;
                if (!this.xs.IsEnabled)
                {
                    this.xs.Interval = TimeSpan.FromSeconds(1.5);
                    this.xs.Start();
                }
            }
        }

        /// <summary>
        /// Each connection gets its own handler instance, so the connection field is never shared
        /// between clients. owner links the handler back to this window for its open, close and
        /// message callbacks.
        /// </summary>
        private void ConfigureRemoteClient(IWebSocketConnection a)
        {
            PlayerWindow.RemoteClientHandler handler = new PlayerWindow.RemoteClientHandler();
            handler.connection = a;
            handler.owner = this;
            SetOnOpen.Run(handler.connection, new Action(handler.OnOpen));
            SetOnClose.Run(handler.connection, new Action(handler.OnClose));
            SetOnMessage.Run(handler.connection, new Action<string>(handler.OnMessage));
        }

        /// <summary>
        /// Static because the message is fixed and reads no window state.
        /// </summary>
        private static void SendRecordOn(IWebSocketConnection a)
        {
            a.Send(VO.AB(20815));
        }

        private static void SendRecordOff(IWebSocketConnection a)
        {
            a.Send(VO.AB(20836));
        }

        /// <summary>
        /// QB, RB and SB all send the VO.AB(20695) prefix followed by yp.Volume, formatted with the
        /// current culture.
        /// </summary>
        private void QB(IWebSocketConnection a)
        {
            a.Send(VO.AB(20695)
                + this.yp.Volume.ToString());
        }

        private void RB(IWebSocketConnection a)
        {
            a.Send(VO.AB(20695)
                + this.yp.Volume.ToString());
        }

        private void SB(IWebSocketConnection a)
        {
            a.Send(VO.AB(20695)
                + this.yp.Volume.ToString());
        }

        private void CheckPitchShift()
        {
            this.agr.IsChecked = new bool?(true);
        }

        private void UncheckPitchShift()
        {
            this.agr.IsChecked = new bool?(false);
        }

        private void ShowSearchProgress()
        {
            // Integer percentage of wh over wi. For example, 3 of 8 gives 300 / 8 = 37. If wi is
            // zero this throws DivideByZeroException.
            this.aey.Value = (double)checked(this.wh * 100 / this.wi);
        }

        private void HideSearchProgress()
        {
            this.aey.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Works only for IsVIP == 1; any other value shows the not-VIP message. Login lookup,
        /// catalog read and the final DoSearch run in sequence on the calling thread.
        /// </summary>
        private void LoadMySongList()
        {
            checked
            {
                string item = string.Empty;
                string item2 = string.Empty;
                if (this.yp.IsVIP == 1)
                {
                    this.xz.shore.Clear();
                    string emailAdress = this.yp.EmailAdress;
                    string password = this.yp.Password;
                    // num becomes the denominator for progress. It is taken from column 17 of the
                    // first catalog row.
                    int num = 0;
                    SqlConnection sqlConnection = new SqlConnection(MelveDex.CryptHelper.LoginConnectionString);
                    sqlConnection.Open();
                    SqlCommand sqlCommand = new SqlCommand("SELECT * FROM user_info WHERE emailaddress =@email and passwords=@password", sqlConnection);
                    sqlCommand.CommandType = CommandType.Text;
                    SqlParameter value = sqlCommand.Parameters.AddWithValue("@email", emailAdress);
                    SqlParameter value2 = sqlCommand.Parameters.AddWithValue("@password", password);
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    string text = string.Empty;
                    try
                    {
                        // If the login query returns no row, Read returns false and the GetString
                        // that follows throws. The catch shows the error, and item and item2 keep
                        // whatever was assigned before the failure.
                        sqlDataReader.Read();
                        item = sqlDataReader.GetString(2);
                        item2 = sqlDataReader.GetString(3);
                        // Columns 2 and 3 of the login row give the catalog name and the user ID
                        // for the second connection string.
                        text = "Data Source=karaoke-db.example;Initial Catalog=" + item + ";Persist Security Info=True;User ID=" + item2;
                        // item and item2 are then reused for columns 4 and 5, the stored email and
                        // password that the next block compares with the configured ones.
                        item = sqlDataReader.GetString(4);
                        item2 = sqlDataReader.GetString(5);
                        sqlDataReader.Close();
                        sqlCommand.Dispose();
                        sqlConnection.Dispose();
                    }
                    catch (Exception ex)
                    {
                        MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show(VO.AB(20888) + ex.Message);
                    }
                    try
                    {
                        if (item == this.yp.EmailAdress)
                        {
                            if (item2 == this.yp.Password)
                            {
                                int progress = 0;
                                sqlConnection = new SqlConnection(text);
                                sqlConnection.Open();
                                int num2 = 0;
                                int shown = 0;
                                sqlCommand = new SqlCommand(VO.AB(20903), sqlConnection);
                                sqlCommand.CommandType = CommandType.Text;
                                SqlParameter value3 = sqlCommand.Parameters.AddWithValue("@email", emailAdress);
                                SqlParameter value4 = sqlCommand.Parameters.AddWithValue("@password", password);
                                sqlDataReader = sqlCommand.ExecuteReader();
                                this.xz.shore.Clear();
                                // The progress bar is reset and shown through the dispatcher at
                                // ApplicationIdle priority, so it runs when the dispatcher is
                                // idle, not at this point.
                                this.aey.Dispatcher.BeginInvoke(new Action(this.ShowSongListProgress), DispatcherPriority.ApplicationIdle);
                                while (sqlDataReader.Read())
                                {
                                    string x = string.Empty;
                                    // For SQL NULL, GetValue returns DBNull.Value, not null, so x
                                    // then gets DBNull's string form.
                                    object value5 = sqlDataReader.GetValue(14);
                                    if (value5 != null)
                                    {
                                        x = value5.ToString();
                                    }
                                    if (num == 0)
                                    {
                                        num = sqlDataReader.GetInt32(17);
                                    }
                                    // The columns are read by fixed position. Column 21 must parse
                                    // as a bool and column 25 as a float, or an exception ends the
                                    // loop and reaches the outer catch.
                                    SongInfo song = new SongInfo(sqlDataReader.GetInt32(8), sqlDataReader.GetString(9), sqlDataReader.GetString(10), string.Empty, sqlDataReader.GetString(11), sqlDataReader.GetString(12), sqlDataReader.GetString(13), sqlDataReader.GetString(15), x, sqlDataReader.GetString(16), sqlDataReader.GetInt32(18), sqlDataReader.GetString(19), sqlDataReader.GetInt32(20), bool.Parse(sqlDataReader.GetString(21)), sqlDataReader.GetInt32(22), sqlDataReader.GetString(23), sqlDataReader.GetString(24), float.Parse(sqlDataReader.GetString(25)), "ACTIVE");
                                    this.xz.shore.Add(song);
                                    num2++;
                                    // For example, with num = 250 and 75 rows read, progress is
                                    // 7500 / 250 = 30. A zero in column 17 makes this throw
                                    // DivideByZeroException, which the outer catch reports.
                                    progress = num2 * 100 / num;
                                    // Work is queued only when the percentage rises, so at most
                                    // about 100 updates go to the dispatcher whatever the row
                                    // count.
                                    if (progress > shown)
                                    {
                                        shown = progress;
                                        // The lambda captures progress, a single local declared
                                        // before the loop, so each queued update reads its value
                                        // when it runs and may show a later figure.
                                        this.aey.Dispatcher.BeginInvoke(new Action(() => this.aey.Value = (double)progress), DispatcherPriority.ApplicationIdle);
                                    }
                                }
                                sqlCommand.Dispose();
                                sqlConnection.Dispose();
                                // The catalog is saved only after every row has been added. The
                                // message reports num2, the rows actually read.
                                this.xz.SaveCatalog();
                                MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show("我的私人歌曲库，通过VIP账户共有" + num2 + "首歌曲，其歌曲库已更新。祝你歌唱愉快，您的微信摄影师劳动为林！");
                                this.aey.Dispatcher.BeginInvoke(new Action(this.HideSongListProgress), DispatcherPriority.ApplicationIdle);
                            }
                        }
                    }
                    catch (Exception ex2)
                    {
                        MessageBoxResult messageBoxResult2 = System.Windows.MessageBox.Show(VO.AB(14001) + ex2.Message);
                    }
                    // DoSearch runs after both try blocks whether the load succeeded or failed.
                    this.xz.DoSearch(string.Empty, WO.AB(25352), WO.AB(25356), WO.AB(25360), WO.AB(25364), WO.AB(25368), string.Empty);
                    return;
                }

                MessageBoxResult messageBoxResult3 = System.Windows.MessageBox.Show("您还不是VIP账户用户！");
            }
        }

        private void ShowSongListProgress()
        {
            this.aey.Value = 0.0;
            this.aey.Visibility = Visibility.Visible;
        }

        private void HideSongListProgress()
        {
            this.aey.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Loads catalog rows whose currentstatus equals WO.AB(25424), at most once. wj is set by a
        /// non-null first song or by an earlier run.
        /// </summary>
        private void LoadOnlineSongs()
        {
            checked
            {
                string item = string.Empty;
                string item2 = string.Empty;
                if (this.xz.GetSong(0) != null)
                {
                    this.wj = true;
                }
                // When wj is true the else-path message appears even for a VIP user, not only for
                // non-VIP accounts.
                if (!this.wj && this.yp.IsVIP == 1)
                {
                    string emailAdress = this.yp.EmailAdress;
                    string password = this.yp.Password;
                    SqlConnection sqlConnection = new SqlConnection(MelveDex.CryptHelper.LoginConnectionString);
                    sqlConnection.Open();
                    SqlCommand sqlCommand = new SqlCommand("SELECT * FROM user_info WHERE emailaddress =@email and passwords=@password", sqlConnection);
                    sqlCommand.CommandType = CommandType.Text;
                    SqlParameter value = sqlCommand.Parameters.AddWithValue("@email", emailAdress);
                    SqlParameter value2 = sqlCommand.Parameters.AddWithValue("@password", password);
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    string text = string.Empty;
                    try
                    {
                        sqlDataReader.Read();
                        item = sqlDataReader.GetString(2);
                        item2 = sqlDataReader.GetString(3);
                        text = "Data Source=karaoke-db.example;Initial Catalog=" + item + ";Persist Security Info=True;User ID=" + item2;
                        item = sqlDataReader.GetString(4);
                        item2 = sqlDataReader.GetString(5);
                        sqlDataReader.Close();
                        sqlCommand.Dispose();
                        sqlConnection.Dispose();
                    }
                    catch (Exception ex)
                    {
                        MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show(VO.AB(20888) + ex.Message);
                    }
                    try
                    {
                        if (item == this.yp.EmailAdress)
                        {
                            if (item2 == this.yp.Password)
                            {
                                sqlConnection = new SqlConnection(text);
                                sqlConnection.Open();
                                int num = 0;
                                // Only @active appears in this SQL text; the email and password
                                // parameters added below are not referenced by it.
                                sqlCommand = new SqlCommand("SELECT * FROM currentsong WHERE currentstatus =@active ", sqlConnection);
                                sqlCommand.CommandType = CommandType.Text;
                                SqlParameter value3 = sqlCommand.Parameters.AddWithValue("@email", emailAdress);
                                SqlParameter value4 = sqlCommand.Parameters.AddWithValue("@password", password);
                                SqlParameter value5 = sqlCommand.Parameters.AddWithValue("@active", WO.AB(25424));
                                sqlDataReader = sqlCommand.ExecuteReader();
                                string x = string.Empty;
                                while (sqlDataReader.Read())
                                {
                                    object value6 = sqlDataReader.GetValue(14);
                                    // Rows whose column 14 is NULL are skipped and not counted in
                                    // num.
                                    if (value6 != DBNull.Value)
                                    {
                                        x = value6.ToString();
                                        // x fills two argument slots, and the fifth slot is the
                                        // fixed VO.AB(21140) rather than a column value.
                                        this.xz.shore.Add(new SongInfo(sqlDataReader.GetInt32(8), sqlDataReader.GetString(9), sqlDataReader.GetString(10), string.Empty, sqlDataReader.GetString(11), VO.AB(21140), sqlDataReader.GetString(13), sqlDataReader.GetString(15), sqlDataReader.GetString(14), sqlDataReader.GetString(16), sqlDataReader.GetInt32(18), sqlDataReader.GetString(19), sqlDataReader.GetInt32(20), WO.AB(25476) != 0, sqlDataReader.GetInt32(22), x, x, float.Parse(sqlDataReader.GetString(25)), string.Empty));
                                        num++;
                                    }
                                }
                                sqlCommand.Dispose();
                                sqlConnection.Dispose();
                                this.xz.SaveCatalog();
                                MessageBoxResult messageBoxResult2 = System.Windows.MessageBox.Show("我的私人歌曲库，通过VIP账户共有" + num + "首歌曲，其歌曲库已更新。祝你歌唱愉快，您的微信摄影师劳动为林！");
                            }
                        }
                    }
                    catch (Exception ex2)
                    {
                        MessageBoxResult messageBoxResult3 = System.Windows.MessageBox.Show(VO.AB(14001) + ex2.Message);
                    }
                    this.xz.DoSearch(string.Empty, WO.AB(25492), WO.AB(25496), WO.AB(25500), WO.AB(25504), WO.AB(25508), string.Empty);
                    // wj is set after any attempt, successful or not, so later calls skip straight
                    // to the message.
                    this.wj = true;
                    return;
                }

                MessageBoxResult messageBoxResult4 = System.Windows.MessageBox.Show("您没有权限，请更换或者新建VIP账户!");
            }
        }

        /// <summary>
        /// Raises the volume by 0.5 per call. The guard checks CurrentAudioLevel, not the new
        /// value, and the notice shows num even when nothing changed.
        /// </summary>
        private void VolumeUp()
        {
            checked
            {
                double num = this.wz.GetVolume();
                if (this.wz.CurrentAudioLevel < 100.0)
                {
                    num += 0.5;
                    this.wz.SetVolume(num);
                    this.agn.Value = num;
                    // zt is set only when the volume was actually changed.
                    this.zt = true;
                }
                this.afl.FontSize = 35.0 * this.xi;
                this.afl.Text = "当前音量：" + num.ToString() + "/50";
                this.afl.SetValue(Canvas.LeftProperty, 60.0);
                this.afl.UpdateLayout();
                this.afl.Visibility = Visibility.Visible;
                if (!this.xs.IsEnabled)
                {
                    this.xs.Interval = TimeSpan.FromSeconds(1.5);
                    this.xs.Start();
                }
                // The cast truncates the slider value. For example, 12.5 is stored as 12.
                this.yp.Volume = (int)this.agn.Value;
            }
        }

        /// <summary>
        /// Mirror of VolumeUp: lowers by 0.5 while CurrentAudioLevel is above 0, and stores the
        /// truncated slider value.
        /// </summary>
        private void VolumeDown()
        {
            checked
            {
                double num = this.wz.GetVolume();
                if (this.wz.CurrentAudioLevel > 0.0)
                {
                    num -= 0.5;
                    this.wz.SetVolume(num);
                    this.agn.Value = num;
                    this.zt = true;
                }
                this.afl.FontSize = 35.0 * this.xi;
                this.afl.Text = "当前音量：" + num.ToString() + "/50";
                this.afl.SetValue(Canvas.LeftProperty, 60.0);
                this.afl.UpdateLayout();
                this.afl.Visibility = Visibility.Visible;
                if (!this.xs.IsEnabled)
                {
                    this.xs.Interval = TimeSpan.FromSeconds(1.5);
                    this.xs.Start();
                }
                this.yp.Volume = (int)this.agn.Value;
            }
        }

        private void LE()
        {
            this.GC();
        }

        private void ME()
        {
            this.GC();
        }

        /// <summary>
        /// Sets agf from PlayNextSong. When it is false, the text is set twice with the same value,
        /// once by the first check and once by the else branch.
        /// </summary>
        private void ShowPlayNextMode()
        {
            if (!this.yp.PlayNextSong)
            {
                this.agf.Text = "单调/一遍";
                this.age.UpdateLayout();
            }
            if (this.yp.PlayNextSong)
            {
                this.agf.Text = "II/列";
                this.age.UpdateLayout();
            }
            else if (!this.yp.PlayNextSong)
            {
                this.agf.Text = "单调/一遍";
                this.age.UpdateLayout();
            }
        }

        /// <summary>
        /// Appends the selected songs to bfn in selection order, then shows the new count on aaw.
        /// Any failure, such as a non-SongInfo item, is shown as the full exception text.
        /// </summary>
        private void QueueSelectedSongs()
        {
            try
            {
                checked
                {
                    foreach (object obj in this.afr.SelectedItems)
                    {
                        SongInfo item = (SongInfo)obj;
                        this.xz.bfn.Add(item);
                    }
                    QFB.AB(this.aaw, this.xz.bfn.Count.ToString());
                    this.CB(WO.AB(25652) != 0);
                }
            }
            catch (Exception ex)
            {
                MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Each item is inserted at index 0, so selecting A, B, C leaves C, B, A ahead of the
        /// existing queue.
        /// </summary>
        private void QueueSelectedSongsFirst()
        {
            try
            {
                checked
                {
                    foreach (object obj in this.afr.SelectedItems)
                    {
                        SongInfo value = (SongInfo)obj;
                        this.xz.bfn.Insert(0, value);
                    }
                    QFB.AB(this.aaw, this.xz.bfn.Count.ToString());
                    this.CB(WO.AB(25660) != 0);
                }
            }
            catch (Exception ex)
            {
                MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show(ex.ToString());
            }
        }

        private void QE()
        {
            this.GC();
        }

        /// <summary>
        /// Opens the background file at path bph in window bpg and chooses image, video or .dat
        /// handling from its extension.
        /// </summary>
        private sealed class BackgroundOpener
        {
            public PlayerWindow bpg;
            public string bph;

            public void AB()
            {
                // Takes the last four characters in lower case, so only four-character extensions
                // match; a path shorter than four characters makes Substring throw
                // ArgumentOutOfRangeException.
                string text = this.bph.Substring(this.bph.Length - 4, 4).ToLower();
                if (text == ".jpg" || text == ".png" || text == ".bmp" || text == ".gif")
                {
                    if (this.bpg.yy != null)
                    {
                        this.bpg.yy = null;
                    }
                    if (this.bpg.zb.IsInitialized)
                    {
                        this.bpg.zb.Stop();
                    }
                    if (this.bpg.xy.IsEnabled)
                    {
                        this.bpg.xy.Stop();
                    }
                    if (this.bpg.xa == BackGround.Video)
                    {
                        TY.CB(this.bpg.wz);
                    }
                    if (this.bpg.yy == null)
                    {
                        this.bpg.yy = new ImageBrush();
                        this.bpg.yy.Stretch = Stretch.Fill;
                        try
                        {
                            // With OnLoad caching, the whole image is read at EndInit. Load errors
                            // are swallowed and the brush is left without an image.
                            this.bpg.za = new BitmapImage();
                            this.bpg.za.BeginInit();
                            this.bpg.za.CacheOption = BitmapCacheOption.OnLoad;
                            this.bpg.za.UriSource = new Uri(this.bph, UriKind.RelativeOrAbsolute);
                            this.bpg.za.EndInit();
                            this.bpg.yy.ImageSource = this.bpg.za;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        this.bpg.za.UriSource = new Uri(this.bph, UriKind.RelativeOrAbsolute);
                    }
                    // The brush is applied immediately only when yi is null or its author is one
                    // of these four. Otherwise only xa is recorded, and ContinueAfterSkip applies
                    // yy later.
                    if (this.bpg.yi == null || this.bpg.yi.Author == "杨坤" || this.bpg.yi.Author == "刘文正" || this.bpg.yi.Author == "李宗盛" || this.bpg.yi.Author == "周华健")
                    {
                        this.bpg.aet.Background = this.bpg.yy;
                        this.bpg.xa = BackGround.Image;
                        this.bpg.CB(MGB.AB(BackGround.Image));
                        this.bpg.xb = this.bpg.xa;
                    }
                    else
                    {
                        this.bpg.xa = BackGround.Image;
                    }
                    // BG_IsWebCam is cleared only when wz exists.
                    if (this.bpg.wz != null)
                    {
                        this.bpg.wz.BG_IsWebCam = false;
                    }
                }
                else if (text == VO.AB(8965) || text == VO.AB(67282) || text == VO.AB(9466) || text == VO.AB(9475) || text == VO.AB(9495))
                {
                    if (this.bpg.yy != null)
                    {
                        this.bpg.yy = null;
                    }
                    // If video is already the mode, TY.CB(wz) runs and no new brush is made;
                    // control still reaches the author check below.
                    if (this.bpg.xa == BackGround.Video)
                    {
                        TY.CB(this.bpg.wz);
                    }
                    else if (this.bpg.yz == null)
                    {
                        this.bpg.yz = new VisualBrush();
                        if (this.bpg.xz.BackgroundFiles.Count > 0)
                        {
                            // Random.Next(count) gives an index from 0 to count - 1, and that
                            // background file replaces bph.
                            int index = this.bpg.vb.Next(this.bpg.xz.BackgroundFiles.Count);
                            this.bph = this.bpg.xz.BackgroundFiles[index];
                        }
                        this.bpg.zb.Source = new Uri(this.bph);
                        // MediaElement's Play only takes effect with LoadedBehavior set to Manual.
                        // Volume 0 mutes the background video.
                        this.bpg.zb.LoadedBehavior = MediaState.Manual;
                        this.bpg.zb.Play();
                        this.bpg.zb.Volume = 0.0;
                        this.bpg.yz.Visual = this.bpg.zb;
                        // ze false lets ContinueAfterSkip seek to yf and start the video later.
                        this.bpg.ze = false;
                    }
                    else
                    {
                        // With an existing brush and more than one background file, the work is
                        // handed to LB and the method returns.
                        if (this.bpg.xz.BackgroundFiles.Count > 1)
                        {
                            this.bpg.LB();
                            return;
                        }
                        this.bpg.zb.Source = new Uri(this.bph);
                        this.bpg.zb.LoadedBehavior = MediaState.Manual;
                        this.bpg.zb.Play();
                        this.bpg.zb.Volume = 0.0;
                        this.bpg.ze = false;
                        return;
                    }
                    // This check lists three of the four author values used in the image branch.
                    if (this.bpg.yi == null || this.bpg.yi.Author == "杨坤" || this.bpg.yi.Author == "刘文正" || this.bpg.yi.Author == "周华健")
                    {
                        this.bpg.aet.Background = this.bpg.yz;
                        this.bpg.xa = BackGround.Video;
                        this.bpg.CB(MGB.AB(BackGround.Video));
                        this.bpg.xb = this.bpg.xa;
                    }
                    else
                    {
                        this.bpg.xa = BackGround.Video;
                    }
                    this.bpg.wz.BG_IsWebCam = false;
                }
                else if (text == ".dat")
                {
                    // Passes the second backslash-separated segment. For example, D:\VCD\A.dat
                    // gives VCD. A path with no backslash throws IndexOutOfRangeException.
                    this.bpg.PlayVcdBackground(this.bph.Split(new char[]
                    {
                        '\\'
                    })[1]);
                }
            }
        }

        /// <summary>
        /// Handles a media-type menu click, captured in clickedItem.
        /// </summary>
        private sealed class MediaTypeChoice
        {
            public PlayerWindow owner;
            public object clickedItem;

            public void AB()
            {
                MenuItem menuItem = (MenuItem)this.clickedItem;
                // The type is the last character of the menu item's name, parsed as an integer,
                // minus WO.AB(82495). A non-digit last character makes int.Parse throw
                // FormatException.
                int mediaType = int.Parse(menuItem.Name.Last().ToString()) - WO.AB(82495);
                // Every item in ady is unchecked except the one whose name matches, so exactly one
                // stays checked when names are unique.
                foreach (object obj in this.owner.ady.Items)
                {
                    MenuItem other = (MenuItem)obj;
                    if (other.Name != menuItem.Name)
                    {
                        other.IsChecked = false;
                    }
                    else
                    {
                        other.IsChecked = true;
                    }
                }
                // Only a real change sets PreferMediaType, calls TY.CB on wz and starts aag;
                // clicking the current type does nothing more.
                if (this.owner.wz.PreferMediaType != mediaType)
                {
                    this.owner.wz.PreferMediaType = mediaType;
                    TY.CB(this.owner.wz);
                    this.owner.aag.Start();
                }
            }
        }

        /// <summary>
        /// Applies one volume event to the mic meter: the color comes from three level bands, and
        /// the value is the level scaled by WO.dan(82519).
        /// </summary>
        private sealed class MicLevelUpdate
        {
            public PlayerWindow bpk;
            public NAudio.Wave.VolumeEventArgs bpl;

            public void AB()
            {
                // The meter is updated only while afx is visible; the note display below is
                // independent of that.
                if (this.bpk.afx.IsVisible)
                {
                    if (FW.AB(this.bpl) <= WO.dan(82507))
                    {
                        this.bpk.ago.Foreground = this.bpk.ur;
                    }
                    else if (FW.AB(this.bpl) > WO.dan(82511) && FW.AB(this.bpl) <= WO.dan(82515))
                    {
                        this.bpk.ago.Foreground = this.bpk.us;
                    }
                    else
                    {
                        this.bpk.ago.Foreground = this.bpk.ut;
                    }
                    this.bpk.ago.Value = (double)(FW.AB(this.bpl) * WO.dan(82519));
                }
                if (this.bpk.yp.EnableNotes && this.bpk.wz.MicNote != null)
                {
                    this.bpk.aff.Text = this.bpk.wz.MicNote;
                    // vt keeps one piece of MicNote, split on the character WO.AB(82531) and taken
                    // at index WO.AB(82535).
                    this.bpk.vt = this.bpk.wz.MicNote.Split(new char[]
                    {
                        (char)WO.AB(82531)
                    })[WO.AB(82535)];
                }
            }
        }

        /// <summary>
        /// Same banding as MicLevelUpdate but for the ags meter, and it updates without checking
        /// visibility.
        /// </summary>
        private sealed class LineInLevelUpdate
        {
            public PlayerWindow bpm;
            public NAudio.Wave.VolumeEventArgs bpn;

            public void AB()
            {
                if (FW.AB(this.bpn) <= WO.dan(82539))
                {
                    this.bpm.ags.Foreground = this.bpm.ur;
                }
                else if (FW.AB(this.bpn) > WO.dan(82543) && FW.AB(this.bpn) <= WO.dan(82547))
                {
                    this.bpm.ags.Foreground = this.bpm.us;
                }
                else
                {
                    this.bpm.ags.Foreground = this.bpm.ut;
                }
                this.bpm.ags.Value = (double)(FW.AB(this.bpn) * WO.dan(82551));
            }
        }

        /// <summary>
        /// Holds one text so the same message can be sent to each connection passed to AB.
        /// </summary>
        private sealed class ClientMessage
        {
            public string text;
            public PlayerWindow owner;

            public void AB(IWebSocketConnection a)
            {
                a.Send(this.text);
            }
        }

        /// <summary>
        /// Adds the scanned files using yp.ScanPattern, then reruns DoSearch so the list reflects
        /// them.
        /// </summary>
        private sealed class FileListScan
        {
            public List<string> files;
            public PlayerWindow owner;

            public void AB()
            {
                this.owner.xz.AddFiles(this.files, this.owner.yp.ScanPattern);
                this.owner.xz.DoSearch(string.Empty, WO.AB(82555), WO.AB(82559), WO.AB(82563), WO.AB(82567), WO.AB(82571), string.Empty);
            }
        }

        private sealed partial class RemoteClientHandler
        {
            /// <summary>
            /// The single client this handler serves; ConfigureRemoteClient sets it before
            /// registering the callbacks.
            /// </summary>
            public IWebSocketConnection connection;
            /// <summary>
            /// The window the handler's callbacks act on.
            /// </summary>
            public PlayerWindow owner;
        }
    }
}
