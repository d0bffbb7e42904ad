using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MelveDex;
using MelveDex.EVRPlayer;

namespace A
{
    internal sealed partial class PlayerWindow : Window, GraphEventCallback
    {
        public double CanvasLeft
        {
            get { return (double)GetValue(myMSGLeftPositionProperty); }
            set
            {
                SetValue(myMSGLeftPositionProperty, value);
                NotifyPropertyChanged("CanvasLeft");
            }
        }
        public string myMSG
        {
            get { return (string)GetValue(myMSGProperty); }
            set
            {
                SetValue(myMSGProperty, value);
                NotifyPropertyChanged("myMSG");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { wx += value; }
            remove { wx -= value; }
        }

        public void NotifyPropertyChanged(string propertyName)
        {
            if (wx != null)
            {
                wx(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        public void CB(bool is_manualopen)
        {
            xj.Clear();
            for (int i = 0; i < xz.bfn.Count; i++)
            {
                RequesterData RD = new RequesterData(xz.bfn[i].SongNum, xz.bfn[i].Requester);
                xj.Add(RD);
            }
            aex.Children.Clear();
            MyLabel label;
            Viewbox vb;

            if (xj.Count < wu)
            {
                wt = 0;
            }

            if (wt > 0)
            {
                vb = new Viewbox();
                vb.Width = 75;
                vb.Height = 45;
                vb.Stretch = Stretch.Uniform;
                label = new MyLabel();

                label.Effect = abb;
                label.FontSize = 30;
                label.FontWeight = FontWeights.Bold;
                label.Foreground = Brushes.White;
                label.Background = new SolidColorBrush(Color.FromArgb(160, 0, 0, 0));
                label.Content = "<<";
                label.Cursor = Cursors.Hand;
                label.MouseLeftButtonDown += new MouseButtonEventHandler(label_MouseDoubleClick);
                label.MouseEnter += new MouseEventHandler(label_MouseEnter);
                label.MouseLeave += new MouseEventHandler(label_MouseLeave);

                vb.Child = label;
                aex.Children.Add(vb);
            }
            for (int i = wt; i < xj.Count && i < wt + wu; i++)
            {
                vb = new Viewbox();
                vb.Width = 105;
                vb.Height = 90;
                vb.Stretch = Stretch.Uniform;
                label = new MyLabel();
                label.Effect = abb;
                label.FontSize = 70;
                label.FontWeight = FontWeights.Bold;
                label.Foreground = Brushes.White;
                label.Background = new SolidColorBrush(Color.FromArgb(160, 0, 0, 0));
                label.Content = xj[i].SongNumber;
                label.Requester = xj[i].RequesterName;
                label.Cursor = Cursors.Hand;

                label.MouseEnter += new MouseEventHandler(label_MouseEnter);
                label.MouseLeave += new MouseEventHandler(label_MouseLeave);
                label.MouseLeftButtonDown += new MouseButtonEventHandler(label_MouseDoubleClick);
                label.ContextMenu = this.FindResource("cm") as System.Windows.Controls.ContextMenu;
                vb.Child = label;
                aex.Children.Add(vb);
            }
            if (xj.Count > wu)
            {
                if (xj.Count > wt + wu)
                {
                    vb = new Viewbox();
                    vb.Width = 75;
                    vb.Height = 45;
                    vb.Stretch = Stretch.Uniform;
                    label = new MyLabel();

                    label.FontSize = 30;
                    label.FontWeight = FontWeights.Bold;
                    label.Foreground = Brushes.White;
                    label.Background = new SolidColorBrush(Color.FromArgb(160, 0, 0, 0));
                    label.Content = ">>";
                    label.Cursor = Cursors.Hand;
                    label.MouseLeftButtonDown += new MouseButtonEventHandler(label_MouseDoubleClick);
                    label.MouseEnter += new MouseEventHandler(label_MouseEnter);
                    label.MouseLeave += new MouseEventHandler(label_MouseLeave);
                    vb.Child = label;
                    aex.Children.Add(vb);
                }
            }


            if (xj.Count == 0)
            {
                aez.Visibility = System.Windows.Visibility.Hidden;
                xl = new MyLabel();
                xm = new MyLabel();
            }
            else
            {
                vb = (Viewbox)aex.Children[0];
                xl = (MyLabel)vb.Child;
                aez.Visibility = System.Windows.Visibility.Visible;

                xz.ShowReservedList();
                refresh_size();
                xz.SaveQueue(yo);
            }
            yn = 0;

            QFB.AB(aaw, xz.bfn.Count.ToString());
            if (is_manualopen)
            {
                if (vo.Count > 0)
                {
                    string message = "";

                    xz.ShowReservedList();

                    for (int i = 0; i < xz.bfn.Count; i++)
                    {
                        message += xz.bfn[i].SongNum.ToString() + "," + xz.bfn[i].Requester.Replace(',', ' ') + ",|";
                    }

                    vo.ToList().ForEach(caratula => Insert_the_Requested_Time_Of_A_Person_Into_The_Queue(caratula, message));
                }
            }
        }

        public void label_MouseEnter(object sender, MouseEventArgs e)
        {
            MyLabel label = sender as MyLabel;
            label.Foreground = Brushes.Yellow;

            if (label.Content.ToString() != "<<" && label.Content.ToString() != ">>")
            {
                if (label.Content.ToString() != "<<")
                {
                    afl.FontSize = yp.DisplayFontSize * xi;
                    double width = (double)label.Parent.GetValue(Canvas.LeftProperty);
                    Canvas.SetLeft(afl, width);
                    MyLabel l = (MyLabel)sender;
                    SongInfo SC = xz.GetQueuedSong(int.Parse(l.Content.ToString()), l.Requester);
                    if (SC != null)
                    {
                        afl.Text = SC.Singer + "\n" + SC.SongTitle + "\n" + SC.Author + "\n" + XJ.CB(yp.Language) + "\n" + l.Requester;
                    }
                }
            }

            Cursor = Cursors.Hand;
            afl.Visibility = System.Windows.Visibility.Visible;

            e.Handled = true;
        }

        public void label_MouseLeave(object sender, MouseEventArgs e)
        {
            MyLabel label = sender as MyLabel;
            label.Foreground = Brushes.White;
            afl.Text = "";
            Cursor = Cursors.Arrow;
            afl.Visibility = System.Windows.Visibility.Hidden;
            bool focus = this.Focus();
            e.Handled = true;
        }

        public void label_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            xr = false;
            MyLabel l = (MyLabel)sender;
            string content = l.Content.ToString();
            if (content == ">>")
            {
                if (wt == 0)
                {
                    wt = wu;
                }
                else
                {
                    wt = wt + aex.Children.Count - 2;
                }
                CB(true);
                return;
            }
            if (content == "<<")
            {
                if (wt >= xj.Count - wu)
                {
                    wt -= wu;
                }
                else
                {
                    wt -= aex.Children.Count - 2;
                }
                CB(true);
                return;
            }
            QB();
            SongInfo SC = xz.GetQueuedSong(int.Parse(l.Content.ToString()), l.Requester);
            bool result = xz.bfn.Remove(SC);
            QFB.AB(aaw, xz.bfn.Count.ToString());
            yi = SC;
            if (CB(yi) < 0)
            {
                WB();
            }
        }

        internal void refresh_size()
        {
            double newscaleratio = vj / 1050.0;
            if (newscaleratio > 1.0)
            {
                double width;
                int x = 10, y = 7;

                foreach (Viewbox vb in aex.Children)
                {
                    vb.Width = 75 * newscaleratio;
                    vb.Height = 45 * newscaleratio;
                    width = (double)x * vb.Width + 10.0;
                    if (width >= this.Width - 75)
                    {
                        x = 0;
                        width = (double)x * vb.Width + 10.0;
                        y += 7;
                    }
                    Canvas.SetLeft(vb, width);
                    Canvas.SetTop(vb, 1 * y * newscaleratio);
                    x += 1;
                }
                aez.Height = 45 * newscaleratio;
                afa.Height = 45 * newscaleratio;
                aac.FontSize = 30 * newscaleratio;
                afc.Height = 45 * newscaleratio;
            }
        }

        // the names the song catalogue (MelveDex.MainWindow, its PlayerWindow) uses for the player's own members
        internal MelveDex.Config Settings { get { return yp; } }
        internal MusicState MusicState { get { return xz; } }
        internal PlaybackInfo PlaybackInfo { get { return yj; } }
        internal VIPplayer VideoPlayer { get { return wz; } }
        internal void PlaySong(SongInfo song) { if (CB(song) < 0) { WB(); } }
        internal void RefreshReservedList(bool is_manualopen) { CB(is_manualopen); }
        internal void ToggleWindowState() { UB(); }
        internal void ToggleSoundChannel() { SwapAudioChannel(); }
        internal void SendMessageText(string text) { ShowMarqueeText(text); }
        internal void NextSong() { WB(); }
        internal bool IsMuted { get { return xn; } set { xn = value; UpdateMuteButtonForeground(); } }
        internal double SavedVolume { get; set; }
        internal bool AutoVolume { get { return wz.AutoVolume; } set { wz.AutoVolume = value; } }
        internal bool VolumeChangedByUser { get { return zt; } set { zt = value; } }
        internal double SongLength { get { return yc / 1000.0; } }
        internal bool IsPlayingFromReserved { get { return xr; } set { xr = value; } }
        internal OutlinedText SongCountText { get { return aaw; } }
        internal List<SongInfo> SongQueue { get { return xz.bfn; } }
        internal ImageBrush BackgroundImageBrush { get { return yy; } }
        internal object BackgroundVideo { get { return zb; } }
        internal ContextMenu MainContextMenu { get { return abt; } }
        internal ImageSource ServiceImage { get { return uy; } }
        internal ImageSource ScoreImage { get { return uz; } }
        internal string AudioChannelName { get { return zk; } }
        internal SongFile Lyrics { get { return xo; } }
        internal int LyricLineIndex { get { return ws; } set { ws = value; } }
        internal bool LyricUpdated { get { return yv; } set { yv = value; } }
        internal bool LyricRedraw { get { return yw; } set { yw = value; } }
        internal bool ResetLyrics { get { return wr; } set { wr = value; } }
        // the player's keys are off while its window is not active (un); the catalogue's search box takes them too
        internal bool IsSearchBoxFocused { get { return !un; } set { un = !value; } }
        internal int ActivePlayer { get; set; }
        internal void ShowEqualizer() { Effect_Click(this, null); }
        internal void ShowSettings() { LocationSetting_Click(this, null); }
        internal void VideoLocation(object sender, RoutedEventArgs e) { LocationSetting_Click(sender, e); }
        internal void AddCurrentToFavorites() { xz.AddFavorite(yi.SongNum); }

        // the song played before this one (MusicState.PlayedSongs: the songs played, the last one first)
        internal void PreviousSong()
        {
            if (xz.PlayedSongs.Count > 1)
            {
                yi = xz.GetSong(xz.PlayedSongs[1]);
                PlaySong(yi);
            }
        }

        // karaoke mode = a background picture behind the lyrics, video mode = a background video
        internal void SwitchPlayerMode()
        {
            if (xa == BackGround.Video)
            {
                ImageRotateTime_Tick(this, EventArgs.Empty);
            }
            else if (xz.BackgroundFiles.Count > 0)
            {
                BeginOpenFile(xz.BackgroundFiles[vb.Next(xz.BackgroundFiles.Count)]);
            }
        }
    }
}
