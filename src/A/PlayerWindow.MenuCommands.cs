using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Security.Cryptography;
using DirectShowLib;
using MediaFoundation.EVR;
using MelveDex;
using MelveDex.EVRPlayer;

namespace A
{
    /// <summary>
    /// Background.xaml 的互動邏輯
    /// </summary>
    internal sealed partial class PlayerWindow : Window, GraphEventCallback
    {
        
        #region "Menu Event"

        private void P1_Click_1(object sender, RoutedEventArgs e)
        {
            var ss1 = sender as MenuItem;
            foreach (MenuItem children1 in aci.Items)
            {
                children1.IsChecked = false;
            }

            ss1.IsChecked = true;

            switch (ss1.Name)
            {
                case MenuItemNames.ProgressiveScan:
                    yp.ScanPattern = MenuItemNames.ProgressiveScanStr;
                    break;
                case MenuItemNames.ProgressiveTopLine:
                    yp.ScanPattern = MenuItemNames.ProgressiveTopLineStr;
                    break;
                case MenuItemNames.ProgressiveBottomLine:
                    yp.ScanPattern = MenuItemNames.ProgressiveBottomLineStr;
                    break;
                case MenuItemNames.ProgressiveOddLines:
                    yp.ScanPattern = MenuItemNames.ProgressiveOddLinesStr;
                    break;
                case MenuItemNames.ProgressiveEvenLines:
                    yp.ScanPattern = MenuItemNames.ProgressiveEvenLinesStr;
                    break;
                case MenuItemNames.InterlacedScan:
                    yp.ScanPattern = MenuItemNames.InterlacedScanStr;
                    break;
                case MenuItemNames.InterlacedTopLine:
                    yp.ScanPattern = MenuItemNames.InterlacedTopLineStr;
                    break;
                case MenuItemNames.InterlacedBottomLine:
                    yp.ScanPattern = MenuItemNames.InterlacedBottomLineStr;
                    break;
                case MenuItemNames.InterlacedOddLines:
                    yp.ScanPattern = MenuItemNames.InterlacedOddLinesStr;
                    break;
                case MenuItemNames.InterlacedEvenLines:
                    yp.ScanPattern = MenuItemNames.InterlacedEvenLinesStr;
                    break;
                case MenuItemNames.FieldedScan:
                    yp.ScanPattern = MenuItemNames.FieldedScanStr;
                    break;
                case MenuItemNames.FieldedTopLine:
                    yp.ScanPattern = MenuItemNames.FieldedTopLineStr;
                    break;
                case MenuItemNames.FieldedBottomLine:
                    yp.ScanPattern = MenuItemNames.FieldedBottomLineStr;
                    break;
                case MenuItemNames.FieldedOddLines:
                    yp.ScanPattern = MenuItemNames.FieldedOddLinesStr;
                    break;
                case MenuItemNames.FieldedEvenLines:
                    yp.ScanPattern = MenuItemNames.FieldedEvenLinesStr;
                    break;
            }
        }

        private void AudioDevices_Click(object sender, RoutedEventArgs e)
        {
            AudioSettingsWindow bfz = new AudioSettingsWindow();
            bfz.Show();
        }



        private void Topmost_Check(object sender, RoutedEventArgs e)
        {
            Topmost = true;
        }

        private void Topmost_Uncheck(object sender, RoutedEventArgs e)
        {
            Topmost = false;
        }

        private void DisableShuffle_Check(object sender, RoutedEventArgs e)
        {
            ue = true;
        }

        private void DisableShuffle_Uncheck(object sender, RoutedEventArgs e)
        {
            ue = false;
        }

        internal void GetMySongList_Click(object sender, RoutedEventArgs e)
        {
            BeginGetMySongList();
        }

        internal void GetLyrics_Click(object sender, RoutedEventArgs e)
        {
            TC();
        }

        internal void GetOnlineSongs_Click(object sender, RoutedEventArgs e)
        {
            BeginGetOnlineSongs();
        }

