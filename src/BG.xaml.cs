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


namespace A
{
    /// <summary>
    /// BG.xaml 的互動邏輯
    /// </summary>
    internal sealed partial class BG : Window, MelveDex.EVRPlayer.GraphEventCallback
    {
        internal int SelectOpenFile(SongInfo PlaySong)
        {
            FileInfo fileinfo1;
            FileInfo fileinfo2;
            int iRet = 0;
            if (PlaySong == null)
            {
                return -1;
            }
            PlaySongList.Clear();
            loopplay = false;
            PlayRetryCount = 0;
            string queueText = QueueListPrefix;
            CurrentSong = PlaySong;
            InitSongList(CurrentSong);
            int i = 0;
            while (i < SongInfoList.Count)
            {
                queueText = queueText + SongInfoList[i].SongNumber.ToString() + "(" + (SongInfoList[i].RequesterName).Replace("'", "\'") + ")";
                i += 1;
            }
            if (MyMusic != null)
            {
                MyMusic.ToList().ForEach(item => MarkQueued(item, queueText));
            }
            EvrPlayer.CurrentSong = CurrentSong;
            int CurrentSongIndex = 0;
            while (CurrentSongIndex < MyMusic.Count)
            {
                if (MyMusic[CurrentSongIndex].Info.FileName == PlaySong.FileName)
                {
                    MusicInfo info = MyMusic[CurrentSongIndex].Info;
                    info.RequestCount = info.RequestCount - 1;
                    break;
                }
                CurrentSongIndex++;
            }
            tbarea.Visibility = System.Windows.Visibility.Hidden;
            currentPosition = currentPosition1 = currentPosition2 = SelectedNthPosition = 0;
            if (PlaySong.SongType != "WMV")
            {
                if (PlaySong.SongType != "denon")
                {
                    if (!File.Exists(PlaySong.FullPath))
                    {
                        IsFileMissing = true;
                        lblStatus.Text = string.Empty;
                        CurrentPathfromDB = string.Empty;
                        EvrPlayer.CurrentSong = CurrentSong = null;
                        Canvas.SetLeft(lblMessage, -500);
                        lblMessage.Text = FileNotFoundPrefix + PlaySong.FullPath + FileNotFoundSuffix;
                        lblMessage.Visibility = System.Windows.Visibility.Visible;
                        MessageTimer.Interval = TimeSpan.FromSeconds(MessageSeconds);
                        MessageTimer.Start();
                        return -1;
                    }
                }
            }
            IsFileMissing = false;
            CurrentSong = PlaySong;
            CurrentKey = PlaySong.Key.Trim();
            IsSong4Skip = false;
            EvrPlayer.w = vidwidth;
            EvrPlayer.h = vidheight;
            EvrPlayer.Tone = PlaySong.Key;
            EvrPlayer.Tempo = PlaySong.BPM;
            if (PlaySong.SongType == "DVD" || (PlaySong.SongType == "VCD" || (PlaySong.SongType == "WMA" || PlaySong.SongType == "WMV")))
            {
                try
                {
                    player.Visibility = System.Windows.Visibility.Hidden;
                    LvcDVD = false;
                    IsScoring = false;
                    if (PlaySong.SongType == "DVD")
                    {
                        MyPlayer = new DvdAudio(PlaySong.FullPath, DvdTrackMode);
                        CurrentPathfromDB = MyPlayer.DefaultAudio.FullPath;
                        EvrPlayer.SongPath = CurrentPathfromDB;
                        EvrPlayer.SongType = PlaySong.SongType;
                        fileinfo1 = new FileInfo(CurrentPathfromDB);
                        if (!fileinfo1.Exists)
                        {
                            IsFileMissing = true;
                            lblStatus.Text = string.Empty;
                            CurrentPathfromDB = string.Empty;
                            EvrPlayer.CurrentSong = CurrentSong = null;
                            Canvas.SetLeft(lblMessage, -500);
                            lblMessage.Text = FileNotFoundPrefix + PlaySong.FullPath + FileNotFoundSuffix;
                            lblMessage.Visibility = System.Windows.Visibility.Visible;
                            MessageTimer.Interval = TimeSpan.FromSeconds(MessageSeconds);
                            MessageTimer.Start();
                            return -1;
                        }
                        iRet = EvrPlayer.OpenMedia();
                    }
                    else if (PlaySong.SongType == "VCD")
                    {
                        MyGKPlayer = new GkSong(PlaySong.FullPath);
                        CurrentPathfromDB = PlaySong.FullPath;
                        EvrPlayer.SongPath = CurrentPathfromDB;
                        EvrPlayer.SongType = CurrentPathfromDB.Substring(CurrentPathfromDB.Length - 3, 3);
                        EvrPlayer.filename = (PlaySong.NewFilename);
                        iRet = EvrPlayer.OpenMedia();
                        searchGKList();
                    }
                    else if (PlaySong.SongType == "WMV")
                    {
                        string serverPath = string.Empty;
                        if (PlaySong.Source == SourcePrimary && Config.mp3server == ServerOn)
                        {
                            serverPath = PrimaryServer + PlaySong.FullPath.Replace("WMA", ServerFolder);
                        }
                        else if (PlaySong.Source == SourceSecondary && Config.mp3server == ServerOn)
                        {
                            serverPath = SecondaryServer + PlaySong.FullPath.Replace("WMA", ServerFolder);
                        }
                        if (Config.IsVIP == 1)
                        {
                            serverPath = VipServer + PlaySong.FullPath;
                        }
                        string lyricsPath = PlaySong.FullPath.Replace(LyricsSource, LyricsTarget);
                        CurrentPathfromDB = serverPath;
                        if (RemoteFileExists(CurrentPathfromDB))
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
                                serverPath = PrimaryServer + PlaySong.FullPath.Replace("WMA", ServerFolder);
                            }
                            else if (PlaySong.Source == SourcePrimary && Config.mp3server == ServerOn)
                            {
                                serverPath = SecondaryServer + PlaySong.FullPath.Replace("WMA", ServerFolder);
                            }
                            if (Config.IsVIP == 1)
                            {
                                serverPath = VipBackupServer + PlaySong.FullPath;
                            }
                            CurrentPathfromDB = serverPath;
                            if (!RemoteFileExists(CurrentPathfromDB))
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
                    else if (PlaySong.SongType == "WMA")
                    {
                        CurrentPathfromDB = PlaySong.FullPath;
                        EvrPlayer.SongPath = CurrentPathfromDB;
                        EvrPlayer.SongType = PlaySong.SongType;
                        fileinfo2 = new FileInfo(CurrentPathfromDB);
                        if (!fileinfo2.Exists)
                        {
                            IsFileMissing = true;
                            lblStatus.Text = string.Empty;
                            CurrentPathfromDB = string.Empty;
                            EvrPlayer.CurrentSong = CurrentSong = null;
                            Canvas.SetLeft(lblMessage, -500);
                            lblMessage.Text = FileNotFoundPrefix + PlaySong.FullPath + FileNotFoundSuffix;
                            lblMessage.Visibility = System.Windows.Visibility.Visible;
                            MessageTimer.Interval = TimeSpan.FromSeconds(MessageSeconds);
                            MessageTimer.Start();
                            return -1;
                        }
                        MyPlayer = new DvdAudio(PlaySong.FullPath.Replace("WMA", CompanionType), AudioTrackMode);
                        iRet = EvrPlayer.OpenMedia();
                    }
                    if (BgEffectBrush != null && !usebgimage)
                    {
                        MainGrid.Background = BgEffectBrush;
                        StopWatch.Position = TimeSpan.FromMilliseconds((double)BgVideoStart);
                        StopWatch.Play();
                        StartWatch.Start();
                        usebgimage = true;
                    }
                    lblStatus.Text = Status_Playing;
                }
                catch (Exception ex)
                {
                    MessageBoxResult messageBoxResult = MessageBox.Show(ex.ToString());
                }
            }
            else if (CurrentPathfromDB == string.Empty || ForceReload)
            {
                try
                {
                    if (KaraokeDrawTimer.IsEnabled)
                    {
                        KaraokeDrawTimer.Stop();
                    }
                    StartWatch.Stop();
                    player.Visibility = System.Windows.Visibility.Visible;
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
                        EvrPlayer.SongPath = DenonRoot + PlaySong.FullPath;
                    }
                    else
                    {
                        CurrentPathfromDB = (PlaySong.FullPath);
                        EvrPlayer.SongPath = (PlaySong.FullPath);
                    }
                    EvrPlayer.SongType = (PlaySong.SongType);
                    EvrPlayer.IsSwap = (SongNeedSwap(CurrentSong));
                    EvrPlayer.DefaultTrack = Config.AudioTrack;
                    EvrPlayer.EnableSmallVideo = Config.EnableSmallVideo;
                    ForceReload = false;
                    if (EvrPlayer.WC_IsRunning)
                    {
                        MediaControl.CloseMedia(EvrPlayer);
                    }
                    while (EvrPlayer.WC_IsRunning)
                    {
                        Thread.Yield();
                    }
                    EvrPlayer.filename = (PlaySong.NewFilename);
                    iRet = EvrPlayer.OpenMedia();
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
            Config.SongPlayedNum += 1;
            NowPlayingTitle = PlaySong.NewFilename + TitleSeparator + PlaySong.Singer;
            Thread.Sleep(500);
            if (MyMusic != null)
            {
                MyMusic.ToList().ForEach(SetIsPlayingToFalse);
            }
            Thread.Sleep(500);
            if (MyMusic != null)
            {
                MyMusic.ToList().ForEach(CurrentSongIdx);
            }
            if (SongLibrary.GetSong(CurrentSong.Index) != null)
            {
                SongLibrary.MarkPlayed(CurrentSong.Index);
            }
            return iRet;
        }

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
                    if (CurrentSong.SongType == "WMV" || (CurrentSong.SongType == "DVD" || (CurrentSong.SongType == "WMA" || CurrentSong.SongType == "VCD")))
                    {
                        iskaraokeplayback = iskaraokerecording = false;
                        foreach (NaturalSingingMic Mic in karaoke1.Children)
                        {
                            Mic.Stop_Sample();
                        }
                        karaoke1.Children.Clear();
                        foreach (NaturalSingingMic Mic in karaoke2.Children)
                        {
                            Mic.Stop_Sample();
                        }
                        karaoke2.Children.Clear();
                        LScore = RScore = MyTimerCounter = KTimerCounter = 0;
                        IsScoring = false;
                    }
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
            if (CurrentSong != null && !IsSong4Skip)
            {
                CurrentSong.MaxVolume = EvrPlayer.SongMaxVolume;
                SongLibrary.SaveVolume(CurrentSong.Index, EvrPlayer.SongMaxVolume);
            }
            if (MyMusic != null)
            {
                MyMusic.ToList().ForEach(ClearPlayingMark);
            }
        }

