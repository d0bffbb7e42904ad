/*
 * Handles the player window's commands: it opens or refocuses the song catalog window, closes the
 * window, restarts the webcam, starts a song, schedules the next one, loops the background video,
 * runs a periodic playback update, swaps the audio channel and shuts down. StartPlaying and
 * UpdatePlayback share state. ze marks that the background video is running, yf holds its paused
 * position, and uw counts end-of-song ticks. Several small methods send one value to a websocket
 * client. CloseAndCleanUp detaches handlers and saves state, and then ends the application.
 */
namespace A {
    using Fleck;
    using MelveDex;
    using MelveDex.EVRPlayer;
    using NAudio.Wave;
    using System;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using E = MelveDex.EVRPlayer.VIPplayer.PlayerState;
    
    
    internal sealed partial class PlayerWindow : System.Windows.Window, GraphEventCallback {
        
        /// <summary>
        /// Only one catalog window is kept in xq. A later request only tries to focus it. The
        /// Closed handler is attached before Show, so every close of that window is observed.
        /// </summary>
        private void OpenSongCatalog() {
            if ((xq == null)) {
                xq = new MelveDex.MainWindow();
                xq.Closed += this.SongCatalog_Closed;
                xq.Show();
            }
            else {
                bool focused = xq.Focus();
            }
        }
        
        /// <summary>
        /// Closing the window is the shared exit path, and ExitFromMenu and LD both route here.
        /// </summary>
        internal void GC() {
            this.Close();
        }
        
        private void ExitFromMenu() {
            this.GC();
        }
        
        private void LD() {
            this.GC();
        }
        
        private void RestartWebCam() {
            // aag, whose Tick is RestartWebCamTimer_Tick, is stopped before the restart so it does
            // not fire again during it.
            aag.Stop();
            RestartPlayerWebCam.Run(wz);
        }
        
        private void ND() {
            StartRemoteServer();
        }
        