        internal void Video_AspectRatio(object sender, RoutedEventArgs e)
        {
            MenuItem source = sender as MenuItem;
            switch (source.Name)
            {
                case MenuItemNames.Letter:
                    if (yj.Source.ToString() == MenuTexts.Playing)
                    {
                        wz.AspectRatioMode = MFVideoAspectRatioMode.PreservePixel;
                    }
                    yp.AspectRatio = MFVideoAspectRatioMode.PreservePixel;
                    break;
                case MenuItemNames.Pillar:
                    if (yj.Source.ToString() == MenuTexts.Playing)
                    {
                        wz.AspectRatioMode = MFVideoAspectRatioMode.NonLinearStretch;
                    }
                    yp.AspectRatio = MFVideoAspectRatioMode.NonLinearStretch;
                    break;
                case MenuItemNames.Full:
                    if (yj.Source.ToString() == MenuTexts.Playing)
                    {
                        wz.AspectRatioMode = MFVideoAspectRatioMode.PreservePicture;
                    }
                    yp.AspectRatio = MFVideoAspectRatioMode.PreservePicture;
                    break;
            }
            wz.InitialAspectRatio = yp.AspectRatio;
            CB(new StretchEventArgs { stretch = yp.AspectRatio == MFVideoAspectRatioMode.PreservePixel ? System.Windows.Media.Stretch.None : yp.AspectRatio == MFVideoAspectRatioMode.NonLinearStretch ? System.Windows.Media.Stretch.UniformToFill : System.Windows.Media.Stretch.Uniform });
            foreach (MenuItem children1 in aea.Items)
                if (children1.Name == source.Name)
                    children1.IsChecked = true;
        }

        internal void Screen_SendToMonitor(object sender, RoutedEventArgs e)
        {
            var aafv = sender as MenuItem;
            var index = int.Parse(aafv.Name.ToString().Last().ToString()) - 1;
            System.Drawing.Point fbe = new System.Drawing.Point(System.Windows.Forms.Screen.AllScreens[index].Bounds.Location.X,
            System.Windows.Forms.Screen.AllScreens[index].Bounds.Location.Y);
            System.Drawing.Size bfa = new System.Drawing.Size(System.Windows.Forms.Screen.AllScreens[index].Bounds.Size.Width,
                System.Windows.Forms.Screen.AllScreens[index].Bounds.Size.Height);

            if (WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Normal;
                Left = fbe.X;
                Top = fbe.Y;
                tx = index;
                UB();
            }
            else
            {
                Left = Math.Max(fbe.X + (bfa.Width - this.Width) / (2), fbe.X);
                Top = Math.Max(fbe.Y + (bfa.Height - this.Height) / (2), fbe.Y);
                if (this.Width > bfa.Width)
                {
                    UB();
                }
            }
        }

        private void DisplayScreenInfos()
        {
            int i, ubound;
            var fbs = System.Windows.Forms.Screen.AllScreens;
            ubound = fbs.GetUpperBound(0);
            for (i = 0; i <= ubound; i += 1)
            {
                MenuItem menuitem = new MenuItem();
                menuitem.Name = MenuTexts.ScreenItemPrefix + (i + 1).ToString();
                if (fbs[i].Primary)
                {
                    menuitem.Header = MenuTexts.PrimaryScreen;
                    tx = i;
                }
                else
                {
                    menuitem.Header = MenuTexts.SecondaryScreen;
                }
                menuitem.Click += new RoutedEventHandler(Screen_SendToMonitor);
                int idx = ace.Items.Add(menuitem);
            }
        }

        private void ListWebcams()
        {
            int i, ubound;
            ubound = zn.Length;
            i = 0; if (i < ubound)
                do
                {
                    string value = zn[i].Name;
                    MenuItem metuitem = new MenuItem();
                    metuitem.Name = MenuTexts.WebcamItemPrefix + (i + 1);
                    metuitem.Header = value;
                    metuitem.IsCheckable = true;
                    metuitem.Checked += new RoutedEventHandler(SelectWebcam);
                    int idx = adx.Items.Add(metuitem);
                    i++;
                }
                while (i < ubound);
        }

        internal void Minimize(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
            e.Handled = true;
        }

        

