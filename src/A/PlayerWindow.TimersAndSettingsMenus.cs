/*
 * Handles the player window's menu, checkbox and timer events. Settings dialogs open modally,
 * owned by xq when it is set and by this window otherwise, while checkbox handlers assign
 * properties of yp. Timer ticks either update controls directly or queue work such as
 * StartPlaying, UpdatePlayback and LoopBackgroundVideo on the window's Dispatcher. Two events,
 * BackGroundChanged and AspectRatioChanged, keep their handlers in uu and uv and are raised
 * through the CB overloads, and lock wy is shared by CPUTimer_Tick and k_player_PlayStarted.
 * Language and video-size menu items write yp.Language and yp.VideoSize, then refresh check marks,
 * window geometry and layout.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Resources;
using System.Windows.Threading;

using System.Linq;


using System.Windows.Media;
using System.Windows.Forms;
using NAudio;
using NAudio.Wave;

using DirectShowLib;



using System.Runtime.InteropServices;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;

using System.Drawing;





using System.Threading;

using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Printing;

using System.Windows.Media.Media3D;
using MelveDex;

using System.Collections.Concurrent;





using MelveDex.EVRPlayer;



using NAudio.Utils;
using NAudio.CoreAudioApi;
using NAudio.CoreAudioApi.Interfaces;

namespace A
{
    /// <summary>
    /// MainWindow.xaml의 상호 작용 논리
    /// </summary>
    internal sealed partial class PlayerWindow : Window, GraphEventCallback
    {

        /// <summary>
        /// Shows the effect dialog modally; ShowDialog blocks until the dialog closes, so
        /// ShowLoadedEffects(wz) runs only after the user has finished with it.
        /// </summary>
        internal void Effect_Click(object sender, RoutedEventArgs e)
        {
            Seltator.EffectBplugin kfsetform = new Seltator.EffectBplugin();

            // An owned window stays above its owner, so the dialog is tied to xq when that window
            // exists and to this window otherwise.
            if (xq == null)
            {
                kfsetform.Owner = this;
            }
            else
            {
                kfsetform.Owner = xq;
            }
            
            bool? dialogResult = kfsetform.ShowDialog();
            this.ShowLoadedEffects(this.wz);
        }

        internal void TextSetting_Click(object sender, RoutedEventArgs e)
        {
            // uc holds the open dialog and lyricsetform_Closed sets it back to null, so here it is
            // non-null only while the dialog is showing.
            uc = new SingerSetupWindow(); 
            if(xq != null)
            {
                uc.Owner = xq;
            }
            else
            {
                uc.Owner = this;
            }
            
            // Closed is subscribed before ShowDialog because ShowDialog does not return until the
            // window has already closed; subscribing afterwards would miss the event.
            uc.Closed += lyricsetform_Closed;
            bool? dialogResult = uc.ShowDialog();
        }

        private void lyricsetform_Closed(object sender, EventArgs e)
        {
            // Runs when the text dialog closes: un is reset from a WO.AB value and the dialog
            // reference is dropped.
            un = WO.AB(18364) != 0;
            uc = null;
        }

        internal void LocationSetting_Click(object sender, RoutedEventArgs e)
        {
            
            // Same pattern as TextSetting_Click, with ud holding the dialog until
            // locationsetform_Closed clears it.
            ud = new Seltator.SettingsWindow();

            if (xq == null)
            {
                ud.Owner = this;
            }
            else
            {
                ud.Owner = xq;
            }

            ud.Closed += locationsetform_Closed;
            bool? dialogResult = ud.ShowDialog();
        }

        private void locationsetform_Closed(object sender, EventArgs e)
        {
            un = WO.AB(18368) != 0;
            ud = null;
        }

        internal void EnableWebControl_Check(object sender, RoutedEventArgs e)
        {
            // Dispatcher.Invoke is synchronous, so the click handler returns only after ND has run
            // on the dispatcher thread at the priority ATB.AB yields.
            this.Dispatcher.Invoke(new Action(this.ND), ATB.AB(WO.AB(18372)));
        }


        private void DisableAutoPlay_Check(object sender, RoutedEventArgs e)//자동곡 나오던거
        {            
            // Both this handler and DisableAutoPlay_Uncheck assign PlayNextSong from a WO.AB
            // value; neither reads the checkbox's own state.
            yp.PlayNextSong = WO.AB(18376) != 0;
        }

        private void DisableAutoPlay_Uncheck(object sender, RoutedEventArgs e)//자동곡 나오던거
        {
            yp.PlayNextSong = WO.AB(18380) != 0;
        }



        /// <summary>
        /// Thread-safe add and remove for handlers stored in uu, done without a lock: each pass
        /// builds a new delegate list from a snapshot and publishes it only if uu still holds that
        /// snapshot.
        /// </summary>
        internal event GridBackGroundEventHandler BackGroundChanged
        {
            add
            {
                GridBackGroundEventHandler gridBackGroundEventHandler = this.uu;
                GridBackGroundEventHandler gridBackGroundEventHandler2;
                do
                {
                    gridBackGroundEventHandler2 = gridBackGroundEventHandler;
                    GridBackGroundEventHandler value2 = (GridBackGroundEventHandler)Delegate.Combine(gridBackGroundEventHandler2, value);
                    // CompareExchange returns what uu held before the call; if that differs from
                    // the snapshot, another thread changed uu in between, and the loop retries
                    // against the newer list so neither change is lost.
                    gridBackGroundEventHandler = Interlocked.CompareExchange(ref this.uu, value2, gridBackGroundEventHandler2);
                }
                while (gridBackGroundEventHandler != gridBackGroundEventHandler2);
            }
            remove
            {
                GridBackGroundEventHandler gridBackGroundEventHandler = this.uu;
                GridBackGroundEventHandler gridBackGroundEventHandler2;
                do
                {
                    gridBackGroundEventHandler2 = gridBackGroundEventHandler;
                    // Delegate.Remove returns null once the last handler is removed, leaving uu
                    // null, which CB(GridBackGroundEventArgs) checks before raising.
                    GridBackGroundEventHandler value2 = (GridBackGroundEventHandler)Delegate.Remove(gridBackGroundEventHandler2, value);
                    gridBackGroundEventHandler = Interlocked.CompareExchange(ref this.uu, value2, gridBackGroundEventHandler2);
                }
                while (gridBackGroundEventHandler != gridBackGroundEventHandler2);
            }
        }

        /// <summary>
        /// Same lock-free compare-and-swap pattern as BackGroundChanged, applied to the handler
        /// list in uv.
        /// </summary>
        internal event StretchEventHandler AspectRatioChanged
        {
            add
            {
                StretchEventHandler stretchEventHandler = this.uv;
                StretchEventHandler stretchEventHandler2;
                do
                {
                    stretchEventHandler2 = stretchEventHandler;
                    StretchEventHandler value2 = (StretchEventHandler)Delegate.Combine(stretchEventHandler2, value);
                    stretchEventHandler = Interlocked.CompareExchange(ref this.uv, value2, stretchEventHandler2);
                }
                while (stretchEventHandler != stretchEventHandler2);
            }
            remove
            {
                StretchEventHandler stretchEventHandler = this.uv;
                StretchEventHandler stretchEventHandler2;
                do
                {
                    stretchEventHandler2 = stretchEventHandler;
                    StretchEventHandler value2 = (StretchEventHandler)Delegate.Remove(stretchEventHandler2, value);
                    stretchEventHandler = Interlocked.CompareExchange(ref this.uv, value2, stretchEventHandler2);
                }
                while (stretchEventHandler != stretchEventHandler2);
            }
        }
        private void PitchShiftcb_Checked(object sender, RoutedEventArgs e)
        {
            yp.EnablePitchShift = WO.AB(18384) != 0;
            // Only the check handler calls ApplyPlayerTone.Run(wz); PitchShiftcb_Unchecked changes
            // the flag alone.
            ApplyPlayerTone.Run(wz);
        }
        private void ShuffleBG_Checked(object sender, RoutedEventArgs e)
        {
            // ShuffleBG takes the WO.AB result directly, without the != 0 comparison the other
            // flags use.
            yp.ShuffleBG = WO.AB(18388);
        }
        private void ShuffleBG_UnChecked(object sender, RoutedEventArgs e)
        {
            yp.ShuffleBG = WO.AB(18392);            
        }

        private void PitchShiftcb_Unchecked(object sender, RoutedEventArgs e)
        {
            yp.EnablePitchShift = WO.AB(18396) != 0;
        }

        #region Audio Capture

        private void k_player_Mic1VolumeChanged(object sender, VolumeEventArgs e)
        {
            // The event arguments and this window are packed into a MicLevelUpdate so its AB
            // method can run as a task on the MyContext scheduler; the handler returns without
            // waiting and the work runs where MyContext schedules it, not on the thread that
            // raised the event.
            MicLevelUpdate level = new MicLevelUpdate();
            level.bpk = this;
            level.bpl = e;
            Task taskkkk = Task.Factory.StartNew(new Action(level.AB), CancellationToken.None, (TaskCreationOptions)WO.AB(18400), MyContext);
        }

        private void k_player_LineInVolumeChanged(object sender, VolumeEventArgs e)
        {
            // Same hand-off as the mic handler, with bpm and bpn carrying the window and the event
            // arguments.
            LineInLevelUpdate level = new LineInLevelUpdate();
            level.bpm = this;
            level.bpn = e;
            Task taskkkkless = Task.Factory.StartNew(new Action(level.AB), CancellationToken.None, (TaskCreationOptions)WO.AB(18404), MyContext);
        }

        /// <summary>
        /// Raises BackGroundChanged; the null check on uu keeps the call from throwing when no
        /// handler is subscribed.
        /// </summary>
        private void CB(GridBackGroundEventArgs a)
        {
            if (this.uu != null)
            {
                this.uu(this, a);
            }

            // A block repeated across this window: yp.IsVIP is assigned when YVB.AB accepts an
            // entry of va against yp.Password, or when aat contains aau and an entry of va equals
            // yp.Password under string ==.
            if(va.Length > WO.AB(18408))
            {
                if(YVB.AB(va[WO.AB(18412)], yp.Password))
                {
                    yp.IsVIP = WO.AB(18416);
                }
            }

            if (aat.Contains(aau))
            {
                if(va[WO.AB(18420)] == yp.Password)
                {
                    yp.IsVIP = WO.AB(18424);
                }
            }
                  
        }
        /// <summary>
        /// Raises AspectRatioChanged from uv, then runs the same yp.IsVIP block.
        /// </summary>
        private void CB(StretchEventArgs a)
        {
            if (this.uv != null)
            {
                this.uv(this, a);
            }


            if (YVB.AB(va[WO.AB(18428)], yp.Password))
            {
                yp.IsVIP = WO.AB(18432);
            }

            if (aat.Contains(aau))
            {
                if (va[WO.AB(18436)] == yp.Password)
                {
                    yp.IsVIP = WO.AB(18440);
                }
            }
        }

        #endregion

        private void hideMouse_Tick(object sender, EventArgs e)
        {
            // Comparing first avoids reassigning Cursor on every tick once it is already hidden.
            if (this.Cursor != System.Windows.Input.Cursors.None)
            {
                this.Cursor = System.Windows.Input.Cursors.None;
            }
        }


        private void CPUTimer_Tick(object sender, EventArgs e)
        {


            // wy is also locked by k_player_PlayStarted, so the label update and the yl assignment
            // never interleave with that handler's work under the same lock.
            lock (wy)
            {
                // TimeSpan.ToString varies in length: 65000 ms gives 00:01:05, 65250 ms gives
                // 00:01:05.2500000, and a day or more adds a leading day count, so the fixed
                // Substring positions from WO.AB cover different fields in those cases.
                aav.Text = TimeSpan.FromMilliseconds(ye).ToString().Substring(WO.AB(18448), WO.AB(18452));

                if (va.Length > WO.AB(18456))
                {
                    if(YVB.AB(va[WO.AB(18460)], yp.Password))
                    {
                        yp.IsVIP = WO.AB(18464);
                    }
                }
                if (aat.Contains(aau))
                {
                    if (va.Length > WO.AB(18468))
                    {
                        if(va[WO.AB(18472)] == yp.Password)
                        {
                            yp.IsVIP = WO.AB(18476);
                        }
                    }
                }

                yl = WO.AB(18480);
            }
        }



        private void WaitToPlay_Tick(object sender, EventArgs e)
        {
            // BeginInvoke only queues StartPlaying at the priority from ATB.AB, so the tick
            // returns before playback begins.
            DispatcherOperation t = this.Dispatcher.BeginInvoke(new Action(this.StartPlaying), ATB.AB(WO.AB(18484)));
        }
        #region k_player events
        private void k_player_PlayStarted(object sender, PlayerEventArgs e)
        {

            lock (wy)
            {
                if(YVB.AB(va[WO.AB(18492)], yp.Password))
                {
                    yp.IsVIP = WO.AB(18496);
                }

                if (aat.Contains(aau))
                {
                    if(va[WO.AB(18500)] == yp.Password)
                    {
                        yp.IsVIP = WO.AB(18504);
                    }
                }

            }
            // Only Ready and Stopped do work; the other states just leave the switch.
            switch (e.newState)
            {
                case MelveDex.EVRPlayer.VIPplayer.PlayerState.Playing://재생
                    break;
                case MelveDex.EVRPlayer.VIPplayer.PlayerState.Ready://준비
                    // On Ready, VGB.AB is called with yj and a VO.AB string, and the xv timer is
                    // stopped if it is running.
                    VGB.AB(yj, VO.AB(15099));


                    if (xv.IsEnabled)
                    {
                        xv.Stop();
                    }
                    break;
                case MelveDex.EVRPlayer.VIPplayer.PlayerState.Open:
                    break;
                case MelveDex.EVRPlayer.VIPplayer.PlayerState.Paused://중지
                    break;
                case MelveDex.EVRPlayer.VIPplayer.PlayerState.Stopped://끝
                    // wy stays held across the synchronous Invoke, so other code locking wy, such
                    // as CPUTimer_Tick, waits until WaitForNextSong has finished on the dispatcher
                    // thread.
                    lock (wy)
                    {
                        this.Dispatcher.Invoke(new Action(this.WaitForNextSong), ATB.AB(WO.AB(18516)));
                    }
                    break;
                case MelveDex.EVRPlayer.VIPplayer.PlayerState.Closed://끔
                    break;
            }
        }


        #endregion
        #region Media Events

        /// <summary>
        /// Arms xy to fire shortly before the background clip ends, using the clip length less a
        /// WO.AB amount; BGMedia_Tick then queues the loop.
        /// </summary>
        private void BackgroundFilePlayer_MediaOpened(object sender, RoutedEventArgs e)
        {
            this.ze = WO.AB(18520) != 0;

            e.Handled = WO.AB(18524) != 0;

            // When the media reports no TimeSpan duration, yd keeps its previous value, and xy
            // reuses that interval.
            if (zb.NaturalDuration.HasTimeSpan)
            {
                this.yd = (long)zb.NaturalDuration.TimeSpan.TotalMilliseconds - WO.AB(18528);
            }

            // A 30-second clip sets yd to 30000 minus the WO.AB amount; if the clip is shorter
            // than that amount, yd is negative and DispatcherTimer rejects the interval with
            // ArgumentOutOfRangeException.
            xy.Interval = TimeSpan.FromMilliseconds(this.yd);
            xy.Start();

            if(YVB.AB(va[WO.AB(18532)], yp.Password))
            {
                yp.IsVIP = WO.AB(18536);
            }

            if(aat.Contains(aau))
            {
                if(va[WO.AB(18540)] == yp.Password)
                {
                    yp.IsVIP = WO.AB(18544);
                }
            }
        }

        private void BGMedia_Tick(object sender, EventArgs e)
        {
            // Stopping xy first makes the timer fire once per MediaOpened rather than repeating
            // until the next clip opens.
            this.xy.Stop();

            if(YVB.AB(va[WO.AB(18548)], yp.Password))
            {
                yp.IsVIP = WO.AB(18552);
            }

            if (aat.Contains(aau))
            {
                if(va[WO.AB(18556)] == yp.Password)
                {
                    yp.IsVIP = WO.AB(18560);
                }
            }

            DispatcherOperation h = this.Dispatcher.BeginInvoke(new Action(this.LoopBackgroundVideo), ATB.AB(WO.AB(18564)));
        }
        #endregion

        /// <summary>
        /// Copies the screen area under the window, offset downward by a WO.AB amount, into a new
        /// bitmap the size of aft; the caller owns the returned Bitmap and must dispose it.
        /// </summary>
        private Bitmap CaptureScreen()
        {

            Bitmap bmp = new Bitmap((int)aft.Width, (int)aft.Height);

            // 그림을 그리기 위한 Graphics 객체를 생성합니다.

            Graphics g = Graphics.FromImage(bmp);

            // The finally block disposes the Graphics even when CopyFromScreen throws, though the
            // bitmap is then neither returned nor disposed.
            try
            {
                // 화면의 컨텐츠를 비트맵에 복사합니다.

                g.CopyFromScreen((int)this.Left, (int)this.Top + WO.AB(18568), WO.AB(18572), WO.AB(18576), new System.Drawing.Size((int)aft.Width, (int)aft.Height));
            }
            finally
            {
                if (g != null)
                {
                    g.Dispose();
                }
            }

            return bmp;
        }



        #region Exit and MediaEnd Event

        protected void PlayTimer_Tick(object sender, EventArgs e)
        {
            // Queues UpdatePlayback on the dispatcher and returns at once; if UpdatePlayback is
            // still queued, later ticks add further calls.
            DispatcherOperation s = this.Dispatcher.BeginInvoke(new Action(this.UpdatePlayback), ATB.AB(WO.AB(18580)));
        }



        /// <summary>
        /// Computes m * b^(a / d) with constants from WO.dao and truncates toward zero; with a
        /// equal to the divisor d the exponent is 1, so the result is b * m.
        /// </summary>
        int CB(double a)
        {
            double b = Math.Pow(WO.dao(18584), a / WO.dao(18592)) * WO.dao(18600);

            return (int)b;
        }

        /// <summary>
        /// Computes k * ln(a / d), truncated toward zero; with a equal to d the logarithm is 0 and
        /// so is the result, and a / d at or below 0 makes Math.Log return NaN or negative infinity
        /// before the cast.
        /// </summary>
        int DB(double a)
        {
            double b = WO.dao(18608) * Math.Log(a / WO.dao(18616));

            return (int)b;
        }
        #endregion

        #region Song Enter




        private void SongEnter_ContentChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if(YVB.AB(va[WO.AB(18624)], yp.Password))
            {
                yp.IsVIP = WO.AB(18628);
            }
            if(aat.Contains(aau))
            {
                if(va[WO.AB(18632)] == yp.Password)
                {
                    yp.IsVIP = WO.AB(18636);
                }
            }

            // Each content change restarts the xu countdown, so xk stays in its current state
            // until no change has arrived for the whole interval.
            if (xk.Visibility == Visibility.Visible)
            {
                xu.Interval = TimeSpan.FromSeconds(WO.dao(18640));

                if (xu.IsEnabled)
                {
                    // DispatcherTimer keeps counting from its last start, so Stop followed by
                    // Start is what resets the countdown.
                    xu.Stop();

                    xu.Start();
                }
                else
                {
                    xu.Start();
                }
            }
            else
            {
                // When xk is not visible, its Visibility is set from WO.AB and the countdown
                // starts fresh with the same interval.
                xk.Visibility = (System.Windows.Visibility)WO.AB(18648);
                xu.Interval = TimeSpan.FromSeconds(WO.dao(18640));
                xu.Start();
            }
        }
        #endregion

        #region Timer events

        private void Timeout_Tick(object sender, EventArgs e)
        {
            if(YVB.AB(va[WO.AB(18652)], yp.Password))
            {
                yp.IsVIP = WO.AB(18656);
            }

            if (aat.Contains(aau))
            {
                if(va[WO.AB(18660)] == yp.Password)
                {
                    yp.IsVIP = WO.AB(18664);
                }
            }

            // Stopping xu here means the countdown SongEnter_ContentChanged starts runs once,
            // until the next content change restarts it; xk's content and visibility are then
            // reset from WO.AB values.
            xu.Stop();
            xk.Content = WO.AB(18668);
            xk.Visibility = (System.Windows.Visibility)WO.AB(18672);


        }

        private void InfoTimeout_Tick(object sender, EventArgs e)
        {
            if (vo != null)
            {
                // ToList takes a snapshot, so EB is called over a separate list rather than
                // enumerating vo directly.
                vo.ToList().ForEach(EB);

            }

            // xs is stopped before HideMessageAndScore, so this tick runs once per start of xs.
            xs.Stop();
            HideMessageAndScore();
        }

        private void MSGTimeout_Tick(object sender, EventArgs e)
        {
            if(YVB.AB(va[WO.AB(18676)], yp.Password))
            {
                yp.IsVIP = WO.AB(18680);
            }
            if (aat.Contains(aau))
            {
                if(va[WO.AB(18684)] == yp.Password)
                {
                    yp.IsVIP = WO.AB(18688);
                }
            }
            xt.Stop();

            // FindName returns object, so the as-test skips the visibility change when the name
            // resolves to nothing or to a control other than a StackPanel.
            object obj = aet.FindName(VO.AB(15110));

            if ((obj as StackPanel) != null)
            {
                StackPanel stack = (StackPanel)obj;

                stack.Visibility = (System.Windows.Visibility)WO.AB(18692);
            }

        }

        private void UpdateTimer_Tick(object sender, EventArgs e)
        {
            Updater download = new Updater();

            // DownloadAndRunSetup is reached only when IsNewerVersionAvailable returns true;
            // otherwise the tick does nothing.
            if (download.IsNewerVersionAvailable())
            {


                download.DownloadAndRunSetup();

            }
        }

        #endregion











        #region Language Setup

        /// <summary>
        /// Recomputes the four language check marks from yp.Language; a language matching none of
        /// the VO.AB keys leaves all four unchecked.
        /// </summary>
        private void MB()
        {
            adr.IsChecked = yp.Language == VO.AB(14016);

            adq.IsChecked = yp.Language == VO.AB(7259);

            ads.IsChecked = yp.Language == VO.AB(14027);

            adt.IsChecked = yp.Language == VO.AB(14038);

            


        }
        #region Language Click and Title Language Setting

        /// <summary>
        /// Sets the language key, relabels the menus, and lets MB move the check mark; after this,
        /// yp.Language equals VO.AB(7259), so adq is checked.
        /// </summary>
        internal void ENLanguage_Click(object sender, RoutedEventArgs e)
        {
            yp.Language = VO.AB(7259);
            SetMenuLanguage();
            MB();
            // The CB overload chosen here depends on the type MGB.AB returns, and the call reaches
            // that event's subscribers after the menus are already relabeled.
            this.CB(MGB.AB((BackGround)WO.AB(18696)));
            if(YVB.AB(va[WO.AB(18700)], yp.Password))
            {
                yp.IsVIP = WO.AB(18704);
            }

            if (aat.Contains(aau))
            {
                if(va[WO.AB(18708)] == yp.Password)
                {
                    yp.IsVIP = WO.AB(18712);
                }
            }
        }

        internal void VNLanguage_Click(object sender, RoutedEventArgs e)
        {
            yp.Language = VO.AB(14016);
            SetMenuLanguage();
            MB();
            this.CB(MGB.AB((BackGround)WO.AB(18716)));
            if(YVB.AB(va[WO.AB(18720)], yp.Password))
            {
                yp.IsVIP = WO.AB(18724);
            }

            if (aat.Contains(aau))
            {
                if(va[WO.AB(18728)] == yp.Password)
                {
                    yp.IsVIP = WO.AB(18732);
                }
            }
        }

        internal void DELanguage_Click(object sender, RoutedEventArgs e)
        {
            yp.Language = VO.AB(14027);
            SetMenuLanguage();
            MB();
            this.CB(MGB.AB((BackGround)WO.AB(18736)));
            if(YVB.AB(va[WO.AB(18740)], yp.Password))
            {
                yp.IsVIP = WO.AB(18744);
            }

            if (aat.Contains(aau))
            {
                if(va[WO.AB(18748)] == yp.Password)
                {
                    yp.IsVIP = WO.AB(18752);
                }
            }
        }

        internal void FRLanguage_Click(object sender, RoutedEventArgs e)
        {
            yp.Language = VO.AB(14038);
            SetMenuLanguage();
            MB();
            this.CB(MGB.AB((BackGround)WO.AB(18756)));
            if(YVB.AB(va[WO.AB(18760)], yp.Password))
            {
                yp.IsVIP = WO.AB(18764);
            }

            if (aat.Contains(aau))
            {
                if(va[WO.AB(18768)] == yp.Password)
                {
                    yp.IsVIP = WO.AB(18772);
                }
            }
        }
        #endregion
        #endregion


        #region Language Change In Window

        #endregion
        #region Video Size Resize And Move Window 
        /// <summary>
        /// Applies the video size named by the clicked menu item: it sets the window state and the
        /// size stored in vj and vk, centres the window on screen tx, marks the menu and saves the
        /// choice in yp.VideoSize.
        /// </summary>
        internal void Video_Resize(object sender, RoutedEventArgs e)
        {
            // The as-cast yields null for a sender that is not a MenuItem, and item.Name then
            // throws NullReferenceException.
            System.Windows.Controls.MenuItem item = (sender as System.Windows.Controls.MenuItem);

            // wndpos starts at screen tx's top-left corner, so the centring offsets below are
            // added to that screen's origin; on a screen whose left edge is at 1920, X starts from
            // 1920.
            System.Drawing.Point wndpos = Screen.AllScreens[tx].Bounds.Location;

            System.Drawing.Size scrsize = Screen.AllScreens[tx].Bounds.Size;

            string itemName = item.Name;

            if (itemName == VO.AB(15149))
            {
                if (WindowState == (System.Windows.WindowState)WO.AB(18776))
                {
                    WindowState = (System.Windows.WindowState)WO.AB(18780);

                }

                this.Width = vj = (short)WO.AB(18784);
                this.Height = vk = (short)WO.AB(18788);

                // The offset is the screen width minus the chosen width, divided by a WO.AB value;
                // the same pattern applies to the height.
                wndpos.X += (scrsize.Width - WO.AB(18792)) / WO.AB(18796);

                wndpos.Y += (scrsize.Height - WO.AB(18800)) / WO.AB(18804);
            }
            else if (itemName == VO.AB(15168))
            {
                if (WindowState == (System.Windows.WindowState)WO.AB(18808))
                {
                    WindowState = (System.Windows.WindowState)WO.AB(18812);
                }


                // Only screens wider than a WO.AB threshold get the fixed size; narrower screens
                // only change WindowState, keeping the earlier vj and vk.
                if (Screen.AllScreens[tx].Bounds.Size.Width > WO.AB(18816))
                {
                    this.Width = this.vj = (short)WO.AB(18820);
                    this.Height = this.vk = (short)WO.AB(18824);

                    wndpos.X += (scrsize.Width - WO.AB(18828)) / WO.AB(18832);

                    wndpos.Y += (scrsize.Height - WO.AB(18836)) / WO.AB(18840);

                }


                else
                {
                    WindowState = (System.Windows.WindowState)WO.AB(18844);
                }
            }
            else if (itemName == VO.AB(15187))
            {
                if (WindowState == (System.Windows.WindowState)WO.AB(18848))
                {
                    WindowState = (System.Windows.WindowState)WO.AB(18852);
                }

                if (Screen.AllScreens[tx].Bounds.Size.Width > WO.AB(18856))
                {
                    this.Width = this.vj = (short)WO.AB(18860);
                    this.Height = this.vk = (short)WO.AB(18864);

                    wndpos.X += (scrsize.Width - WO.AB(18868)) / WO.AB(18872);

                    wndpos.Y += (scrsize.Height - WO.AB(18876)) / WO.AB(18880);

                }

                else
                {
                    WindowState = (System.Windows.WindowState)WO.AB(18884);
                }
            }
            else if (itemName == VO.AB(15208))
            {
                WindowState = (System.Windows.WindowState)WO.AB(18888);

                // The (short) casts fit the screen size into vj and vk, and wndpos stays at the
                // screen origin, so the window covers screen tx.
                this.Width = vj = (short)Screen.AllScreens[tx].Bounds.Width;

                this.Height = vk = (short)Screen.AllScreens[tx].Bounds.Height;
            }

            foreach (var entry in this.aee.Items)
            {
                // Every item in aee is cast to MenuItem, so any other kind of item there, such as
                // a Separator, throws InvalidCastException.
                System.Windows.Controls.MenuItem a = (System.Windows.Controls.MenuItem)entry;

                if (YVB.AB(a.Name, item.Name))
                {
                    a.IsChecked = WO.AB(18892) != 0;

                }
            }

            yp.VideoSize = item.Name;

            // Position is set before PB(vj, vk) and RescaleToWindow; if no name matched, wndpos is
            // still the screen origin and the window moves to that screen's top-left corner at its
            // previous size.
            this.Left = (int)wndpos.X;
            this.Top = wndpos.Y;
            this.PB(vj, vk);
            this.RescaleToWindow();
            this.UpdateLayout();
            if(YVB.AB(va[WO.AB(18896)], yp.Password))
            {
                yp.IsVIP = WO.AB(18900);
            }
            if (aat.Contains(aau))
            {
                if(va[WO.AB(18904)] == yp.Password)
                {
                    yp.IsVIP = WO.AB(18908);
                }
            }
        }
        #endregion
    }
}
