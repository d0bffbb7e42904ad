/*
 * Handles key, raw input and window messages for the player window, and drives the strip of
 * reserved songs in aex and the queue list xz.bfn. Raw keys read in WndProcHook are turned through
 * the key map abd into command keys and passed to CB(Key), which covers number entry, volume,
 * tone, moving along the reserved strip and playback. SelectPreviousReservedItem and
 * SelectNextReservedItem share the cursor yn, the direction marker ym and the labels xl and xm,
 * and show the chosen song's details in afl while restarting the timer xs. Slider handlers copy
 * their event into small nested objects whose AB runs on the MyContext scheduler and changes the
 * player wz there. Context menu actions reorder xz.bfn in place and then call the bool overload of
 * CB.
 */
using Fleck;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using MelveDex;
using MelveDex.EVRPlayer;

namespace A
{
    internal sealed partial class PlayerWindow : Window, GraphEventCallback
    {
        /// <summary>
        /// Win32 PostMessage puts a message in a window's queue and returns without waiting for it
        /// to be handled; a nonzero result means it was posted.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Unicode)]
        internal static extern int PostMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// Acts only when the modifier state equals a table value; one key schedules ME on the
        /// dispatcher and returns, and the rest are chosen by their offset from a base key, so
        /// cases 0, 1 and 3 are the base key and the keys one and three after it.
        /// </summary>
        private void KeyUpEventHanlder(object sender, KeyEventArgs e)
        {
            if ((int)Keyboard.Modifiers == WO.AB(23604))
            {
                int key = (int)e.Key;
                if (key == WO.AB(23608))
                {
                    base.Dispatcher.BeginInvoke(new Action(this.ME), ATB.AB(WO.AB(23616)));
                    e.Handled = (WO.AB(23620) != 0);
                    return;
                }
                switch (key - WO.AB(23612))
                {
                    case 0:
                        e.Handled = (WO.AB(23624) != 0);
                        this.HB();
                        break;
                    case 1:
                        try
                        {
                            // Saving the catalog can throw; the exception text goes to a message
                            // box so the key handler itself does not fail.
                            this.xz.SaveCatalog();
                            MessageBox.Show(VO.AB(20385));
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString());
                        }
                        break;
                    case 3:
                        System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
                        folderBrowserDialog.ShowDialog();
                        string recordingsPath = folderBrowserDialog.SelectedPath;
                        break;
                    default:
                        e.Handled = (WO.AB(23628) != 0);
                        break;
                }
            }
        }

        /// <summary>
        /// Sets IsOpen of the sending menu from a table value when either of two keys is pressed;
        /// the handler must be attached to a ContextMenu, since sender is cast to one.
        /// </summary>
        public void Resered_contextMenu_KeyDown(object sender, KeyEventArgs e)
        {
            if ((int)e.Key == WO.AB(23632) || (int)e.Key == WO.AB(23636))
            {
                ContextMenu contextMenu = (ContextMenu)sender;
                contextMenu.IsOpen = (WO.AB(23640) != 0);
            }
        }

        internal void SelectPreviousReservedItem()
        {
            if ((byte)base.Visibility == WO.AB(23644))
            {
                base.Visibility = (Visibility)WO.AB(23648);
            }
            // ym holds the direction of the last move: Next stores VO.AB(7279), Previous stores
            // VO.AB(7270). Next moves yn on after highlighting, so when the direction turns around
            // yn is stepped back once before the usual step.
            if (RTB.AB(this.ym, VO.AB(7279)) && this.yn > WO.AB(23652))
            {
                this.yn -= WO.AB(23656);
            }
            // A yn equal to Count indexes no child, so it is pulled back before it is used.
            if (this.yn == this.aex.Children.Count && this.yn > WO.AB(23660))
            {
                this.yn -= WO.AB(23664);
            }
            if (this.aex.Children.Count > WO.AB(23668))
            {
                if (this.xm != null)
                {
                    this.xm.Foreground = Brushes.White;
                }
                // At zero the cursor wraps to Count, and the step just below brings it back onto
                // the last child.
                if (this.yn == 0)
                {
                    this.yn = this.aex.Children.Count;
                }
                if (this.yn > WO.AB(23672))
                {
                    this.yn -= WO.AB(23676);
                }
                if (this.aex.Children.Count > WO.AB(23680))
                {
                    // Each child of aex must be a Viewbox holding a MyLabel; any other child type
                    // makes these casts throw.
                    Viewbox viewbox = (Viewbox)this.aex.Children[this.yn];
                    this.xl = (MyLabel)viewbox.Child;
                    this.xl.Foreground = Brushes.Yellow;
                    // Details are shown only when the label text passes both YVB checks against
                    // the two VO strings; that text must then parse as an integer song number, or
                    // int.Parse throws.
                    if (YVB.AB(this.xl.Content.ToString(), VO.AB(20222)))
                    {
                        if (YVB.AB(this.xl.Content.ToString(), VO.AB(20233)))
                        {
                            // afl is put at the same Canvas left as the label's Viewbox and sized
                            // by the display font size times xi, so it lines up with the chosen
                            // label.
                            double value = (double)this.xl.Parent.GetValue(Canvas.LeftProperty);
                            Canvas.SetLeft(this.afl, value);
                            this.afl.FontSize = this.yp.DisplayFontSize * this.xi;
                            SongInfo songData = this.xz.GetSong(int.Parse(this.xl.Content.ToString()));
                            if (songData != null)
                            {
                                // The text is the song's PGB, PHB and OHB parts and the label's
                                // requester, with the same VO string placed between each of them.
                                string[] array = NewStringArray.Create(WO.AB(23684));
                                array[WO.AB(23688)] = PGB.AB(songData);
                                array[WO.AB(23692)] = VO.AB(15694);
                                array[WO.AB(23696)] = PHB.AB(songData);
                                array[WO.AB(23700)] = VO.AB(15694);
                                array[WO.AB(23704)] = OHB.AB(songData);
                                array[WO.AB(23708)] = VO.AB(15694);
                                array[WO.AB(23712)] = this.xl.Requester;
                                this.afl.Text = ConcatAll.Of(array);
                            }
                            this.afl.Visibility = (Visibility)WO.AB(23716);
                            // xs is restarted with a table interval each time a song label is
                            // chosen, so its countdown starts from the latest move.
                            this.xs.Interval = TimeSpan.FromSeconds(WO.dao(23720));
                            this.xs.Start();
                        }
                    }
                    // xm remembers this label so the next move can set it back to white.
                    this.xm = this.xl;
                }
                this.ym = VO.AB(7270);
            }
            // Focus goes back to the window so its key handlers keep getting keys after the strip
            // changes.
            base.Focus();
        }