        private void OpenSongLists()
        {
            var adg = this.Dispatcher.BeginInvoke(new ThreadStart(OpenSongCatalog), DispatcherPriority.Normal, new object[] { });
        }

        private void Exit(object sender, RoutedEventArgs e)
        {
            var Dispatcher = this.Dispatcher.BeginInvoke(new Action(ExitFromMenu), new object[] { });
        }

        private void SongLists(object sender, RoutedEventArgs e)
        {
            OpenSongLists();
        }

        internal void Play_resered(object sender, RoutedEventArgs e)
        {
            if (yj.Source.ToString() == MenuTexts.Playing)
            {
                wz.no();
            }
            else if (xj.Count > 0)
            {
                try
                {
                    SongInfo pz = xz.bfn[0];
                    if (CB(pz) == -1)
                    {
                        XB();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
            else if (yj.Source.ToString() == MenuTexts.Paused)
            {
                wz.bao();
            }
            e.Handled = true;
        }

        internal void SelectWebcam(object sender, RoutedEventArgs e)
        {
            var ss1 = sender as MenuItem;
            var index = int.Parse(ss1.Name.Last().ToString()) - 1;

            if (zb.IsInitialized)
            {
                zb.Stop();
            }
            if (xy.IsEnabled)
            {
                xy.Stop();
            }
            if (wz.WC_IsRunning)
            {
                TY.CB(wz);
                wz.MediaTypeStrings.Clear();
                wz.MediaTypes.Clear();
                wz.PreferMediaType = -1;
            }
            if (zn.Length > 0)
            {
                wz.deviceMoniker = zn[index].Mon;
                yp.BackGroundFile = ss1.Header.ToString() + MenuTexts.Backslash;
                xa = BackGround.WebCam;
                wz.BG_IsWebCam = true;
                wz.Visibility = Visibility.Visible;

                tz.Start();
            }
            else
            {
                MessageBoxResult bfy = MessageBox.Show(MenuTexts.NoWebcamFound);
            }
        }

        private void SelectWebCam(string deviceName)
        {
            if (wz.WC_IsRunning)
            {
                TY.CB(wz);
            }
            if (zn.Length > 0)
            {
                if (yy != null)
                {
                    yy = null;
                }
                System.Runtime.InteropServices.ComTypes.IMoniker moniker = null;
                DsDevice device;
                DsDevice[] devices = zn;
                Int32 i = 0;
                while (i < devices.Length)
                {

                    device = devices[i];

                    if (device.Name == deviceName)
                    {
                        moniker = device.Mon;
                    }

                    i += 1;
                }
                wz.deviceMoniker = moniker;
                wz.BG_IsWebCam = true;
                xa = BackGround.WebCam;
                tz.Start();
            }
        }

        internal void Select_backGround(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog bfx = new System.Windows.Forms.OpenFileDialog();
            bfx.Filter = MenuTexts.BackgroundFilter; if (bfx.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                wz.Visibility = Visibility.Visible; BeginOpenFile(bfx.FileName);
                yp.BackGroundFile = bfx.FileName;
            }
        }

        private void BeginOpenFile(string bph)
        {
            var aer = this.Dispatcher.BeginInvoke(new Action(() =>
            {
                OpenBackground(bph);
            }), new object[] { });
        }

        internal void Filter_Click(object sender, RoutedEventArgs e)
        {
        }

        private void EnableRecording()
        {
            yp.EnableAudioRecord = 1;
            if (wz != null)
            {
                StartPlayerRecording.Run(wz);
            }

            UpdateRecordButtonForeground();
        }

        internal void RecordOption_Checked(object sender, RoutedEventArgs e)
        {
            EnableRecording();
            e.Handled = true;
        }

        private void DisableRecording()
        {
            if (yj.Source.ToString() == MenuTexts.Playing)
            {
                if (yp.EnableAudioRecord == 1)
                {
                    StopPlayerRecording.Run(wz);
                }
            }
            yp.EnableAudioRecord = 0;
            UpdateRecordButtonForeground();
        }

        internal void RecordOption_Unchecked(object sender, RoutedEventArgs e)
        {
            DisableRecording();
            e.Handled = true;
        }

        private void SongCatalog_Closed(object sender, EventArgs e)
        {
            yp.SaveConfig(yo);
            xq = null;
            if (this.Visibility == Visibility.Hidden)
            {
                this.Visibility = Visibility.Visible;
            }
        }

        internal void DefaultAudioTrack(object sender, RoutedEventArgs e)
        {
            var ss1 = sender as MenuItem;
            yp.AudioTrack = ss1.Name == MenuItemNames.Right ? VO.AB(9899) : VO.AB(7203);
            if (ss1.Name == MenuItemNames.Right)
            {
                ael.IsChecked = true;
                if (yj.Source.ToString() == MenuTexts.Playing)
                {
                    zk = VO.AB(9899);
                    IZ.CB(wz, zk);
                }
            }
            else if (ss1.Name == MenuItemNames.Left)
            {
                aek.IsChecked = true;
                if (yj.Source.ToString() == MenuTexts.Playing)
                {
                    zk = VO.AB(7203);
                    IZ.CB(wz, zk);
                }
            }
        }

        internal void ShufflePlay_Click(object sender, RoutedEventArgs e)
        {
            PlayRandomBackground();
        }
        internal void MiniLists(object sender, RoutedEventArgs e)
        {
            afr.Visibility = Visibility.Hidden;
        }

        internal void Member_Login(object sender, RoutedEventArgs e)
        {
            LoginMySQL(this.Name);
        }

        internal void UploadSongList_Click(object sender, RoutedEventArgs e)
        {

            YJ bfz = new YJ();
            if (null == xq)
            {
                bfz.Owner = this;
            }
            else
            {
                bfz.Owner = xq;
            }

            var result = bfz.ShowDialog();
            bfz = null;

        }

        internal void SetRecordLocation(object sender, RoutedEventArgs e)
        {
            FileBrowser bfz = new FileBrowser();
            System.Windows.Forms.DialogResult r = bfz.ShowFolderDialog();
            if (r != System.Windows.Forms.DialogResult.OK)
                return;
            var su1 = bfz.GetSelectedFolder();
            var RecordingFolder = su1 + MenuTexts.Backslash;
            yp.RecordingLocation = RecordingFolder;
            yp.SaveConfig(yo);
        }

        internal void LoginMySQL(string username)
        {
            Action act_login;
            act_login = new Action(LD);

            ub = new IK();
            if (xq == null)
            {
                ub.Owner = this;
            }
            else
            {
                ub.Owner = xq;
            }
            ub.Closed += new EventHandler(LoginForm_Closed);

            var result = ub.ShowDialog();
            if (ub.DialogResult != null)
            {
                if ((bool)ub.DialogResult == true)
                {
                    System.Windows.MessageBoxResult do12more = MessageBox.Show(ub.LoginStatus);
                }
                else
                {
                    if (ub.DialogResult != null)
                    {
                        if ((bool)ub.DialogResult == false)
                        {
                            ty += 1;
                            if (ty > 2)
                            {
                                System.Windows.MessageBoxResult do2more = MessageBox.Show(MenuTexts.LoginFailedThreeTimes);
                                var write = this.Dispatcher.BeginInvoke(act_login,
                                      new object[] { });
                            }
                            else
                            {
                                System.Windows.MessageBoxResult do4more = MessageBox.Show(ub.LoginStatus);
                            }
                        }
                    }
                }
            }



            ub = null;
        }

        private void LoginForm_Closed(object sender, EventArgs e)
        {
            if (ub.DialogResult != null)
            {
                un = (bool)ub.DialogResult;
            }
        }

        internal string ComputeHash(string source)
        {
            if (string.IsNullOrWhiteSpace(source))
            {
                return string.Empty;
            }

            byte[] fpo = Encoding.UTF8.GetBytes(source);
            byte[] hash = MD5.Create().ComputeHash(fpo);

            return Convert.ToBase64String(hash);
        }

        internal void SwappedTrack_Click(object sender, RoutedEventArgs e)
        {
            SwapedTrack();
        }
        internal void SwapedTrack()
        {
            if (yj.Source.ToString() == MenuTexts.Playing)
            {
                zk = SGB.AB(wz);
                wz.IsSwap = xz.ToggleSwapped(xz.PlayedSongs[0]);
                if (wz.IsSwap == true)
                {
                    afl.FontSize = yp.DisplayFontSize;
                    afl.Text = MenuTexts.SwappedTrack + xz.PlayedSongs[0];
                    afl.Visibility = Visibility.Visible;
                    afi.UpdateLayout();
                    xs.Interval = TimeSpan.FromSeconds(1.5);
                    xs.Start();
                }
                else
                {
                    afl.FontSize = yp.DisplayFontSize;
                    afl.Text = MenuTexts.NormalTrack + xz.PlayedSongs[0];
                    afl.Visibility = Visibility.Visible;
                    afi.UpdateLayout();
                    xs.Interval = TimeSpan.FromSeconds(1.5);
                    xs.Start();
                }

                IZ.CB(wz, zk);
            }
        }

        internal void ResolutionsTimer_Tick(object sender, EventArgs e)
        {

            if (wz.MediaTypeStrings != null && wz.MediaTypeStrings.Count > 0)
            {
                tz.Stop();
                ady.Items.Clear();
                foreach (var item in wz.MediaTypeStrings)
                {
                    MenuItem menuitem = new MenuItem();
                    menuitem.Name = MenuTexts.ResolutionItemPrefix + (wz.MediaTypeStrings.IndexOf(item) + 1).ToString();
                    menuitem.Header = item;
                    menuitem.IsCheckable = true;
                    menuitem.Click += new RoutedEventHandler(SelectResolution);
                    ady.Items.Add(menuitem);
                    if (wz.MediaTypeStrings.IndexOf(item) == wz.PreferMediaType)
                    {
                        menuitem.IsChecked = true;
                    }
                }
            }
        }

        internal void SelectResolution(object sender, RoutedEventArgs e)
        {
            var menuitem2 = sender as MenuItem;
            e.Handled = true;
            var Dispatcher2 = this.Dispatcher.BeginInvoke(new Action(new MediaTypeChoice { owner = this, clickedItem = menuitem2 }.AB), new object[] { });
        }

        internal void RestartWebCamTimer_Tick(object sender, EventArgs e)
        {
            var RestartWebCamDispatcher = this.Dispatcher.BeginInvoke(new Action(RestartWebCam), new object[] { });
        }

        internal void ChooseAudioDecoder(object sender, RoutedEventArgs e)
        {

            MenuItem ss1 = sender as MenuItem;
            switch (ss1.Name.ToString())
            {
                case MenuItemNames.Auto:
                    yp.PreferAudioDecoder = AudioDecoder.Auto;
                    wz.PreferAudioDecoder = AudioDecoder.Auto;
                    break;
                case MenuItemNames.H264:
                    yp.PreferAudioDecoder = AudioDecoder.H264;
                    wz.PreferAudioDecoder = AudioDecoder.H264;
                    break;
                case MenuItemNames.H265:
                    yp.PreferAudioDecoder = AudioDecoder.H265;
                    wz.PreferAudioDecoder = AudioDecoder.H265;
                    break;
            }

            ss1.IsChecked = true;


            foreach (MenuItem children1 in aem.Items)
                if (children1.Name == ss1.Name)
                    children1.IsChecked = true;

        }

        internal void ChooseSplitterVOB(object sender, RoutedEventArgs e)
        {

            MenuItem children = sender as MenuItem;
            yp.VOBSPLITTER = children.Header.ToString();
            children.IsChecked = true;

            MenuItem item;
            foreach (object obj2 in this.acg.Items)
            {
                item = (MenuItem)obj2;
                if (item.Header.ToString() == yp.VOBSPLITTER)
                {
                    item.IsChecked = true;
                }
            }
        }

        internal void ChooseSplitterMKV(object sender, RoutedEventArgs e)
        {
            MenuItem children = sender as MenuItem;
            yp.MKVSPLITTER = children.Header.ToString();
            children.IsChecked = true;
            MenuItem item;
            foreach (object obj2 in this.ach.Items)
            {
                item = (MenuItem)obj2;
                if (item.Header.ToString() == yp.MKVSPLITTER)
                {
                    item.IsChecked = true;
                }
            }
        }

        internal void TurnClapOnOff(object sender, RoutedEventArgs e)
        {
            if(acv.IsChecked == true)
            {
                acv.IsChecked = false;
                yp.ClapOff = 0;
            }
            else
            {
                acv.IsChecked = true;
                yp.ClapOff = 1;
            }
            
            e.Handled = true;
        }

        internal void ImageRotateTime_Tick(object sender, EventArgs e)
        {
            string bph = string.Empty;

            if (xz.BackgroundImages.Count > 0)
            {
                bph = xz.BackgroundImages[aba++];

                BeginOpenFile(bph);
                if (aba >= xz.BackgroundImages.Count)
                {
                    aba = 0;
                }
            }
        }

        private void LB()
        {
            string bph = string.Empty;

            if (xz.BackgroundFiles.Count > 0)
            {
                int i = 0;
                if (xz.BackgroundFiles.Count > 1)
                {
                    i = vb.Next(xz.BackgroundFiles.Count);
                    bph = xz.BackgroundFiles[i];
                    zb.Source = new Uri(bph);
                    zb.LoadedBehavior = System.Windows.Controls.MediaState.Manual;
                    zb.Play();
                    zb.Volume = 0.01;
                }
                else
                {
                    zb.Stop();
                    zb.Play();
                    zb.Volume = 0.01;
                    xy.Interval = TimeSpan.FromMilliseconds(yd);
                    xy.Start();
                }
            }
        }

        // full screen on the window's screen, or back to its size (ToggleFullScreen); the video follows the new size (WM_SIZE sets vj/vk)
        internal void UB()
        {
            ToggleFullScreen();
            PB(vj, vk);
        }

        // opens a background: a webcam kept by name (SelectWebcam stores it with MenuTexts.Backslash), else the file BackgroundOpener shows
        private void OpenBackground(string bph)
        {
            if (bph.EndsWith(MenuTexts.Backslash))
            {
                SelectWebCam(bph.Substring(0, bph.Length - MenuTexts.Backslash.Length));
                return;
            }
            new BackgroundOpener { bpg = this, bph = bph }.AB();
        }

        // a VCD track chosen as background: the disc folder (MPEGAV) of the .dat file, looped behind the lyrics as a background video
        private void PlayVcdBackground(string folder)
        {
            foreach (System.IO.DriveInfo drive in System.IO.DriveInfo.GetDrives())
            {
                string path = System.IO.Path.Combine(drive.Name, folder);
                if (!drive.IsReady || !System.IO.Directory.Exists(path))
                {
                    continue;
                }
                string[] tracks = System.IO.Directory.GetFiles(path, "*.dat");
                if (tracks.Length == 0)
                {
                    continue;
                }
                if (yz == null)
                {
                    yz = new System.Windows.Media.VisualBrush();
                }
                zb.Source = new Uri(tracks[0]);
                zb.LoadedBehavior = MediaState.Manual;
                zb.Play();
                zb.Volume = 0.0;
                yz.Visual = zb;
                ze = false;
                aet.Background = yz;
                xa = BackGround.Video;
                CB(MGB.AB(BackGround.Video));
                xb = xa;
                wz.BG_IsWebCam = false;
                return;
            }
        }

        // the decoders and splitters the player finds: Loaded adds a menu item for each, CreatePlayer's flags follow
        private void FC()
        {
            CheckFilters();
            wz.FFdshowAudioExist = vf;
            wz.LAVAudioDecoderExist = ve;
        }

        // the rotate-time items: Header = seconds between background images, 0 = no rotation
        private void RotateTime_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            yp.RotateTime = int.Parse(item.Header.ToString());
            foreach (MenuItem children1 in acx.Items)
            {
                children1.IsChecked = children1 == item;
            }
            ua.Stop();
            if (yp.RotateTime > 0)
            {
                ua.Interval = TimeSpan.FromSeconds(yp.RotateTime);
                ua.Start();
            }
        }

        #endregion
    }

}
