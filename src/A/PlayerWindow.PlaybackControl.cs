/*
 * Drives playback for the window: SelectOpenFile takes a SongInfo and chooses how to open it by
 * its type, pointing the EVR player at a local file, a companion file or a server URI. It then
 * updates the queue text, the connected WebSocket clients and the catalogue's played mark. The
 * four types named by SongTypeDVD, SongTypeVCD, SongTypeWMA and SongTypeWMV get lyrics drawn;
 * every other type is opened as video. lblStatus.Text doubles as the playback state: PlayPause,
 * StopSong and SkipSong branch on its exact string and write it back. When the queue is empty,
 * PlayNextFromQueue falls back to PlayRandomBackground or to a background brush. Song and info
 * messages share one label and one timer, so each display restarts MessageTimer with its own
 * interval.
 */
using Fleck;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using MelveDex;
using MediaFoundation.EVR;
using MelveDex.EVRPlayer;
using System.Collections.Generic;
using System.Windows.Threading;
using DvdAudio = A.SongFile;
using GkSong = Seltator.Lrc;
using NaturalSingingMic = A.LyricWord;
using MusicInfo = A.ClientInfo;


namespace A
{
    /// <summary>
    /// PlayerWindow.xaml 的互動邏輯
    /// </summary>
    internal sealed partial class PlayerWindow : Window, MelveDex.EVRPlayer.GraphEventCallback
    {
        /// <summary>
        /// Opens PlaySong and returns EvrPlayer.OpenMedia's result: 0 on success, or -1 on a null
        /// song, a missing local file or an unusable server URI. Before opening, it also removes
        /// the song from the reservations and rebuilds the queue text. A return of 0 arms
        /// WaitForNextSong, while callers such as PlayNextFromQueue treat a negative result as a
        /// cue to skip.
        /// </summary>
        internal int SelectOpenFile(SongInfo PlaySong)
        {
            FileInfo fileinfo1;
            FileInfo fileinfo2;
            // Stays 0 unless an OpenMedia call below assigns it. A path that reaches the end
            // without opening anything therefore still counts as success.
            int iRet = 0;
            if (PlaySong == null)
            {
                return -1;
            }
            // xj, xo and xp are cleared so that nothing left from the previous song survives into
            // the checks below, such as the xo line count.
            xj.Clear();
            xo = null;
            xp = null;
            // The text is QueueListPrefix followed by each queued song number with its requester
            // in brackets, all concatenated. For example, songs 12 by A and 7 by B give
            // "Queue=12(A)7(B)".
            string queueText = QueueListPrefix;
            CurrentSong = PlaySong;
            RemoveReservedSong(CurrentSong);
            int i = 0;
            while (i < SongInfoList.Count)
            {
                queueText = queueText + SongInfoList[i].SongNum.ToString() + "(" + (SongInfoList[i].Requester).Replace("'", "\'") + ")";
                i += 1;
            }
            if (MyMusic != null)
            {
                // ToList iterates over a snapshot, so a connection list that changes during the
                // sends does not break the loop.
                MyMusic.ToList().ForEach(item => Insert_the_Requested_Time_Of_A_Person_Into_The_Queue(item, queueText));
            }
            int CurrentSongIndex = 0;
            // Only the first client whose address equals the song's requester has its SongCount
            // lowered by one. With no client or no match, nothing changes.
            while (MyMusic != null && CurrentSongIndex < MyMusic.Count)
            {
                if (MyMusic[CurrentSongIndex].Info.Address == PlaySong.Requester)
                {
                    MusicInfo info = MyMusic[CurrentSongIndex].Info;
                    info.SongCount = info.SongCount - 1;
                    break;
                }
                CurrentSongIndex++;
            }
            afj.Visibility = System.Windows.Visibility.Hidden;
            ys = yq = yr = uo = 0;
            // The existence check on FullPath is skipped for the server type, whose path is a URI,
            // and for "denon" songs, whose played file may be the resolved dv.mpg companion rather
            // than FullPath.
            if (PlaySong.SongType != SongTypeWMV)
            {
                if (PlaySong.SongType != "denon")
                {
                    // A missing file clears the current song and path, shows the path for
                    // MessageSeconds, and returns -1 before any player property is set.
                    if (!File.Exists(PlaySong.FullPath))
                    {
                        IsFileMissing = true;
                        lblStatus.Text = string.Empty;
                        CurrentPathfromDB = string.Empty;
                        CurrentSong = null;
                        // The message label is placed at -500 here, whereas ShowSongInfo places it
                        // at 0.
                        Canvas.SetLeft(lblMessage, -500);
                        lblMessage.Text = FileNotFoundPrefix + PlaySong.FullPath + FileNotFoundSuffix;
                        lblMessage.Visibility = System.Windows.Visibility.Visible;
                        MessageTimer.Interval = TimeSpan.FromSeconds(MessageSeconds);
                        MessageTimer.Start();
                        return -1;
                    }
                }
            }
            // Past the checks, the song becomes current again. The player takes the window sizes
            // vj and vk and the song's key and tempo before any branch opens media.
            IsFileMissing = false;
            CurrentSong = PlaySong;
            vp = PlaySong.Key.Trim();
            IsSong4Skip = false;
            EvrPlayer.w = vj;
            EvrPlayer.h = vk;
            EvrPlayer.Tone = PlaySong.Key;
            EvrPlayer.Tempo = PlaySong.BPM;
            // Lyric types hide the video surface and are opened whatever CurrentPathfromDB holds.
            // Video types, in the else-if below, are opened only when that path is empty or yh is
            // set.
            if (PlaySong.SongType == SongTypeDVD || (PlaySong.SongType == SongTypeVCD || (PlaySong.SongType == SongTypeWMA || PlaySong.SongType == SongTypeWMV)))
            {
                try
                {
                    EvrPlayer.Visibility = System.Windows.Visibility.Hidden;
                    yv = yw = true;
                    we = false;
                    if (PlaySong.SongType == SongTypeDVD)
                    {
                        // The DVD branch builds the SongFile from the song and its lyric file,
                        // then plays that object's DefaultAudio file. The existence check
                        // therefore applies to the audio file rather than to FullPath.
                        MyPlayer = new DvdAudio(PlaySong.FullPath, LyricFile(PlaySong));
                        CurrentPathfromDB = MyPlayer.DefaultAudio.FullName;
                        EvrPlayer.SongPath = CurrentPathfromDB;
                        EvrPlayer.SongType = PlaySong.SongType;
                        fileinfo1 = new FileInfo(CurrentPathfromDB);
                        if (!fileinfo1.Exists)
                        {
                            IsFileMissing = true;
                            lblStatus.Text = string.Empty;
                            CurrentPathfromDB = string.Empty;
                            CurrentSong = null;
                            Canvas.SetLeft(lblMessage, -500);
                            lblMessage.Text = FileNotFoundPrefix + PlaySong.FullPath + FileNotFoundSuffix;
                            lblMessage.Visibility = System.Windows.Visibility.Visible;
                            MessageTimer.Interval = TimeSpan.FromSeconds(MessageSeconds);
                            MessageTimer.Start();
                            return -1;
                        }
                        iRet = EvrPlayer.OpenMedia();
                    }
                    else if (PlaySong.SongType == SongTypeVCD)
                    {
                        // The Lrc lyrics are loaded before opening. searchGKList runs only after
                        // OpenMedia, and it needs xp to be set.
                        xp = new GkSong(LyricFile(PlaySong));
                        CurrentPathfromDB = PlaySong.FullPath;
                        EvrPlayer.SongPath = CurrentPathfromDB;
                        // The player type is the last three characters of the path; for example,
                        // "D:\\k\\song.mpg" gives "mpg". A path shorter than three characters
                        // throws, and the catch below shows the exception.
                        EvrPlayer.SongType = CurrentPathfromDB.Substring(CurrentPathfromDB.Length - 3, 3);
                        EvrPlayer.filename = (PlaySong.NewFilename);
                        iRet = EvrPlayer.OpenMedia();
                        searchGKList();
                    }
                    else if (PlaySong.SongType == SongTypeWMV)
                    {
                        string serverPath = string.Empty;
                        // The server prefix depends on the song's source: abe for the primary
                        // source, abf for the secondary one, and only when Config.mp3server is
                        // "on". The path's "WMA" becomes "wma". A VIP config then replaces the
                        // whole URI with abg plus the raw path.
                        if (PlaySong.Source == SourcePrimary && Config.mp3server == ServerOn)
                        {
                            serverPath = abe + PlaySong.FullPath.Replace("WMA", ServerFolder);
                        }
                        else if (PlaySong.Source == SourceSecondary && Config.mp3server == ServerOn)
                        {
                            serverPath = abf + PlaySong.FullPath.Replace("WMA", ServerFolder);
                        }
                        if (Config.IsVIP == 1)
                        {
                            serverPath = abg + PlaySong.FullPath;
                        }
                        string lyricsPath = LyricFile(PlaySong);
                        CurrentPathfromDB = serverPath;
                        // If the first URI is rejected, a second one is built with the prefixes of
                        // the two sources exchanged and with abh for VIP. Only when that one also
                        // fails does the method return -1, with CurrentPathfromDB set to null
                        // rather than empty.
                        if (checkValidUri(CurrentPathfromDB))
                        {
                            EvrPlayer.SongPath = CurrentPathfromDB;
                            EvrPlayer.SongType = PlaySong.SongType;
                            MyPlayer = new DvdAudio(serverPath, lyricsPath);
                            EvrPlayer.filename = (PlaySong.NewFilename);
                            iRet = EvrPlayer.OpenMedia();
                        }
                        else
                        {
                            if (PlaySong.Source == SourceSecondary && Config.mp3server == ServerOn)
                            {
                                serverPath = abe + PlaySong.FullPath.Replace("WMA", ServerFolder);
                            }
                            else if (PlaySong.Source == SourcePrimary && Config.mp3server == ServerOn)
                            {
                                serverPath = abf + PlaySong.FullPath.Replace("WMA", ServerFolder);
                            }
                            if (Config.IsVIP == 1)
                            {
                                serverPath = abh + PlaySong.FullPath;
                            }
                            CurrentPathfromDB = serverPath;
                            if (!checkValidUri(CurrentPathfromDB))
                            {
                                CurrentPathfromDB = null;
                                return -1;
                            }
                            EvrPlayer.SongPath = CurrentPathfromDB;
                            EvrPlayer.SongType = PlaySong.SongType;
                            MyPlayer = new DvdAudio(serverPath, lyricsPath);
                            EvrPlayer.filename = (PlaySong.NewFilename);
                            iRet = EvrPlayer.OpenMedia();
                        }
                    }
                    else if (PlaySong.SongType == SongTypeWMA)
                    {
                        CurrentPathfromDB = PlaySong.FullPath;
                        EvrPlayer.SongPath = CurrentPathfromDB;
                        EvrPlayer.SongType = PlaySong.SongType;
                        // Unlike DVD, the file checked and played here is FullPath itself, and the
                        // SongFile is built only after the check passes.
                        fileinfo2 = new FileInfo(CurrentPathfromDB);
                        if (!fileinfo2.Exists)
                        {
                            IsFileMissing = true;
                            lblStatus.Text = string.Empty;
                            CurrentPathfromDB = string.Empty;
                            CurrentSong = null;
                            Canvas.SetLeft(lblMessage, -500);
                            lblMessage.Text = FileNotFoundPrefix + PlaySong.FullPath + FileNotFoundSuffix;
                            lblMessage.Visibility = System.Windows.Visibility.Visible;
                            MessageTimer.Interval = TimeSpan.FromSeconds(MessageSeconds);
                            MessageTimer.Start();
                            return -1;
                        }
                        MyPlayer = new DvdAudio(PlaySong.FullPath, LyricFile(PlaySong));
                        iRet = EvrPlayer.OpenMedia();
                    }
                    if (xo != null && xo.Lines.Count < 2)
                    {
                        // DisplaySongFileLines draws two lines: a song with fewer has no lyrics, and the words of the song before go
                        xo = null;
                        foreach (NaturalSingingMic Mic in afu.Children)
                        {
                            ReleaseWord(Mic);
                        }
                        afu.Children.Clear();
                        foreach (NaturalSingingMic Mic in afv.Children)
                        {
                            ReleaseWord(Mic);
                        }
                        afv.Children.Clear();
                    }
                    // The background effect is started once: usebgimage stays true afterwards, so
                    // later songs leave the running animation and brush untouched.
                    if (BgEffectBrush != null && !usebgimage)
                    {
                        MainGrid.Background = BgEffectBrush;
                        StopWatch.Position = TimeSpan.FromMilliseconds((double)yf);
                        StopWatch.Play();
                        StartWatch.Start();
                        usebgimage = true;
                    }
                    lblStatus.Text = Status_Playing;
                }
                catch (Exception ex)
                {
                    // The exception is only shown. Execution still continues to the bookkeeping
                    // below with whatever iRet held, which is 0 if OpenMedia was never reached.
                    MessageBoxResult messageBoxResult = MessageBox.Show(ex.ToString());
                }
            }
            else if (CurrentPathfromDB == string.Empty || yh)
            {
                try
                {
                    // ua, if running, is stopped and StartWatch is halted before the video surface
                    // becomes visible for this song.
                    if (ua.IsEnabled)
                    {
                        ua.Stop();
                    }
                    StartWatch.Stop();
                    EvrPlayer.Visibility = System.Windows.Visibility.Visible;
                    // The lowered last six characters pick the "denon" case. For example,
                    // "abcDV.MPG" gives "dv.mpg" and is played as is, while "abc.vob" is resolved
                    // to "abcdv.mpg". Paths shorter than six characters throw into the catch
                    // below.
                    string pathEnding = PlaySong.FullPath.Substring(PlaySong.FullPath.Length - 6, 6).ToLower();
                    if (PlaySong.SongType == "denon" && pathEnding != "dv.mpg")
                    {
                        string text = ResolveDenonPath(PlaySong.FullPath);
                        CurrentPathfromDB = text;
                        EvrPlayer.SongPath = CurrentPathfromDB;
                    }
                    else if (PlaySong.SongType == "denon" && pathEnding == "dv.mpg")
                    {
                        CurrentPathfromDB = PlaySong.FullPath;
                        EvrPlayer.SongPath = PlaySong.FullPath;
                    }
                    else
                    {
                        CurrentPathfromDB = (PlaySong.FullPath);
                        EvrPlayer.SongPath = (PlaySong.FullPath);
                    }
                    EvrPlayer.SongType = (PlaySong.SongType);
                    // CurrentSong is PlaySong here, set above. Its Swapped flag, the configured
                    // audio track and the small-video switch must be on the player before
                    // OpenMedia reads them.
                    EvrPlayer.IsSwap = (CurrentSong.Swapped);
                    EvrPlayer.DefaultTrack = Config.AudioTrack;
                    EvrPlayer.EnableSmallVideo = Config.EnableSmallVideo;
                    // yh is cleared once used, so the next call opens a video only if the path is
                    // empty again.
                    yh = false;
                    // While WC_IsRunning is true, TY.CB receives the player, and this thread then
                    // spins with Thread.Yield until the flag drops. The UI stays blocked for that
                    // whole wait.
                    if (EvrPlayer.WC_IsRunning)
                    {
                        TY.CB(EvrPlayer);
                    }
                    while (EvrPlayer.WC_IsRunning)
                    {
                        Thread.Yield();
                    }
                    EvrPlayer.filename = (PlaySong.NewFilename);
                    iRet = EvrPlayer.OpenMedia();
                    // On success, Finished makes the cursor follow the player's new state. The
                    // lyric branch above does not call it here.
                    if (iRet == 0)
                    {
                        Finished();
                    }
                }
                catch (Exception ex3)
                {
                    MessageBoxResult messageBoxResult = MessageBox.Show(ex3.ToString());
                }
            }
            // SongPlayedNum counts every call that gets this far, including opens that returned an
            // error from OpenMedia.
            Config.SongPlayedNum += 1;
            ux = PlaySong.NewFilename + TitleSeparator + PlaySong.Singer;
            // Each client is passed to GB and, half a second later, to FB. The two sleeps hold the
            // calling thread for a full second.
            Thread.Sleep(500);
            if (MyMusic != null)
            {
                MyMusic.ToList().ForEach(GB);
            }
            Thread.Sleep(500);
            if (MyMusic != null)
            {
                MyMusic.ToList().ForEach(FB);
            }
            // The played mark is set only if the catalogue still returns a song at this index.
            if (SongLibrary.GetSong(CurrentSong.Index) != null)
            {
                SongLibrary.MarkPlayed(CurrentSong.Index);
            }
            if (iRet == 0)
            {
                WaitForNextSong();
            }
            return iRet;
        }