        internal void SelectNextReservedItem()
        {
            if ((byte)base.Visibility == WO.AB(23728))
            {
                base.Visibility = (Visibility)WO.AB(23732);
            }
            // After a Previous move yn still indexes the highlighted label, so it is moved on once
            // before use, unless it already equals Count.
            if (RTB.AB(this.ym, VO.AB(7270)))
            {
                if (this.yn < this.aex.Children.Count)
                {
                    this.yn += WO.AB(23736);
                }
            }
            // Count is one past the last child, so the cursor wraps here before indexing.
            if (this.yn == this.aex.Children.Count)
            {
                this.yn = WO.AB(23740);
            }
            if (this.aex.Children.Count > WO.AB(23744))
            {
                if (this.xm != null)
                {
                    this.xm.Foreground = Brushes.White;
                }
                if (this.aex.Children.Count > WO.AB(23748))
                {
                    // The child at the old yn is highlighted and yn is left pointing beyond it;
                    // this is why a Previous move that follows has to step back first.
                    int index = this.yn;
                    this.yn = index + WO.AB(23752);
                    Viewbox viewbox = (Viewbox)this.aex.Children[index];
                    this.xl = (MyLabel)viewbox.Child;
                    this.xl.Foreground = Brushes.Yellow;
                    if (YVB.AB(this.xl.Content.ToString(), VO.AB(20222)))
                    {
                        if (YVB.AB(this.xl.Content.ToString(), VO.AB(20233)))
                        {
                            double value = (double)this.xl.Parent.GetValue(Canvas.LeftProperty);
                            Canvas.SetLeft(this.afl, value);
                            this.afl.FontSize = this.yp.DisplayFontSize * this.xi;
                            SongInfo songData = this.xz.GetSong(int.Parse(this.xl.Content.ToString()));
                            if (songData != null)
                            {
                                string[] array = NewStringArray.Create(WO.AB(23756));
                                array[WO.AB(23760)] = PGB.AB(songData);
                                array[WO.AB(23764)] = VO.AB(15694);
                                array[WO.AB(23768)] = PHB.AB(songData);
                                array[WO.AB(23772)] = VO.AB(15694);
                                array[WO.AB(23776)] = OHB.AB(songData);
                                array[WO.AB(23780)] = VO.AB(15694);
                                array[WO.AB(23784)] = this.xl.Requester;
                                this.afl.Text = ConcatAll.Of(array);
                            }
                            this.afl.Visibility = (Visibility)WO.AB(23788);
                            this.xs.Interval = TimeSpan.FromSeconds(WO.dao(23792));
                            this.xs.Start();
                        }
                    }
                    this.xm = this.xl;
                }
                this.ym = VO.AB(7279);
            }
            base.Focus();
        }