        private void StartPlaying() {
            // xw is the wait timer armed by WaitForNextSong, and stopping it first ends any
            // pending wait before playback begins.
            xw.Stop();
            if ((this.Cursor == System.Windows.Input.Cursors.Wait)) {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
            InitializePlayback();
            // When uh is set, the branch below skips beat tracking and lyrics, resumes the
            // background and calls PlayRandomSongAndShowScore. WaitForNextSong also calls
            // EndRandomMode for the same flag.
            if ((uh == false)) {
                StartBeatTracking();
                if ((yp.EnableAudioRecord == 1)) {
                    StartPlayerRecording.Run(wz);
                }
                // The video surface is shown only if all four checks on yi pass. Otherwise the
                // song's lines are drawn over the resumed background.
                if (((YVB.AB(NGB.AB(yi), VO.AB(10078)) == true) 
                            && ((YVB.AB(NGB.AB(yi), VO.AB(14330)) == true) 
                            && ((YVB.AB(NGB.AB(yi), VO.AB(10100)) == true) && (YVB.AB(NGB.AB(yi), VO.AB(10087)) == true))))) {
                    wz.Visibility = Visibility.Visible;
                    if ((ze == true)) {
                        // The background video's position is kept in yf so that the resume code
                        // below can seek back to it.
                        yf = ((long)(zb.Position.TotalMilliseconds));
                        zb.Stop();
                        xy.Stop();
                        xy.Interval = TimeSpan.FromMilliseconds(((double)(yf)));
                        ze = false;
                    }
                    aet.Background = System.Windows.Media.Brushes.Black;
                    if (yp.EnableSmallVideo) {
                        this.CB(MGB.AB(MelveDex.BackGround.Image));
                        xb = MelveDex.BackGround.Video;
                    }
                }
                else {
                    // This resumes only if a background is loaded in yz and the video is not
                    // already running. It seeks to yf and sets ze again.
                    if (((yz != null) 
                                && (ze == false))) {
                        aet.Background = yz;
                        zb.Position = TimeSpan.FromMilliseconds(((double)(yf)));
                        zb.Play();
                        xy.Start();
                        ze = true;
                    }
                    DisplaySongFileLines();
                }
            }
            else {
                // This is the same resume as in the other branch, done before the random song
                // starts.
                if (((yz != null) 
                            && (ze == false))) {
                    aet.Background = yz;
                    zb.Position = TimeSpan.FromMilliseconds(((double)(yf)));
                    zb.Play();
                    xy.Start();
                    ze = true;
                }
                PlayRandomSongAndShowScore();
            }
            // uw restarts at 2. UpdatePlayback then needs four ticks near the end (3, 4, 5, 6)
            // before uw exceeds 5 and end handling runs.
            uw = 2;
            StartPlayback.Run(wz);
            xv.Start();
            ApplySingerKey();
            wz.AspectRatioMode = yp.AspectRatio;
            if ((agg.IsEnabled == false)) {
                agg.IsEnabled = true;
            }
        }
        
        private void WaitForNextSong() {
            if ((uh == false)) {
                ShowSongInfo();
                // The wait is yp.WaitTime seconds but at least 3 s. For example, WaitTime 10 gives
                // 10 s, while 2 or 3 gives 3000 ms.
                if ((yp.WaitTime > 3)) {
                    xw.Interval = TimeSpan.FromSeconds(((double)(yp.WaitTime)));
                }
                else {
                    xw.Interval = TimeSpan.FromMilliseconds(3000);
                }
                xw.Start();
            }
            else {
                EndRandomMode();
            }
        }
        
        private void LoopBackgroundVideo() {
            // This acts only while the background video runs. With more than one background file
            // it hands off to LB. With one file it replays from the start and rearms xy for yd
            // milliseconds.
            if ((ze == true)) {
                if ((xz.BackgroundFiles.Count > 1)) {
                    LB();
                    return;
                }
                zb.Stop();
                zb.Play();
                xy.Interval = TimeSpan.FromMilliseconds(yd);
                xy.Start();
            }
        }
        
        private void UpdatePlayback() {
            // Nothing runs until yi is set. uj is the player's current position, and ye is what
            // remains of yc.
            if ((yi != null)) {
                uj = PlayerPosition.Of(wz);
                ye = (yc - uj);
                // All per-tick work depends on the check of yj with key 15099. VGB.AB is applied
                // to yj with that same key once the end is reached.
                if ((YVB.AB(JGB.AB(yj), VO.AB(15099)) == true)) {
                    if ((uh == false)) {
                        if (((RTB.AB(NGB.AB(yi), VO.AB(10078)) == true) 
                                    || ((RTB.AB(NGB.AB(yi), VO.AB(10100)) == true) 
                                    || (RTB.AB(NGB.AB(yi), VO.AB(10087)) == true)))) {
                            this.UpdateSongFileLines(uj);
                        }
                        else {
                            if ((RTB.AB(NGB.AB(yi), VO.AB(14330)) == true)) {
                                this.UpdateText(uj);
                            }
                        }
                    }
                    // The yc > 0 guard prevents a division by zero. The slider uses a 0 to 1000
                    // scale of 1000 * uj / yc, so uj 30000 of yc 120000 gives 250. It is left
                    // alone while the player is Stopped, and the catalog's EngineSlider mirrors it
                    // when that window is open.
                    if ((yc > 0)) {
                        if (((afy.Value != ((1000 * uj) 
                                        / yc)) 
                                    && (wz.m_state != E.Stopped))) {
                            afy.Value = ((double)(((1000 * uj) / yc)));
                            if ((xq != null)) {
                                xq.EngineSlider.Value = ((double)(((1000 * uj) / yc)));
                            }
                        }
                        // Each tick within 200 of yc raises uw. Starting from 2, the fourth such
                        // tick makes it 6, so one position reading alone does not end the song. WB
                        // runs only if PlayNextSong is on.
                        if ((uj >= (yc - 200))) {
                            uw = (uw + 1);
                            if ((uw > 5)) {
                                VGB.AB(yj, VO.AB(15099));
                                if ((yp.PlayNextSong == true)) {
                                    WB();
                                }
                            }
                        }
                    }
                    if (((un == true) 
                                || (xq != null))) {
                        // Next-song info shows only inside four fixed position windows, each
                        // exclusive at both ends: 7800 to 8000, 12450 to 12650, 18450 to 18800 and
                        // 23700 to 23900. It also needs un to be set or the catalog window to be
                        // open.
                        if ((((((uj > 7800) 
                                        && (uj < 8000)) || ((uj > 12450) 
                                        && (uj < 12650))) || ((uj > 18450) 
                                        && (uj < 18800))) || ((uj > 23700) 
                                        && (uj < 23900)))) {
                            this.ShowNextSongInfo();
                        }
                    }
                    if ((afx.IsVisible == true)) {
                        // The colour bands are: up to 0.1 uses ur, above 0.1 up to 0.3 uses us,
                        // and anything higher uses ut. The bar shows volume times 100, so 0.5
                        // shows 50, and it is not updated at 3.16 or above.
                        if ((wz.CurrentVolume <= 0.1D)) {
                            agl.Foreground = ur;
                        }
                        else {
                            if (((wz.CurrentVolume > 0.1D) 
                                        && (wz.CurrentVolume <= 0.3D))) {
                                agl.Foreground = us;
                            }
                            else {
                                agl.Foreground = ut;
                            }
                        }
                        if ((wz.CurrentVolume < 3.16D)) {
                            agl.Value = ((wz.CurrentVolume * 100));
                        }
                    }
                    if ((yp.EnableNotes == true)) {
                        if ((wz.Music1Note != null)) {
                            // Music1Note is split on spaces and the second token is kept, so the
                            // text needs at least one space. While we is false, each distinct
                            // token is added to wd only once.
                            this.vu = wz.Music1Note.Split(new char[] { ' ' })[1];
                            afe.Text = wz.Music1Note;
                            if ((we == false)) {
                                if ((wd.Contains(vu) == false)) {
                                    wd.Add(vu);
                                }
                            }
                        }
                        // The mic note and score are refreshed only when a mic note is present.
                        if ((wz.MicNote != null)) {
                            aff.Text = wz.MicNote;
                            afg.Text = wz.Score.ToString();
                        }
                    }
                }
            }
        }
        
        private void EB(IWebSocketConnection client) {
            // Sends yp.Volume, put into a fixed text template, to the one client given.
            client.Send(XYB.AB(VO.AB(20695), yp.Volume));
        }
        
        private void CloseAndCleanUp() {
            // Order matters. Timer and player handlers are detached first so they cannot run
            // during teardown. Queue and catalog are saved before DisposeCatalog, and presets are
            // saved before DisposePlayer.
            tz.Tick -= ResolutionsTimer_Tick;
            ua.Tick -= ImageRotateTime_Tick;
            aae.Tick -= CPUTimer_Tick;
            aaf.Tick -= hideMouse_Tick;
            aah.Tick -= ScoreTimer_Tick;
            xv.Tick -= this.PlayTimer_Tick;
            aag.Tick -= RestartWebCamTimer_Tick;
            aad.Tick -= SearchLabelTimeout_Tick;
            xu.Tick -= Timeout_Tick;
            xs.Tick -= InfoTimeout_Tick;
            xt.Tick -= MSGTimeout_Tick;
            xw.Tick -= WaitToPlay_Tick;
            zb.MediaOpened -= BackgroundFilePlayer_MediaOpened;
            wz.MouseLeftButtonDown -= kPlayer_MouseLeftButtonDown;
            RemoveMicVolumeHandler.Run(wz, new EventHandler<VolumeEventArgs>(k_player_Mic1VolumeChanged));
            RemovePlayStartedHandler.Run(wz, new PlayerEventHandler(k_player_PlayStarted));
            xy.Tick -= BGMedia_Tick;
            if ((xq != null)) {
                xq.Close();
            }
            SaveSettings.Run(yp, yo);
            abd.Save(yo);
            ui = false;
            xz.SaveQueue(yo);
            // These sleeps block the calling thread for 3 s and then 1 s between the saves.
            Thread.Sleep(3000);
            xz.SaveCatalog();
            Thread.Sleep(1000);
            vl = null;
            DisposeCatalog.Run(xz);
            zl = null;
            zm = null;
            zn = null;
            yx = null;
            if ((yz != null)) {
                zb.Stop();
                zb = null;
                yz = null;
            }
            xy.Stop();
            xy = null;
            yy = null;
            za = null;
            rawKeyboard = null;
            xk = null;
            xs = null;
            xu = null;
            xv = null;
            xj = null;
            xo = null;
            xp = null;
            // The hook xf is removed from xe before xe is disposed.
            xe.RemoveHook(xf);
            xe.Dispose();
            int index = 0;
            // Each preset in wz.pl is saved while the player still exists, because DisposePlayer
            // follows.
            for (
            ; (index < wz.pl.Count); 
            index = (index + 1)) {
                this.SavePreset(wz.pl[index]);
            }
            DisposePlayer.Run(wz);
            this.UnloadEffects();
            System.Windows.Application.Current.Shutdown();
        }
        
        private void FB(IWebSocketConnection client) {
            // Sends ux to the one client given, through a fixed template.
            client.Send(BTB.AB(VO.AB(20724), ux));
        }
        
        private void GB(IWebSocketConnection client) {
            // Sends the configured audio track from yp to the one client given.
            client.Send(BTB.AB(VO.AB(20741), yp.AudioTrack));
        }
        
        private void HB(IWebSocketConnection client) {
            // Sends the player's current track text, read from wz through SGB.AB, to the one
            // client given.
            client.Send(BTB.AB(VO.AB(20752), SGB.AB(wz)));
        }
        
        private void SwapAudioChannel() {
            if ((yi != null)) {
                // With fewer than two tracks, the channel toggles between two fixed values through
                // IZ.CB. If the current value matches neither, zk keeps its old value, yet the
                // message below is still shown.
                if ((wz.AudioTrackCount < 2)) {
                    if ((RTB.AB(SGB.AB(wz), VO.AB(7203)) == true)) {
                        zk = VO.AB(9899);
                        IZ.CB(wz, zk);
                    }
                    else {
                        if ((RTB.AB(SGB.AB(wz), VO.AB(9899)) == true)) {
                            zk = VO.AB(7203);
                            IZ.CB(wz, zk);
                        }
                    }
                    afl.FontSize = (15 * xi);
                    afl.Text = BTB.AB(VO.AB(15677), zk);
                    afl.UpdateLayout();
                    // Centres the message: left is (vj minus width) / 2, so vj 1920 and width 400
                    // gives 760.
                    System.Windows.Controls.Canvas.SetLeft(afl, ((vj - afl.Width) 
                                    / 2));
                    afl.Visibility = Visibility.Visible;
                    // xs, whose Tick is InfoTimeout_Tick, is armed for 3 seconds.
                    xs.Interval = TimeSpan.FromSeconds(3);
                    xs.Start();
                }
                else {
                    // With two or more tracks, the player cycles to its next track and zk is built
                    // from the new track text.
                    CyclePlayerAudioTrack.Run(wz);
                    zk = BTB.AB(VO.AB(10118), SGB.AB(wz));
                    afl.FontSize = (15 * xi);
                    afl.Text = BTB.AB(VO.AB(15677), zk);
                    afl.UpdateLayout();
                    System.Windows.Controls.Canvas.SetLeft(afl, ((vj - afl.Width) 
                                    / 2));
                    afl.Visibility = Visibility.Visible;
                    xs.Interval = TimeSpan.FromSeconds(3);
                    xs.Start();
                }
                if ((vo != null)) {
                    // Every client in vo is sent the vocal track, and ToList means the loop runs
                    // over a copied list.
                    vo.ToList().ForEach(new Action<IWebSocketConnection>(this.SendVocalTrack));
                }
            }
        }
    }
}