        /// <summary>
        /// Stops the player only when a status is shown, since an empty status means nothing was
        /// loaded. It then keeps Idle and Ended as they are and turns any other status into
        /// Stopped. The song's measured peak volume is saved to the library afterwards, even if no
        /// status was shown.
        /// </summary>
        public void StopSong()
        {
            if (lblStatus.Text != string.Empty)
            {
                try
                {
                    if (ProgressTimer.IsEnabled)
                    {
                        ProgressTimer.Stop();
                    }
                    EvrPlayer.StopMedia();
                    // For lyric types, the word controls of both lyric rows are released before
                    // the panels are cleared, and the line and word positions vz, wa, vr and uw
                    // are reset. Other types have no words to remove.
                    if (CurrentSong.SongType == SongTypeWMV || (CurrentSong.SongType == SongTypeDVD || (CurrentSong.SongType == SongTypeWMA || CurrentSong.SongType == SongTypeVCD)))
                    {
                        xr = false;
                        foreach (NaturalSingingMic Mic in afu.Children)
                        {
                            ReleaseWord(Mic);
                        }
                        afu.Children.Clear();
                        foreach (NaturalSingingMic Mic in afv.Children)
                        {
                            ReleaseWord(Mic);
                        }
                        afv.Children.Clear();
                        vz = wa = vr = uw = 0;
                        we = false;
                    }
                    // Clearing the path makes the next PlayPause or SelectOpenFile treat the
                    // player as empty, which lets a video type open again.
                    CurrentPathfromDB = string.Empty;
                    if (lblStatus.Text != Status_Idle)
                    {
                        if (lblStatus.Text != Status_Ended)
                        {
                            lblStatus.Text = Status_Stopped;
                        }
                    }
                    Finished();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
            // A song loaded only to be skipped (IsSong4Skip) keeps its stored volume. Otherwise
            // the player's SongMaxVolume overwrites both the in-memory value and the saved one.
            if (CurrentSong != null && !IsSong4Skip)
            {
                CurrentSong.MaxVolume = EvrPlayer.SongMaxVolume;
                SongLibrary.SaveVolume(CurrentSong.Index, EvrPlayer.SongMaxVolume);
            }
            if (MyMusic != null)
            {
                MyMusic.ToList().ForEach(FB);
            }
        }

        public void StartBackgroundTask()
        {
            // StartRemoteServer runs as a task on the MyContext scheduler rather than on the
            // default thread pool scheduler.
            Task.Factory.StartNew(new Action(StartRemoteServer), CancellationToken.None, TaskCreationOptions.None, MyContext);
        }

        private void ToggleAudio_Click(object sender, RoutedEventArgs e)
        {
            // The audio swap is queued on the dispatcher, so the click handler returns before the
            // channel changes.
            this.Dispatcher.BeginInvoke(new Action(SwapAudioChannel));
        }

        private void AddSongs(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(SelectSongFolder));
        }

        // duplicates found in the added folder are moved here (MusicState.bfv)
        private const string DeleteFolderName = "\\Deleted\\";

        /// <summary>
        /// After the user picks a folder, the deleted-files folder is set inside it and the folder
        /// is scanned with the config's pattern. For example, "D:\\Songs" gives
        /// "D:\\Songs\\Deleted\\". An empty selection changes nothing.
        /// </summary>
        public void SelectSongFolder()
        {
            FileBrowser browser = new FileBrowser();
            browser.ShowFolderDialog();
            string folder = browser.GetSelectedFolder();
            if (folder != string.Empty)
            {
                // DeleteFolder is written before ScanFolder runs, then copied into xz.bfv after
                // it. SearchMiniList with an empty filter then redraws the list.
                yp.DeleteFolder = folder + DeleteFolderName;
                xz.ScanFolder(folder, yo, yp.ScanPattern);
                xz.bfv = yp.DeleteFolder;
                SearchMiniList(string.Empty);
            }
        }

        private void AddFiles(object sender, RoutedEventArgs e)
        {
            SelectFiles();
        }

        public void SelectFiles()
        {
            FileBrowser browser = new FileBrowser();
            browser.ShowFileDialog();
            var files = browser.GetSelectedFiles();
            // A null selection and an empty one both end here without scanning. Only a non-empty
            // list is handed to FileListScan.AB on the dispatcher.
            if (files == null)
            {
                return;
            }
            if (files.Count > 0)
            {
                this.Dispatcher.BeginInvoke(new Action(new FileListScan { files = files, owner = this }.AB));
            }
        }

        private void FullScreen(object sender, RoutedEventArgs e)
        {
            ToggleFullScreen();
        }

        private void ExitFullScreen(object sender, RoutedEventArgs e)
        {
            ToggleFullScreen();
        }

        /// <summary>
        /// Switches between Normal and Maximized and rescales xk's font by ratio. For example, a
        /// ratio of 1.5 gives 24 when maximized and 16 when restored. A minimized window matches
        /// neither branch and is left as it is.
        /// </summary>
        public void ToggleFullScreen()
        {
            if (WindowState == WindowState.Normal)
            {
                WindowState = WindowState.Maximized;
                xk.FontSize = 16 * ratio;
                return;
            }
            if (WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Normal;
                xk.FontSize = 16;
            }
        }

        /// <summary>
        /// The status text acts as the state here. Playing pauses, Paused resumes, Stopped
        /// restarts, and Idle reopens CurrentSong. With no status at all, the head of the queue is
        /// opened, or a random background is played when the queue is empty. Each branch ends with
        /// Finished, which updates the cursor.
        /// </summary>
        public void PlayPause()
        {
            if (lblStatus.Text != string.Empty)
            {
                if (lblStatus.Text == Status_Playing)
                {
                    EvrPlayer.PauseMedia();
                    lblStatus.Text = Status_Paused;
                    if (MyMusic != null)
                    {
                        MyMusic.ToList().ForEach(FB);
                    }
                }
                else if (lblStatus.Text == Status_Paused)
                {
                    // Resuming restarts ProgressTimer only if it is stopped, because StopSong and
                    // SkipSong stop it.
                    if (!ProgressTimer.IsEnabled)
                    {
                        ProgressTimer.Start();
                    }
                    EvrPlayer.PlayMedia();
                    lblStatus.Text = Status_Playing;
                    if (MyMusic != null)
                    {
                        MyMusic.ToList().ForEach(FB);
                    }
                }
                else if (lblStatus.Text == Status_Stopped)
                {
                    if (!ProgressTimer.IsEnabled)
                    {
                        ProgressTimer.Start();
                    }
                    // For video types, the video surface is shown again. With EnableSmallVideo on,
                    // a random background video is opened first; GetBackgroundSong returns null
                    // when there are no background files, and SelectOpenFile then returns -1
                    // without opening anything.
                    if (CurrentSong.SongType != SongTypeDVD && CurrentSong.SongType != SongTypeVCD && CurrentSong.SongType != SongTypeWMA && CurrentSong.SongType != SongTypeWMV)
                    {
                        EvrPlayer.Visibility = System.Windows.Visibility.Visible;
                        if (Config.EnableSmallVideo)
                        {
                            SelectOpenFile(GetBackgroundSong(BackGround.SmallVideo));
                            xa = BackGround.Video;
                        }
                    }
                    EvrPlayer.PlayMedia();
                    lblStatus.Text = Status_Playing;
                    if (MyMusic != null)
                    {
                        MyMusic.ToList().ForEach(FB);
                    }
                }
                else if (lblStatus.Text == Status_Idle || lblStatus.Text == string.Empty)
                {
                    // The path is cleared so that SelectOpenFile's video branch will open the
                    // current song again.
                    CurrentPathfromDB = string.Empty;
                    ShowSongInfo();
                    if (SelectOpenFile(CurrentSong) == 0)
                    {
                        lblStatus.Text = Status_Playing;
                    }
                }
            }
            else if (SongInfoList.Count > 0 && CurrentPathfromDB == string.Empty)
            {
                try
                {
                    SongInfo next = SongLibrary.bfn[0];
                    CurrentSong = next;
                    if (SelectOpenFile(next) == 0)
                    {
                        lblStatus.Text = Status_Playing;
                    }
                    if (MyMusic != null)
                    {
                        MyMusic.ToList().ForEach(FB);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
            else if (SongInfoList.Count == 0)
            {
                PlayRandomBackground();
            }
            Finished();
        }

        /// <summary>
        /// Does nothing when no status is shown. Otherwise it fills in the song's volume only if it
        /// is still unset, clears the path, stops the media when Playing or Ended, and sets the
        /// wait cursor. If the window is not closing, it then refreshes the VIP flag and queues
        /// ContinueAfterSkip on the dispatcher.
        /// </summary>
        public void SkipSong()
        {
            if (lblStatus.Text != string.Empty)
            {
                if (ProgressTimer.IsEnabled)
                {
                    ProgressTimer.Stop();
                }
                if (CurrentSong != null)
                {
                    if (CurrentSong.MaxVolume == UnsetVolume)
                    {
                        CurrentSong.MaxVolume = EvrPlayer.SongMaxVolume;
                    }
                }
                CurrentPathfromDB = string.Empty;
                this.Cursor = Cursors.Wait;
                if (lblStatus.Text == Status_Playing || lblStatus.Text == Status_Ended)
                {
                    EvrPlayer.StopMedia();
                }
                if (!IsClosing)
                {
                    if (ProgressTimer.IsEnabled)
                    {
                        ProgressTimer.Stop();
                    }
                    // IsVIP is reset to 0 when va[0] differs from the password. It is set back to
                    // 1 only when aat contains aau and va[1] matches the password.
                    if (va[0] != Config.Password)
                    {
                        Config.IsVIP = 0;
                    }
                    if (aat.Contains(aau))
                    {
                        if (va[1] == Config.Password)
                        {
                            Config.IsVIP = 1;
                        }
                    }
                    this.Dispatcher.BeginInvoke(new Action(ContinueAfterSkip));
                }
            }
        }

        /// <summary>
        /// Opens the head of the queue. If there is no head, it tries, in order: a random catalogue
        /// song when the catalogue is non-empty and ue is false, the background effect, the yy
        /// brush, then the yx brush.
        /// </summary>
        private void PlayNextFromQueue()
        {
            if (CurrentSong != null)
            {
                if (ProgressTimer.IsEnabled)
                {
                    ProgressTimer.Stop();
                }
            }
            if (SongLibrary.bfn.Count > 0)
            {
                SongInfo next = SongLibrary.bfn[0];
                // wf is reset to UnsetVolume before the new song opens, so the next song's volume
                // is measured afresh.
                wf = UnsetVolume;
                CurrentSong = next;
                ShowSongInfo();
                // A failed open calls SkipSong, which queues ContinueAfterSkip rather than
                // recursing here directly.
                if (SelectOpenFile(CurrentSong) < 0)
                {
                    SkipSong();
                }
            }
            else if (SongLibrary.get_AB() > 0 && !ue)
            {
                PlayRandomBackground();
            }
            else if (BgEffectBrush != null && !usebgimage)
            {
                MainGrid.Background = BgEffectBrush;
                StopWatch.Position = TimeSpan.FromMilliseconds((double)yf);
                StopWatch.Play();
                StartWatch.Start();
                usebgimage = true;
            }
            else if (yy != null)
            {
                MainGrid.Background = yy;
            }
            else if (yx != null)
            {
                MainGrid.Background = yx;
            }
        }

        /// <summary>
        /// Maps the WPF Stretch value onto the Media Foundation aspect mode: Fill stretches freely,
        /// None keeps pixels, Uniform keeps the picture, and UniformToFill uses the non-linear
        /// stretch.
        /// </summary>
        private void ApplyStretch()
        {
            switch (EvrPlayer.Stretch)
            {
                case Stretch.Fill:
                    EvrPlayer.AspectRatioMode = MFVideoAspectRatioMode.None;
                    break;
                case Stretch.None:
                    EvrPlayer.AspectRatioMode = MFVideoAspectRatioMode.PreservePixel;
                    break;
                case Stretch.Uniform:
                    EvrPlayer.AspectRatioMode = MFVideoAspectRatioMode.PreservePicture;
                    break;
                case Stretch.UniformToFill:
                    EvrPlayer.AspectRatioMode = MFVideoAspectRatioMode.NonLinearStretch;
                    break;
            }
        }

        private void ApplyAspectRatio()
        {
            EvrPlayer.AspectRatioMode = Config.AspectRatio;
        }

        private void ShowSongInfo()
        {
            // Nothing is shown while ratio is 0 or negative, or when the song was loaded only to
            // be skipped.
            if (ratio > 0)
            {
                if (CurrentSong != null && !IsSong4Skip)
                {
                    // The timer is stopped before its interval is set, so the new message gets its
                    // full MessageSeconds.
                    if (MessageTimer.IsEnabled)
                    {
                        MessageTimer.Stop();
                    }
                    lblMessage.FontSize = Config.DisplayFontSize * ratio;
                    lblMessage.Text = NowPlayingPrefix + CurrentSong.NewFilename + InfoSeparator;
                    // A typical result is "Now playing: Title - Singer  #1234", with leading
                    // spaces trimmed from the code.
                    lblMessage.Text = lblMessage.Text + CurrentSong.Singer + CodeSeparator + CurrentSong.Code.TrimStart();
                    Canvas.SetLeft(lblMessage, 0);
                    lblMessage.UpdateLayout();
                    lblMessage.Visibility = System.Windows.Visibility.Visible;
                    MessageTimer.Interval = TimeSpan.FromSeconds(MessageSeconds);
                    MessageTimer.Start();
                }
            }
        }

        private void HideMessage()
        {
            lblMessage.Text = string.Empty;
            lblMessage.Visibility = System.Windows.Visibility.Hidden;
        }

        public void ShowPlaybackInfo()
        {
            string memberText;
            float volume;
            // Holding wy keeps the building of the text and the restart of the timer in one piece
            // against other users of that lock.
            lock (wy)
            {
                if (Config.IsVIP == 1)
                {
                    memberText = Lang.VipText(Config.Language);
                }
                else
                {
                    memberText = Lang.NormalText(Config.Language);
                }
                if (CurrentSong != null)
                {
                    // An unset (0) volume falls back to the player's predefined volume. For
                    // example, 0.5 is shown as "50%".
                    volume = CurrentSong.MaxVolume;
                    if (volume == UnsetVolume)
                    {
                        volume = EvrPlayer.PredefineVolume;
                    }
                    lblMessage.FontSize = Config.DisplayFontSize * ratio;
                    lblMessage.Text = CurrentSong.NewFilename + InfoSeparator;
                    // The duration from yc is cut to eight characters: 245500 ms gives
                    // "00:04:05.5000000", then "00:04:05".
                    lblMessage.Text = lblMessage.Text + CurrentSong.Classified + CodeSeparator + CurrentSong.Code.TrimStart()
                        + Lang.DurationText(Config.Language) + TimeSpan.FromMilliseconds((double)yc).ToString().Substring(0, 8);
                    lblMessage.Text = lblMessage.Text + Lang.CountText(Config.Language) + CurrentSong.bfd.ToString();
                    lblMessage.Text = lblMessage.Text + Lang.TrackText(Config.Language) + EvrPlayer.AudioTrackName;
                    lblMessage.Text = lblMessage.Text + memberText;
                    lblMessage.Text = lblMessage.Text + VolumeLabel + (volume * 100f) + VolumeUnit;
                    lblMessage.Text = lblMessage.Text + LatencyLabel + EvrPlayer.CurrentLatency + LatencyUnit;
                    lblMessage.Text = lblMessage.Text + KeyLabel + CurrentSong.Key + TempoLabel + CurrentSong.BPM;
                    lblMessage.Text = lblMessage.Text + InfoSeparator + CurrentSong.Singer + DesiredToneLabel + Config.MyDesiredTone;
                }
                // The label and timer are updated even with no current song, so the previous text
                // is shown again for InfoSeconds.
                MessageTimer.Interval = TimeSpan.FromSeconds(InfoSeconds);
                Canvas.SetLeft(lblMessage, 0);
                Canvas.SetTop(lblMessage, 0);
                lblMessage.UpdateLayout();
                lblMessage.Visibility = System.Windows.Visibility.Visible;
                MessageTimer.Start();
            }
        }

        /// <summary>
        /// Unlike HideMessage, this also hides afj and stops MessageTimer, so no pending tick acts
        /// on the cleared label.
        /// </summary>
        public void ClearMessages()
        {
            lblMessage.Text = string.Empty;
            lblMessage.Visibility = System.Windows.Visibility.Hidden;
            afj.Visibility = System.Windows.Visibility.Hidden;
            MessageTimer.Stop();
        }

        /// <summary>
        /// Probes the player for five DirectShow filters by name and keeps each answer in vf, vd,
        /// ve, vh and vi. Only a found AC3Filter is pushed to the player; when it is missing,
        /// EvrPlayer.AC3FilterExist keeps its earlier value.
        /// </summary>
        private void CheckFilters()
        {
            string filter1 = FilterName1;
            string filter2 = Ac3FilterName;
            string filter3 = FilterName3;
            string filter4 = FilterName4;
            string filter5 = FilterName5;
            if (EvrPlayer != null)
            {
                vf = EvrPlayer.HasFilter(filter1);
                if (EvrPlayer.HasFilter(filter2))
                {
                    vd = true;
                    EvrPlayer.AC3FilterExist = vd;
                }
                else
                {
                    vd = false;
                }
                ve = EvrPlayer.HasFilter(filter3);
                vh = EvrPlayer.HasFilter(filter4);
                vi = EvrPlayer.HasFilter(filter5);
            }
        }

        internal void CloseWindow()
        {
            Close();
        }

        /// <summary>
        /// Returns 4 for the Win32Windows platform, the OS major version for Win32NT, and 0 for any
        /// other platform.
        /// </summary>
        private int GetWindowsVersion()
        {
            OperatingSystem os = Environment.OSVersion;
            int version = 0;
            switch (os.Platform)
            {
                case PlatformID.Win32Windows:
                    version = 4;
                    break;
                case PlatformID.Win32NT:
                    version = os.Version.Major;
                    break;
            }
            return version;
        }

        public void PlayRandomBackground()
        {
            // The guard refuses when the catalogue is empty, or when nothing is pending and no
            // candidate file exists. In the catalogue mode (ShuffleBG 0), a candidate is any song
            // other than the current one whose file exists; otherwise it is any background file
            // that exists. This guarantees that the loop below can find a pick. For example, a
            // catalogue of one song that is itself playing is refused here.
            if (SongLibrary.get_AB() == 0 || nextBackground == null && (Config.ShuffleBG == 0
                ? !Enumerable.Range(0, SongLibrary.get_AB()).Any(i => (CurrentSong == null || i != CurrentSong.Index) && File.Exists(SongLibrary.SongAt(i).FullPath))
                : !SongLibrary.BackgroundFiles.Exists(File.Exists)))
            {
                MessageBox.Show(NoBackgroundMessage);
                return;
            }
            try
            {
                // Random picks repeat until one names an existing file. A nextBackground left over
                // from a failed open is reused without a new pick.
                while (nextBackground == null)
                {
                    if (Config.ShuffleBG == 0)
                    {
                        int index = random.Next(SongLibrary.get_AB());
                        if (CurrentSong != null)
                        {
                            // Indexes equal to the current song's index are drawn again, so the
                            // same song is not replayed straight away.
                            while (index == CurrentSong.Index)
                            {
                                index = random.Next(SongLibrary.get_AB());
                            }
                        }
                        nextBackground = SongLibrary.SongAt(index);
                        if (!File.Exists(nextBackground.FullPath))
                        {
                            nextBackground = null;
                        }
                    }
                    else
                    {
                        int fileIndex = random.Next(SongLibrary.BackgroundFiles.Count);
                        if (!File.Exists(SongLibrary.BackgroundFiles[fileIndex]))
                        {
                            nextBackground = null;
                        }
                        else
                        {
                            string file = SongLibrary.BackgroundFiles[fileIndex];
                            // The last three characters of the file name are passed as its type.
                            // For example, "bg.mp4" gives "mp4", which is not a lyric type, so it
                            // opens through the video branch.
                            string extension = file.Substring(file.Length - 3, 3);
                            nextBackground = new SongInfo(fileIndex, file, "", "", "", "", file, extension, "", "", 0, SourcePrimary, 0, false, 0, ")", ")", UnsetVolume, ")");
                        }
                    }
                }
                CurrentSong = nextBackground;
                CurrentPathfromDB = string.Empty;
                ShowSongInfo();
                // nextBackground is cleared only on success. After a failed open it stays set, and
                // the next call retries that same song.
                if (SelectOpenFile(nextBackground) == 0)
                {
                    lblStatus.Text = Status_Playing;
                    nextBackground = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        // The window's members under the names the code above calls them by, and the values it names.
        internal int CB(SongInfo song) { return SelectOpenFile(song); }
        /// <summary>
        /// QB, WB and XB map to stopping, skipping and playing the next song from the queue.
        /// </summary>
        internal void QB() { StopSong(); }
        internal void WB() { SkipSong(); }
        internal void XB() { PlayNextFromQueue(); }
        private VIPplayer EvrPlayer { get { return wz; } }
        private MelveDex.Config Config { get { return yp; } }
        private MusicState SongLibrary { get { return xz; } }
        internal SongInfo CurrentSong { get { return yi; } set { yi = value; } }
        private TextBlock lblMessage { get { return afl; } }
        private PlaybackInfo lblStatus { get { return yj; } }
        private DispatcherTimer MessageTimer { get { return xs; } }
        private DispatcherTimer ProgressTimer { get { return xv; } }
        private List<IWebSocketConnection> MyMusic { get { return vo; } }
        private List<SongInfo> SongInfoList { get { return xz.bfn; } }
        private SongFile MyPlayer { get { return xo; } set { xo = value; } }
        private double ratio { get { return xi; } }
        private Grid MainGrid { get { return aet; } }
        private MediaElement StopWatch { get { return zb; } }
        private DispatcherTimer StartWatch { get { return xy; } }
        private VisualBrush BgEffectBrush { get { return yz; } }
        private bool usebgimage { get { return ze; } set { ze = value; } }
        private string CurrentPathfromDB { get { return zf; } set { zf = value; } }
        private bool IsFileMissing { get { return yg; } set { yg = value; } }
        private bool IsSong4Skip { get { return wm; } set { wm = value; } }
        private Random random { get { return vb; } }
        private SongInfo nextBackground { get { return vc; } set { vc = value; } }
        /// <summary>
        /// The window counts as closing once the progress timer's field is null, so SkipSong then
        /// skips its follow-up.
        /// </summary>
        private bool IsClosing { get { return xv == null; } }
        /// <summary>
        /// These texts are compared against lblStatus.Text, so a status written anywhere else must
        /// use exactly the same strings.
        /// </summary>
        private string Status_Playing { get { return VO.AB(14203); } }
        private string Status_Ended { get { return VO.AB(15099); } }
        private const string Status_Paused = MenuTexts.Paused;
        private const string Status_Stopped = "Stopped";
        private const string Status_Idle = "Idle";
        // the song types (SongInfo.Type) whose lyrics the window draws: the SongFile ones (audio, online) and the Lrc one
        private string SongTypeDVD { get { return VO.AB(10100); } }
        private string SongTypeWMA { get { return VO.AB(10078); } }
        private string SongTypeWMV { get { return VO.AB(10087); } }
        private string SongTypeVCD { get { return VO.AB(14330); } }
        private string SourcePrimary { get { return VO.AB(15573); } }
        private const string SourceSecondary = "zzzz";
        private const string ServerOn = "on";
        private const string ServerFolder = "wma";
        /// <summary>
        /// 0 marks a volume not yet measured; SkipSong and ShowPlaybackInfo test for it.
        /// </summary>
        private const float UnsetVolume = 0f;
        private const double MessageSeconds = 5.0;
        private const double InfoSeconds = 8.0;
        private const string FileNotFoundPrefix = "File not found: ";
        private const string FileNotFoundSuffix = "";
        private const string QueueListPrefix = "Queue=";
        private const string NowPlayingPrefix = "Now playing: ";
        private const string NoBackgroundMessage = "No song or background file to play at random.";
        private const string TitleSeparator = " - ";
        private const string InfoSeparator = " - ";
        private const string CodeSeparator = "  #";
        private const string VolumeLabel = "  Volume: ";
        private const string VolumeUnit = "%";
        private const string LatencyLabel = "  Latency: ";
        private const string LatencyUnit = " ms";
        private const string KeyLabel = "  Key: ";
        private const string TempoLabel = "  Tempo: ";
        private const string DesiredToneLabel = "  Singer's key: ";
        private const string FilterName1 = "ffdshow Audio Decoder";
        private const string Ac3FilterName = "AC3Filter";
        private const string FilterName3 = "LAV Audio Decoder";
        private const string FilterName4 = "Haali Media Splitter";
        private const string FilterName5 = "LAV Splitter Source";

        // the lyric file of a song: the one the catalogue names, else the .lrc file beside the song
        private string LyricFile(SongInfo song)
        {
            // For example, with no catalogue lyric and a SongPath of "D:\\k\\a.mp3", the result is
            // "D:\\k\\a.lrc". The fallback is based on SongPath, not FullPath, and its existence
            // is not checked.
            if (!string.IsNullOrEmpty(song.Lyric) && File.Exists(song.Lyric))
            {
                return song.Lyric;
            }
            return Path.ChangeExtension(song.SongPath, ".lrc");
        }

        // the cursor follows the player's state (busy while it opens, starts or pauses)
        private void Finished()
        {
            CB(xc, wz.m_state);
        }

        // the Lrc lyrics of the song just opened: its first two lines wait on the screen (a song with fewer has none)
        private void searchGKList()
        {
            // yv and yw are set, and ys, yq and yr are zeroed, before xp's line count decides
            // whether lyrics are shown.
            yv = yw = true;
            ys = yq = yr = 0;
            if (xp.axf.Count < 2)
            {
                xp = null;
                return;
            }
            DisplayText();
        }

        // a song of the catalogue starts: the notes heard in it and its tempo are taken afresh, for the beat timer
        private void StartBeatTracking()
        {
            // wd is emptied and we is cleared, so no state from the previous song reaches zx once
            // it starts.
            wd.Clear();
            we = false;
            wb = wz.Tempo;
            zx.Start();
        }

        // the song has started: in the key the singer chose
        private void ApplySingerKey()
        {
            ApplyPlayerTone.Run(wz);
        }

        // the song after an applause is open (WaitForNextSong in random mode): the random mode ends and it waits as any song
        private void EndRandomMode()
        {
            // uh is cleared before WaitForNextSong, so that call no longer sees random mode.
            uh = false;
            WaitForNextSong();
        }

        // random mode (StartPlaying after the score): an applause plays and the score is commented
        private void PlayRandomSongAndShowScore()
        {
            PlayApplause();
            ShowScore();
        }

        // the message and the score leave the screen (the info timer xs)
        private void HideMessageAndScore()
        {
            HideMessage();
            // afk is hidden together with the message when the info timer fires.
            afk.Visibility = System.Windows.Visibility.Hidden;
        }

        // the video that stands in for a song's own picture: one of the background videos, at random
        private SongInfo GetBackgroundSong(BackGround kind)
        {
            // With no background files there is nothing to pick, so the null result makes
            // SelectOpenFile return -1.
            if (xz.BackgroundFiles.Count == 0)
            {
                return null;
            }
            int index = vb.Next(xz.BackgroundFiles.Count);
            string file = xz.BackgroundFiles[index];
            // Unlike PlayRandomBackground, the type passed here is Path.GetExtension, which keeps
            // the dot, as in ".mp4". The background kind is also passed as text.
            return new SongInfo(index, file, string.Empty, string.Empty, string.Empty, string.Empty, file, Path.GetExtension(file), kind.ToString(), string.Empty, 0, SourcePrimary, 0, false, 0, string.Empty, string.Empty, UnsetVolume, string.Empty);
        }

        // a song of type "denon" keeps its picture in the "dv.mpg" file beside it
        private string ResolveDenonPath(string path)
        {
            // For example, "D:\\k\\abc.vob" gives "D:\\k\\abcdv.mpg". The suffix is appended
            // directly to the name without the extension.
            return Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "dv.mpg");
        }
    }
}