        /// <summary>
        /// The window's message hook; every path returns IntPtr.Zero, and only the raw keyboard
        /// branch sets handled. Messages are told apart by comparing msg with table values, first
        /// split by one upper bound.
        /// </summary>
        private IntPtr WndProcHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg <= WO.AB(23800))
            {
                if (msg == WO.AB(23804))
                {
                    // lParam is split by a mask and a shift into vj and vk; vj is later used to
                    // place the requester box in ReservedContextMenu_Click.
                    this.vj = (short)(lParam.ToInt32() & WO.AB(23828));
                    this.vk = (short)(lParam.ToInt32() >> WO.AB(23832));
                }
                else if (msg == WO.AB(23808))
                {
                    // un gates raw key handling here; it is reassigned below when ub, uc or ud
                    // exists, and again in the branch that tests wParam against WO.AB(24012).
                    if (this.un)
                    {
                        // With xq null, keys go through the key map abd; with xq set, only a fixed
                        // set of key codes is passed on to CB unchanged.
                        if (this.xq == null)
                        {
                            Key key = this.rawKeyboard.ReadKey(lParam);
                            if ((int)key > WO.AB(23840))
                            {
                                // xx is stopped and started again on each accepted key, so its
                                // interval always counts from the latest key.
                                if (this.xx.IsEnabled)
                                {
                                    this.xx.Stop();
                                }
                                this.xx.Start();
                                // Each mapped key becomes the command key that CB(Key) switches
                                // on; a key that matches no map entry passes through as it is, so
                                // digits still reach number entry.
                                if ((int)key == this.abd.VolumeUp)
                                {
                                    this.CB((Key)WO.AB(23844));
                                }
                                else if ((int)key == this.abd.VolumeDown)
                                {
                                    this.CB((Key)WO.AB(23848));
                                }
                                else if ((int)key == this.abd.Enter)
                                {
                                    this.KB();
                                }
                                else if ((int)key == this.abd.ToneUp)
                                {
                                    this.CB((Key)WO.AB(23852));
                                }
                                else if ((int)key == this.abd.ToneDown)
                                {
                                    this.CB((Key)WO.AB(23856));
                                }
                                else if ((int)key == this.abd.PreviousReserved)
                                {
                                    this.CB((Key)WO.AB(23860));
                                }
                                else if ((int)key == this.abd.NextReserved)
                                {
                                    this.CB((Key)WO.AB(23864));
                                }
                                else if ((int)key == this.abd.NextSong)
                                {
                                    this.CB((Key)WO.AB(23868));
                                }
                                else if ((int)key == this.abd.SwapChannel)
                                {
                                    this.CB((Key)WO.AB(23872));
                                }
                                else
                                {
                                    this.CB(key);
                                }
                            }
                        }
                        else
                        {
                            Key key = this.rawKeyboard.ReadKey(lParam);
                            int code = (int)key;
                            bool forward;
                            // The nested ranges pick the keys allowed through; offsets from table
                            // bases let one comparison cover a run of neighboring key codes.
                            if (code <= WO.AB(23876))
                            {
                                if (code <= WO.AB(23880))
                                {
                                    int offset = code - WO.AB(23888);
                                    forward = code == WO.AB(23884) || offset == 0 || (offset >= 10 && offset <= 13) || (offset >= 21 && offset <= 32);
                                }
                                else
                                {
                                    forward = code == WO.AB(23892) || code == WO.AB(23896);
                                }
                            }
                            else if (code <= WO.AB(23900))
                            {
                                int offset = code - WO.AB(23904);
                                int systemOffset = code - WO.AB(23908);
                                forward = offset == 0 || offset == 2 || (offset != 1 && (systemOffset == 0 || systemOffset == 2));
                            }
                            else
                            {
                                int offset = code - WO.AB(23916);
                                forward = code == WO.AB(23912) || offset == 0 || offset == 1 || code == WO.AB(23920);
                            }
                            if (forward)
                            {
                                this.CB(key);
                            }
                        }
                        // When any of ub, uc or ud is non-null, un is set from a table value,
                        // which decides whether the next raw key is handled here.
                        if (this.ub != null || this.uc != null || this.ud != null)
                        {
                            this.un = (WO.AB(23924) != 0);
                        }
                        // handled tells WPF whether this hook has dealt with the message, which
                        // stops further hooks and default processing of it.
                        handled = (WO.AB(23928) != 0);
                    }
                }
                else if (msg == WO.AB(23808) + 2)
                {
                    // RB sends the volume to the web remotes only when ya is zero and wParam
                    // matches.
                    if (wParam.ToInt32() == WO.AB(23932) && this.ya == 0)
                    {
                        this.RB();
                    }
                }
            }
            else if (msg == WO.AB(23812))
            {
                if (wParam.ToInt32() == WO.AB(24012))
                {
                    this.un = (WO.AB(24016) != 0);
                }
            }
            else if (msg == WO.AB(23816))
            {
                // The position is split by a mask and a shift; casting each part to short before
                // double keeps its sign, so it can come out negative.
                this.xg.X = (double)((short)(SBC.AB(lParam) & WO.AB(23936)));
                this.xg.Y = (double)((short)(SBC.AB(lParam) >> WO.AB(23940)));
                // Only a horizontal move beyond a margin from the last X in wl counts: it brings
                // back the arrow cursor and, when the pointer is inside a band measured from the
                // bottom edge and both sides, shows afw.
                if (this.wl > this.xg.X + WO.dao(23944) || this.wl < this.xg.X - WO.dao(23952))
                {
                    if (this.Cursor == Cursors.None)
                    {
                        this.Cursor = Cursors.Arrow;
                    }
                    if (this.xg.Y > base.Height - WO.dao(23960) && this.xg.Y < base.Height - WO.dao(23968) && this.xg.X > (base.Width - WO.dao(23976)) / WO.dao(23984) && this.xg.X < base.Width - (base.Width - WO.dao(23992)) / WO.dao(24000) && !this.afw.IsVisible)
                    {
                        this.afw.Visibility = (Visibility)WO.AB(24008);
                    }
                }
                // wl is updated on every move, so the margin compares each position with the
                // previous one, not with where the cursor was hidden.
                this.wl = this.xg.X;
            }
            else if (msg == WO.AB(23820))
            {
                // The player kind in wz.player decides the path: one kind is handled by
                // HandlePlayerGraphEvent with this window as its callback, the other passes a
                // player state in wParam.
                if ((int)this.wz.player == WO.AB(23824))
                {
                    HandlePlayerGraphEvent.Run(this.wz, this);
                }
                else
                {
                    this.CB(hwnd, (VIPplayer.PlayerState)SBC.AB(wParam));
                }
            }
            else if (msg == WO.AB(23820) + 1)
            {
                // The message right after it passes a value in wParam to the string overload of
                // CB, sets a fixed player state, then moves on with WB.
                this.CB(hwnd, VO.AB(20436), SBC.AB(wParam));
                this.CB(hwnd, (VIPplayer.PlayerState)WO.AB(23836));
                this.WB();
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Clears the typed text wo and the last key wn and stops the timer, so it ticks once per
        /// restart.
        /// </summary>
        private void KeyDelay_Tick(object sender, EventArgs e)
        {
            this.wo = string.Empty;
            this.wn = (Key)WO.AB(24020);
            this.xx.Stop();
        }
        /// <summary>
        /// Each slider handler copies the event and this window into a small object and runs its AB
        /// on the MyContext scheduler; CancellationToken.None means the task cannot be cancelled
        /// before it starts.
        /// </summary>
        private void RecordVolumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            PlayerWindow.UF uF = new PlayerWindow.UF();
            uF.bqq = e;
            uF.bqp = this;
            Task.Factory.StartNew(new Action(uF.AB), CancellationToken.None, (TaskCreationOptions)WO.AB(24024), MyContext);
        }
        private void AutoVolume_Check(object sender, RoutedEventArgs e)
        {
            // zr and yp.EnableAutoVolume are set from table values; the player is told only when
            // wz exists.
            this.zr = (WO.AB(24028) != 0);
            this.yp.EnableAutoVolume = WO.AB(24032);
            if (this.wz != null)
            {
                SetAutoVolume.Run(this.wz, WO.AB(24036) != 0);
            }
        }
        private void AutoVolume_UnCheck(object sender, RoutedEventArgs e)
        {
            this.zr = (WO.AB(24040) != 0);
            this.yp.EnableAutoVolume = WO.AB(24044);
            if (this.wz != null)
            {
                SetAutoVolume.Run(this.wz, WO.AB(24048) != 0);
            }
        }
        private void Microphone_Check(object sender, RoutedEventArgs e)
        {
            StartMic.Run(this.wz);
        }
        private void Microphone_UnCheck(object sender, RoutedEventArgs e)
        {
            StopMic.Run(this.wz);
        }
        private void LineIn_Check(object sender, RoutedEventArgs e)
        {
            StartLineIn.Run(this.wz);
        }
        private void LineIn_UnCheck(object sender, RoutedEventArgs e)
        {
            StopLineIn.Run(this.wz);
        }
        private void EngineSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            PlayerWindow.VF vF = new PlayerWindow.VF();
            vF.bqs = e;
            vF.bqr = this;
            Task.Factory.StartNew(new Action(vF.AB), CancellationToken.None, (TaskCreationOptions)WO.AB(24052), MyContext);
        }
        private void ChannelSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            PlayerWindow.WF wF = new PlayerWindow.WF();
            wF.bqu = e;
            wF.bqt = this;
            Task.Factory.StartNew(new Action(wF.AB), CancellationToken.None, (TaskCreationOptions)WO.AB(24056), MyContext);
        }
        private void VolumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            PlayerWindow.XF xF = new PlayerWindow.XF();
            xF.bqw = e;
            xF.bqv = this;
            Task.Factory.StartNew(new Action(xF.AB), CancellationToken.None, (TaskCreationOptions)WO.AB(24060), MyContext);
        }
        private void Mic1VolumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            PlayerWindow.YF yF = new PlayerWindow.YF();
            yF.bqy = e;
            yF.bqx = this;
            // The null check is made here before queueing, because YF.AB itself uses wz without
            // checking it.
            if (this.wz != null)
            {
                Task.Factory.StartNew(new Action(yF.AB), CancellationToken.None, (TaskCreationOptions)WO.AB(24064), MyContext);
            }
        }
        /// <summary>
        /// Runs ShowPlayNextMode through age's dispatcher at the priority ATB.AB gives, so it can
        /// be asked for from any thread.
        /// </summary>
        public void ScheduleRefresh()
        {
            this.age.Dispatcher.BeginInvoke(new Action(this.ShowPlayNextMode), ATB.AB(WO.AB(24068)));
        }
        public void UpdateMuteButtonForeground()
        {
            // Gray when xn is set, gold otherwise; UpdateLayout applies the new color at once.
            if (this.xn)
            {
                this.agk.Foreground = Brushes.Gray;
                this.agk.UpdateLayout();
                return;
            }
            if (!this.xn)
            {
                this.agk.Foreground = Brushes.Gold;
                this.agk.UpdateLayout();
            }
        }
        public void UpdateRecordButtonForeground()
        {
            // Red when EnableAudioRecord equals the table value, gray otherwise; the layout pass
            // is made on aga.
            if (this.yp.EnableAudioRecord == WO.AB(24072))
            {
                this.agb.Foreground = Brushes.Red;
                this.aga.UpdateLayout();
                return;
            }
            this.agb.Foreground = Brushes.Gray;
            this.aga.UpdateLayout();
        }
        /// <summary>
        /// The click is marked with a table value and its action is deferred to the dispatcher
        /// through ZF, which picks the action by comparing the sender with the window's buttons.
        /// </summary>
        private void MenuButton_Click(object sender, RoutedEventArgs e)
        {
            PlayerWindow.ZF zF = new PlayerWindow.ZF();
            zF.bra = this;
            e.Handled = (WO.AB(24076) != 0);
            zF.bqz = (Button)sender;
            base.Dispatcher.BeginInvoke(new Action(zF.AB), ATB.AB(WO.AB(24080)));
        }
        private void SearchLabel_ContentChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // While aac is visible (Visibility value 0), each change restarts aad's countdown;
            // otherwise aac is given a table visibility and the countdown starts, so the search
            // text is cleared a fixed time after its last change.
            if ((byte)this.aac.Visibility == 0)
            {
                this.aad.Interval = TimeSpan.FromSeconds(WO.dao(24084));
                // Stopping before starting makes the interval count again from now.
                if (this.aad.IsEnabled)
                {
                    this.aad.Stop();
                    this.aad.Start();
                    return;
                }
                this.aad.Start();
                return;
            }
            else
            {
                this.aac.Visibility = (Visibility)WO.AB(24092);
                this.aad.Interval = TimeSpan.FromSeconds(WO.dao(24084));
                this.aad.Start();
            }
        }
        /// <summary>
        /// Ends the search entry: aac's text is cleared, which MiniListDataGrid_PreviewKeyDown
        /// reads as no search being typed, and aac gets a table visibility.
        /// </summary>
        private void SearchLabelTimeout_Tick(object sender, EventArgs e)
        {
            this.aad.Stop();
            this.aac.Content = null;
            this.aac.Visibility = (Visibility)WO.AB(24096);
        }
        /// <summary>
        /// The scale is the window width over aax, and the font and the three saved column widths
        /// from yp are multiplied by it. Example: width 1920 over aax 1280 gives 1.5, so a saved
        /// title width of 300 becomes 450.
        /// </summary>
        private void UpdateDataGridColumnWidth()
        {
            double num = base.Width / this.aax;
            this.afr.FontSize = WO.dao(24100) * num;
            this.afr.Columns[WO.AB(24108)].Width = NewColumnWidth.Create(this.yp.VIPListTitleWidth * num);
            this.afr.Columns[WO.AB(24112)].Width = NewColumnWidth.Create(this.yp.VIPListSingerWidth * num);
            this.afr.Columns[WO.AB(24116)].Width = NewColumnWidth.Create(this.yp.VIPListLyricWidth * num);
            this.afr.UpdateLayout();
        }
        private void SearchMiniList(string str)
        {
            this.xz.DoSearch(str, WO.AB(24120), WO.AB(24124), WO.AB(24128), WO.AB(24132), WO.AB(24136), VO.AB(15494));
        }
        private void MiniListDataGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.UpdateDataGridColumnWidth();
        }
        /// <summary>
        /// The grid's own sort is cancelled and done by hand. The new direction comes from the
        /// current one; GetValueOrDefault reads a null direction as Ascending, so HasValue is
        /// checked to tell null and Ascending apart.
        /// </summary>
        private void MiniListDataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            e.Handled = (WO.AB(24140) != 0);
            DataGridColumn column = e.Column;
            ListSortDirection? sortDirection = column.SortDirection;
            bool toggle = ((int)sortDirection.GetValueOrDefault() != 0) ? (WO.AB(24148) != 0) : ((sortDirection.HasValue ? 1 : 0) == WO.AB(24144));
            ListSortDirection direction = (ListSortDirection)(toggle ? WO.AB(24156) : WO.AB(24152));
            column.SortDirection = new ListSortDirection?(direction);
            // A click on the same header as last time reverses the list in place instead of
            // sorting it again.
            if (RTB.AB(this.aai, column.Header.ToString()))
            {
                this.xz.ReverseSongs();
            }
            else
            {
                this.xz.SortSongs(direction, column);
            }
            // aai is updated after sorting so the next click compares with this header.
            this.aai = e.Column.Header.ToString();
        }
        private void MiniListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DependencyObject dependencyObject = (DependencyObject)e.OriginalSource;
            // Acts only when FindDataGridRow finds a row from the clicked element; the event is
            // marked either way.
            if (FindDataGridRow.From(dependencyObject) != null)
            {
                try
                {
                    // When the JGB state of yj matches the VO string, the selection is queued;
                    // otherwise it is played now, yi remembers it, and WB runs when CB returns
                    // less than the table value. Play_Click and the key handler follow the same
                    // pattern.
                    if (RTB.AB(JGB.AB(this.yj), VO.AB(14203)))
                    {
                        this.BeginAddReservedList();
                    }
                    else
                    {
                        // SelectedItem must be a SongInfo; otherwise the cast throws and the
                        // message box shows the exception.
                        SongInfo songData = (SongInfo)this.afr.SelectedItem;
                        this.yi = songData;
                        if (this.CB(songData) < WO.AB(24160))
                        {
                            this.WB();
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
            e.Handled = (WO.AB(24164) != 0);
        }
        private void Play_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (RTB.AB(JGB.AB(this.yj), VO.AB(14203)))
                {
                    this.BeginAddReservedList();
                }
                else
                {
                    SongInfo songData = (SongInfo)this.afr.SelectedItem;
                    this.yi = songData;
                    if (this.CB(songData) < WO.AB(24168))
                    {
                        this.WB();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        private void BeginAddReservedList()
        {
            // Queueing is deferred to the dispatcher, so it runs after the current input event has
            // finished.
            base.Dispatcher.BeginInvoke(new Action(this.QueueSelectedSongs), ATB.AB(WO.AB(24172)));
        }
        private void BeginInsertReservedListAtFirstIndex()
        {
            base.Dispatcher.BeginInvoke(new Action(this.QueueSelectedSongsFirst), ATB.AB(WO.AB(24176)));
        }
        private void AddReseredList(object sender, RoutedEventArgs e)
        {
            this.BeginAddReservedList();
        }
        private void InsertReseredList(object sender, RoutedEventArgs e)
        {
            this.BeginInsertReservedListAtFirstIndex();
        }
        private void Exit_SongsList(object sender, RoutedEventArgs e)
        {
            this.Exit_SongsList();
        }
        /// <summary>
        /// Hides the list and stores the current column widths in yp divided by the same ratio
        /// UpdateDataGridColumnWidth uses, so they are kept at unscaled size; the int cast drops
        /// any fraction. Example: 450 at ratio 1.5 stores 300.
        /// </summary>
        private void Exit_SongsList()
        {
            this.afr.Visibility = (Visibility)WO.AB(24180);
            double num = base.Width / this.aax;
            this.afr.SelectedItem = null;
            this.yp.VIPListTitleWidth = (int)(this.afr.Columns[WO.AB(24184)].Width.Value / num);
            this.yp.VIPListSingerWidth = (int)(this.afr.Columns[WO.AB(24188)].Width.Value / num);
            this.yp.VIPListLyricWidth = (int)(this.afr.Columns[WO.AB(24192)].Width.Value / num);
        }
        private void MiniListDataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only one key acts: with no search text in aac it queues or plays the selection, and
            // with search text it runs a search on that text instead.
            Key key = e.Key;
            if ((int)key != WO.AB(24196))
            {
                return;
            }
            if (this.aac.Content == null)
            {
                try
                {
                    if (RTB.AB(JGB.AB(this.yj), VO.AB(14203)))
                    {
                        e.Handled = (WO.AB(24200) != 0);
                        this.BeginAddReservedList();
                    }
                    else
                    {
                        SongInfo songData = (SongInfo)this.afr.SelectedItem;
                        this.yi = songData;
                        if (this.CB(songData) < WO.AB(24204))
                        {
                            this.WB();
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
            else
            {
                if (this.aac.Content != null)
                {
                    this.SearchMiniList(this.aac.Content.ToString());
                }
            }
        }
        private void MiniListDataGrid_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // With the table modifier held, one key queues the selection at the end and another
            // queues it at the front.
            if ((int)Keyboard.Modifiers == WO.AB(24208))
            {
                if ((int)e.Key == WO.AB(24212))
                {
                    this.BeginAddReservedList();
                    e.Handled = (WO.AB(24216) != 0);
                }
                if ((int)e.Key == WO.AB(24220))
                {
                    this.BeginInsertReservedListAtFirstIndex();
                    e.Handled = (WO.AB(24224) != 0);
                }
            }
        }
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            // With the table modifier held, one key schedules QE on the dispatcher and another
            // marks the event and calls UB.
            if ((int)Keyboard.Modifiers == WO.AB(24228))
            {
                int key = (int)e.Key;
                if (key == WO.AB(24232))
                {
                    base.Dispatcher.BeginInvoke(new Action(this.QE), ATB.AB(WO.AB(24244)));
                }
                else if (key == WO.AB(24236))
                {
                    e.Handled = (WO.AB(24240) != 0);
                    this.UB();
                }
            }
        }
        private void ReservedContextMenu_Click(object sender, RoutedEventArgs e)
        {
            // The item's CommandParameter carries its ContextMenu, and the menu's PlacementTarget
            // is the reserved label; the label's text is the order number, which with the label's
            // requester finds the queued song.
            MenuItem menuItem = (MenuItem)sender;
            ContextMenu contextMenu = (ContextMenu)menuItem.CommandParameter;
            MyLabel myLabel = (MyLabel)contextMenu.PlacementTarget;
            string name = menuItem.Name;
            int orderNumber = int.Parse(myLabel.Content.ToString());
            SongInfo songData = this.xz.GetQueuedSong(orderNumber, myLabel.Requester);
            if (name != null)
            {
                // The name-to-case table is built on first use and kept in JO.YB; a menu item
                // whose name is not in it does nothing.
                if (JO.YB == null)
                {
                    Dictionary<string, int> dictionary = new Dictionary<string, int>(WO.AB(24248));
                    dictionary.Add(VO.AB(20473), WO.AB(24252));
                    dictionary.Add(VO.AB(20484), WO.AB(24256));
                    dictionary.Add(VO.AB(20493), WO.AB(24260));
                    dictionary.Add(VO.AB(20508), WO.AB(24264));
                    dictionary.Add(VO.AB(20519), WO.AB(24268));
                    dictionary.Add(VO.AB(20534), WO.AB(24272));
                    dictionary.Add(VO.AB(20547), WO.AB(24276));
                    dictionary.Add(VO.AB(20560), WO.AB(24280));
                    dictionary.Add(VO.AB(20579), WO.AB(24284));
                    JO.YB = dictionary;
                }
                int num;
                if (JO.YB.TryGetValue(name, out num))
                {
                    switch (num)
                    {
                        // Empties both bfn and the DJB list of xz before calling CB.
                        case 0:
                            this.xz.bfn.Clear();
                            DJB.AB(this.xz).Clear();
                            this.CB(WO.AB(24288) != 0);
                            break;
                        case 1:
                            // Plays the chosen reserved song now; when the JGB state matches, QB
                            // runs first.
                            this.xr = (WO.AB(24292) != 0);
                            if (RTB.AB(JGB.AB(this.yj), VO.AB(14203)))
                            {
                                this.QB();
                            }
                            this.yi = songData;
                            if (this.CB(songData) < WO.AB(24296))
                            {
                                this.WB();
                            }
                            break;
                        case 2:
                            // Moves the song to a table position by taking it out and inserting it
                            // again.
                            this.xz.bfn.Remove(songData);
                            this.xz.bfn.Insert(WO.AB(24300), songData);
                            this.CB(WO.AB(24304) != 0);
                            break;
                        case 3:
                        {
                            // Swaps the song with the entry a table step before it; the bound test
                            // keeps that index inside the list.
                            int num2 = this.xz.bfn.IndexOf(songData);
                            if (num2 > WO.AB(24308))
                            {
                                int index = num2 - WO.AB(24312);
                                SongInfo songData2 = this.xz.bfn[index];
                                this.xz.bfn[index] = songData;
                                this.xz.bfn[num2] = songData2;
                                this.CB(WO.AB(24316) != 0);
                            }
                            break;
                        }
                        case 4:
                        {
                            // Swaps the song with the entry a table step after it, only while that
                            // index stays below Count.
                            int num3 = this.xz.bfn.IndexOf(songData);
                            if (num3 < this.xz.bfn.Count - WO.AB(24320))
                            {
                                int index = num3 + WO.AB(24324);
                                SongInfo songData3 = this.xz.bfn[index];
                                this.xz.bfn[index] = songData;
                                this.xz.bfn[num3] = songData3;
                                this.CB(WO.AB(24328) != 0);
                            }
                            break;
                        }
                        case 5:
                            // Taking the song out and adding it again moves it to the end of the
                            // queue.
                            this.xz.bfn.Remove(songData);
                            this.xz.bfn.Add(songData);
                            this.CB(WO.AB(24332) != 0);
                            break;
                        case 6:
                            this.xz.bfn.Remove(songData);
                            this.CB(WO.AB(24336) != 0);
                            break;
                        case 7:
                            // Opens the requester box: wv keeps the order number for
                            // RequesterBox_KeyDown, and afj is placed from vj and its own width.
                            this.wv = orderNumber;
                            Canvas.SetLeft(this.afj, (this.vj - this.afj.Width) / WO.dao(24340));
                            this.afj.Visibility = (Visibility)WO.AB(24348);
                            this.afj.Focus();
                            break;
                    }
                }
            }
            e.Handled = (WO.AB(24352) != 0);
        }
        private void RequesterBox_KeyDown(object sender, KeyEventArgs e)
        {
            // On either of two keys the typed requester is stored on the song numbered wv (looked
            // up with an empty requester); wv is then reset and afj hidden.
            if ((int)e.Key == WO.AB(24356) || (int)e.Key == WO.AB(24360))
            {
                e.Handled = (WO.AB(24364) != 0);
                SongInfo songData = this.xz.GetQueuedSong(this.wv, string.Empty);
                SetSongRequester.Run(songData, this.afj.Text);
                this.wv = WO.AB(24368);
                this.afj.Visibility = (Visibility)WO.AB(24372);
                this.CB(true);
            }
        }
        internal void RemoveReservedSong(SongInfo song)
        {
            // xj is rebuilt from scratch: after the song is taken out, each remaining bfn entry
            // gives a requester record from QGB and CHB, and aaw shows the new count. When the
            // count test fails, xj is only cleared.
            this.xj.Clear();
            if (this.xz.bfn.Count > WO.AB(24376))
            {
                this.xz.bfn.Remove(song);
                QFB.AB(this.aaw, this.xz.bfn.Count.ToString());
                for (int i = WO.AB(24380); i < this.xz.bfn.Count; i += WO.AB(24384))
                {
                    this.xj.Add(NewRequesterData.Create(QGB.AB(this.xz.bfn[i]), CHB.AB(this.xz.bfn[i])));
                }
                this.aex.UpdateLayout();
            }
            this.CB(WO.AB(24388) != 0);
        }

        // The command of a key (a raw key, a key of the key map turned into its command key, or a remote's key):
        // the song number typed, volume, tone, the reserved strip, full screen, channel swap and next song.
        internal void CB(Key key)
        {
            // the number typed so far is the one shown, until the entry times out (Timeout_Tick hides xk)
            this.wo = this.xk.Visibility == Visibility.Visible ? Convert.ToString(this.xk.Content) : string.Empty;
            // Digits from either row are appended to the shown number; NumPad keys come after D0
            // to D9 in the Key enum, so key at or above NumPad0 means a pad digit. Example: "12"
            // shown plus NumPad5 gives "125".
            if ((key >= Key.D0 && key <= Key.D9) || (key >= Key.NumPad0 && key <= Key.NumPad9))
            {
                this.xk.Content = this.wo + (key >= Key.NumPad0 ? key - Key.NumPad0 : key - Key.D0).ToString();
                return;
            }
            switch (key)
            {
                case Key.Back:
                    // Back drops the last digit; with nothing typed it does nothing.
                    if (this.wo.Length > 0)
                    {
                        this.xk.Content = this.wo.Substring(0, this.wo.Length - 1);
                    }
                    break;
                case Key.Return:
                    this.KB();
                    break;
                case Key.VolumeUp:
                    this.VolumeUp();
                    this.UD();
                    break;
                case Key.VolumeDown:
                    this.VolumeDown();
                    this.VD();
                    break;
                case Key.F6:
                    this.RaiseTone();
                    break;
                case Key.F5:
                    this.LowerTone();
                    break;
                case Key.Left:
                    this.SelectPreviousReservedItem();
                    break;
                case Key.Right:
                    this.SelectNextReservedItem();
                    break;
                case Key.F9:
                    this.SwapAudioChannel();
                    break;
                case Key.F11:
                    this.UB();
                    break;
                case Key.MediaNextTrack:
                    this.WB();
                    break;
            }
        }

        // The song number shown in xk: reserved while a song plays, else played; an unknown number is told.
        private void KB()
        {
            int number;
            // Nothing happens unless a number is shown and parses as an int; xu is stopped and the
            // entry hidden before the lookup, so a number that finds no song still ends the entry.
            if (this.xk.Visibility != Visibility.Visible || !int.TryParse(Convert.ToString(this.xk.Content), out number))
            {
                return;
            }
            this.xu.Stop();
            this.xk.Visibility = Visibility.Hidden;
            SongInfo songData = this.xz.GetSong(number);
            if (songData == null)
            {
                this.ShowNotice(XJ.DB(this.yp.Language) + " " + number);
                return;
            }
            if (RTB.AB(JGB.AB(this.yj), VO.AB(14203)))
            {
                // The song goes to the end of bfn and aaw shows the new count before CB redraws
                // the queue.
                this.xz.bfn.Add(songData);
                QFB.AB(this.aaw, this.xz.bfn.Count.ToString());
                this.CB(true);
                return;
            }
            this.yi = songData;
            // Here WB runs when CB returns a negative value.
            if (this.CB(songData) < 0)
            {
                this.WB();
            }
        }

        // Shows the mini song list with every song of the library.
        private void HB()
        {
            this.SearchMiniList(string.Empty);
            this.afr.Visibility = Visibility.Visible;
            // The widths are set after the grid is shown, scaled to the current window width.
            this.UpdateDataGridColumnWidth();
            this.afr.Focus();
        }

        // The volume to every web remote.
        private void RB()
        {
            if (this.vo != null)
            {
                // The connections in vo are copied into a new list first, so a connection added or
                // removed while sending cannot break the loop.
                new List<IWebSocketConnection>(this.vo).ForEach(new Action<IWebSocketConnection>(this.RB));
            }
        }

        private void SB()
        {
            if (this.vo != null)
            {
                // Same pattern as RB, calling the SB overload for each connection.
                new List<IWebSocketConnection>(this.vo).ForEach(new Action<IWebSocketConnection>(this.SB));
            }
        }

        private sealed class UF
        {
            public PlayerWindow bqp;
            public RoutedPropertyChangedEventArgs<double> bqq;

            public void AB()
            {
                if (this.bqp.wz != null)
                {
                    // The slider value is divided by 50, so 50 gives 1.0 and 100 gives 2.0.
                    this.bqp.wz.SetRecordVolume(this.bqq.NewValue / 50.0);
                }
            }
        }

        private sealed class VF
        {
            public PlayerWindow bqr;
            public RoutedPropertyChangedEventArgs<double> bqs;

            // a move of the user (the clock only moves it forward a little at a time) seeks the song
            public void AB()
            {
                if (this.bqr.yc > 0 && (this.bqs.NewValue > this.bqs.OldValue + 1.0 || this.bqs.NewValue < this.bqs.OldValue))
                {
                    // yc must be positive; the position is the slider value times yc over 1000.
                    // Example: value 250 with yc 200000 gives position 50000.
                    this.bqr.wz.Position = (long)(this.bqs.NewValue * this.bqr.yc / 1000.0);
                }
            }
        }

        private sealed class WF
        {
            public PlayerWindow bqt;
            public RoutedPropertyChangedEventArgs<double> bqu;

            public void AB()
            {
                if (this.bqt.wz != null)
                {
                    // The balance is the slider value cut to an int.
                    this.bqt.wz.CurrentBalance = (int)this.bqu.NewValue;
                }
            }
        }

        private sealed class XF
        {
            public PlayerWindow bqv;
            public RoutedPropertyChangedEventArgs<double> bqw;

            public void AB()
            {
                if (this.bqv.wz != null)
                {
                    // The player volume is set only when a player exists, but yp.Volume stores the
                    // value as an int either way.
                    this.bqv.wz.SetVolume(this.bqw.NewValue);
                }
                this.bqv.yp.Volume = (int)this.bqw.NewValue;
            }
        }

        private sealed class YF
        {
            public PlayerWindow bqx;
            public RoutedPropertyChangedEventArgs<double> bqy;

            public void AB()
            {
                // Mic 1 volume is the slider value over 50; wz was checked by the handler before
                // this task was queued.
                this.bqx.wz.SetMic1Volume(this.bqy.NewValue / 50.0);
            }
        }

        // The control bar's buttons.
        private sealed class ZF
        {
            public Button bqz;
            public PlayerWindow bra;

            public void AB()
            {
                PlayerWindow owner = this.bra;
                if (this.bqz == owner.afz)
                {
                    owner.QB();
                }
                else if (this.bqz == owner.aga)
                {
                    // Record toggles on the setting: 1 calls the unchecked handler, any other
                    // value the checked one.
                    if (owner.yp.EnableAudioRecord == 1)
                    {
                        owner.RecordOption_Unchecked(this.bqz, new RoutedEventArgs());
                    }
                    else
                    {
                        owner.RecordOption_Checked(this.bqz, new RoutedEventArgs());
                    }
                }
                else if (this.bqz == owner.agc)
                {
                    owner.PlayPause();
                }
                else if (this.bqz == owner.agd)
                {
                    owner.WB();
                }
                else if (this.bqz == owner.age)
                {
                    // Flips PlayNextSong, then refreshes the button's look through the dispatcher.
                    owner.yp.PlayNextSong = !owner.yp.PlayNextSong;
                    owner.ScheduleRefresh();
                }
                else if (this.bqz == owner.agg)
                {
                    // Seeking to position 0 starts the current song again.
                    owner.wz.Position = 0L;
                }
                else if (this.bqz == owner.agh)
                {
                    owner.SwapAudioChannel();
                }
                else if (this.bqz == owner.agi)
                {
                    owner.UB();
                }
                else if (this.bqz == owner.agj)
                {
                    owner.OpenSongCatalog();
                }
                else if (this.bqz == owner.agk)
                {
                    owner.DataProcess1();
                }
            }
        }
    }
}