        public void StartBackgroundTask()
        {
            Task.Factory.StartNew(new Action(RunBackgroundTask), CancellationToken.None, TaskCreationOptions.None, MyContext);
        }

        private void ToggleAudio_Click(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(SwitchAudioTrack));
        }

        private void AddSongs(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(SelectSongFolder));
        }

        // duplicates found in the added folder are moved here (GM.bfv)
        private const string DeleteFolderName = "\\Deleted\\";

        public void SelectSongFolder()
        {
            NK browser = new NK();
            browser.DB();
            string folder = browser.ddy();
            if (folder != string.Empty)
            {
                yp.DeleteFolder = folder + DeleteFolderName;
                xz.CB(folder, yo, yp.ScanPattern);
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
            NK browser = new NK();
            browser.ShowFileDialog();
            var files = browser.GetSelectedFiles();
            if (files == null)
            {
                return;
            }
            if (files.Count > 0)
            {
                this.Dispatcher.BeginInvoke(new Action(new HF { bpq = files, bpr = this }.AB));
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

        public void ToggleFullScreen()
        {
            if (WindowState == WindowState.Normal)
            {
                WindowState = WindowState.Maximized;
                lblInfo.FontSize = 16 * ratio;
                return;
            }
            if (WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Normal;
                lblInfo.FontSize = 16;
            }
        }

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
                        MyMusic.ToList().ForEach(MarkPaused);
                    }
                }
                else if (lblStatus.Text == Status_Paused)
                {
                    if (!ProgressTimer.IsEnabled)
                    {
                        ProgressTimer.Start();
                    }
                    EvrPlayer.PlayMedia();
                    lblStatus.Text = Status_Playing;
                    if (MyMusic != null)
                    {
                        MyMusic.ToList().ForEach(MarkResumed);
                    }
                }
                else if (lblStatus.Text == Status_Stopped)
                {
                    if (!ProgressTimer.IsEnabled)
                    {
                        ProgressTimer.Start();
                    }
                    if (CurrentSong.SongType != "DVD" && CurrentSong.SongType != "VCD" && CurrentSong.SongType != "WMA" && CurrentSong.SongType != "WMV")
                    {
                        EvrPlayer.Visibility = System.Windows.Visibility.Visible;
                        if (Config.EnableSmallVideo)
                        {
                            SelectOpenFile(GetBackgroundSong(BackGround.SmallVideo));
                            CurrentBackground = BackGround.Video;
                        }
                    }
                    EvrPlayer.PlayMedia();
                    lblStatus.Text = Status_Playing;
                    if (MyMusic != null)
                    {
                        MyMusic.ToList().ForEach(MarkPlaying);
                    }
                }
                else if (lblStatus.Text == Status_Idle || lblStatus.Text == string.Empty)
                {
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
                    SongInfo next = SongLibrary.Queue[0];
                    CurrentSong = next;
                    if (SelectOpenFile(next) == 0)
                    {
                        lblStatus.Text = Status_Playing;
                    }
                    if (MyMusic != null)
                    {
                        MyMusic.ToList().ForEach(MarkStarted);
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
                if (lblStatus.Text == Status_Playing)
                {
                    EvrPlayer.StopMedia();
                }
                if (!IsClosing)
                {
                    if (ProgressTimer.IsEnabled)
                    {
                        ProgressTimer.Stop();
                    }
                    if (LicenseKeys[0] != Config.Password)
                    {
                        Config.IsVIP = 0;
                    }
                    if (RegisteredMachines.Contains(MachineId))
                    {
                        if (LicenseKeys[1] == Config.Password)
                        {
                            Config.IsVIP = 1;
                        }
                    }
                    this.Dispatcher.BeginInvoke(new Action(CallBackPlayNext));
                }
            }
        }

        private void PlayNextFromQueue()
        {
            if (CurrentSong != null)
            {
                if (ProgressTimer.IsEnabled)
                {
                    ProgressTimer.Stop();
                }
            }
            if (SongLibrary.Queue.Count > 0)
            {
                SongInfo next = SongLibrary.Queue[0];
                LastVolume = UnsetVolume;
                CurrentSong = next;
                ShowSongInfo();
                if (SelectOpenFile(CurrentSong) < 0)
                {
                    SkipSong();
                }
            }
            else if (SongLibrary.BackgroundCount > 0 && !NoAutoBackground)
            {
                PlayRandomBackground();
            }
            else if (BgEffectBrush != null && !usebgimage)
            {
                MainGrid.Background = BgEffectBrush;
                StopWatch.Position = TimeSpan.FromMilliseconds((double)BgVideoStart);
                StopWatch.Play();
                StartWatch.Start();
                usebgimage = true;
            }
            else if (BgImageBrush != null)
            {
                MainGrid.Background = BgImageBrush;
            }
            else if (DefaultBgBrush != null)
            {
                MainGrid.Background = DefaultBgBrush;
            }
        }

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
            if (ratio > 0)
            {
                if (CurrentSong != null && !IsSong4Skip)
                {
                    if (MessageTimer.IsEnabled)
                    {
                        MessageTimer.Stop();
                    }
                    lblMessage.FontSize = Config.DisplayFontSize * ratio;
                    lblMessage.Text = NowPlayingPrefix + CurrentSong.NewFilename + InfoSeparator;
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
            lock (infoLock)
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
                    volume = CurrentSong.MaxVolume;
                    if (volume == UnsetVolume)
                    {
                        volume = EvrPlayer.PredefineVolume;
                    }
                    lblMessage.FontSize = Config.DisplayFontSize * ratio;
                    lblMessage.Text = CurrentSong.NewFilename + InfoSeparator;
                    lblMessage.Text = lblMessage.Text + CurrentSong.Category + CodeSeparator + CurrentSong.Code.TrimStart()
                        + Lang.DurationText(Config.Language) + TimeSpan.FromMilliseconds((double)SongLengthMs).ToString().Substring(0, 8);
                    lblMessage.Text = lblMessage.Text + Lang.CountText(Config.Language) + PlayCount.ToString();
                    lblMessage.Text = lblMessage.Text + Lang.TrackText(Config.Language) + EvrPlayer.AudioTrackName;
                    lblMessage.Text = lblMessage.Text + memberText;
                    lblMessage.Text = lblMessage.Text + VolumeLabel + (volume * 100f) + VolumeUnit;
                    lblMessage.Text = lblMessage.Text + LatencyLabel + EvrPlayer.CurrentLatency + LatencyUnit;
                    lblMessage.Text = lblMessage.Text + KeyLabel + CurrentSong.Key + TempoLabel + CurrentSong.BPM;
                    lblMessage.Text = lblMessage.Text + InfoSeparator + CurrentSong.Singer + DesiredToneLabel + Config.MyDesiredTone;
                }
                MessageTimer.Interval = TimeSpan.FromSeconds(InfoSeconds);
                Canvas.SetLeft(lblMessage, 0);
                Canvas.SetTop(lblMessage, 0);
                lblMessage.UpdateLayout();
                lblMessage.Visibility = System.Windows.Visibility.Visible;
                MessageTimer.Start();
            }
        }

        public void ClearMessages()
        {
            lblMessage.Text = string.Empty;
            lblMessage.Visibility = System.Windows.Visibility.Hidden;
            tbarea.Visibility = System.Windows.Visibility.Hidden;
            MessageTimer.Stop();
        }

        private void CheckFilters()
        {
            string filter1 = FilterName1;
            string filter2 = Ac3FilterName;
            string filter3 = FilterName3;
            string filter4 = FilterName4;
            string filter5 = FilterName5;
            if (EvrPlayer != null)
            {
                Filter1Exists = EvrPlayer.HasFilter(filter1);
                if (EvrPlayer.HasFilter(filter2))
                {
                    Ac3FilterExists = true;
                    EvrPlayer.AC3FilterExist = Ac3FilterExists;
                }
                else
                {
                    Ac3FilterExists = false;
                }
                Filter3Exists = EvrPlayer.HasFilter(filter3);
                Filter4Exists = EvrPlayer.HasFilter(filter4);
                Filter5Exists = EvrPlayer.HasFilter(filter5);
            }
        }

        internal void CloseWindow()
        {
            Close();
        }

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
            if (SongLibrary.Backgrounds.Count == 0)
            {
                MessageBox.Show(NoBackgroundMessage);
                return;
            }
            try
            {
                while (nextBackground == null)
                {
                    if (Config.ShuffleBG == 0)
                    {
                        int index = random.Next(SongLibrary.BackgroundCount - 1);
                        if (CurrentSong != null)
                        {
                            while (index == CurrentSong.Index)
                            {
                                index = random.Next(SongLibrary.BackgroundCount - 1);
                            }
                        }
                        nextBackground = SongLibrary.GetBackgroundSong(index);
                        if (!File.Exists(nextBackground.FullPath))
                        {
                            nextBackground = null;
                        }
                    }
                    else
                    {
                        int fileIndex = random.Next(SongLibrary.BackgroundFiles.Count - 1);
                        if (!File.Exists(SongLibrary.BackgroundFiles[fileIndex]))
                        {
                            nextBackground = null;
                        }
                        else
                        {
                            string file = SongLibrary.BackgroundFiles[fileIndex];
                            string extension = file.Substring(file.Length - 3, 3);
                            nextBackground = new SongInfo(fileIndex, file, "", "", "", "", file, extension, "", "", 0, SourcePrimary, 0, false, 0, ")", ")", UnsetVolume, ")");
                        }
                    }
                }
                CurrentSong = nextBackground;
                ShowSongInfo();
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
    }
}
