/*
 * Drives a two-row karaoke lyric display and handles the player window's events and startup.
 * DisplayText fills the top row (afu) and bottom row (afv) with LyricWord elements built from the
 * lines in xp.axf, and ys is the index of the next line to take. UpdateText is then called with a
 * time value and starts each word once that time reaches the word's start. The flags yv and yw
 * make the rows take turns, and a finished row is refilled with the next line. Window_Loaded
 * builds the decoder and splitter menus, applies saved settings and starts timers and services;
 * SourceInitialized hooks the window handle and creates the player.
 */
using MelveDex;
using MelveDex.EVRPlayer;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

namespace A {
    internal sealed partial class PlayerWindow : Window, GraphEventCallback {

        /// <summary>
        /// Puts the first two lyric lines on screen, but only when lyrics exist and both yv and yw
        /// are set. It resets both rows' word counters, removes every word still shown, and then
        /// builds fresh words for the line in yt (top row) and the line in yu (bottom row).
        /// </summary>
        internal void DisplayText() {
            if (xp != null) {
                // Both flags must be set for the rows to be rebuilt; the flags are cleared here so
                // a second call does nothing until UpdateText sets both again.
                if (yv && yw) {
                    yv = false;
                    yw = false;
                    yq = 0;
                    yr = 0;
                    // Drops any half-built merged "&" word, so a run of "&" tokens from an earlier
                    // line cannot carry over into this one.
                    this.aao = null;
                    // Each word is passed to ReleaseWord before Children.Clear(); Clear alone
                    // would only detach the elements from the panel.
                    for (Int32 i = 0; i < this.afu.Children.Count; i++) {
                        LyricWord word = ((LyricWord)(this.afu.Children[i]));
                        this.ReleaseWord(word);
                    }
                    this.afu.Children.Clear();
                    for (Int32 i = 0; i < this.afv.Children.Count; i++) {
                        LyricWord word = ((LyricWord)(this.afv.Children[i]));
                        this.ReleaseWord(word);
                    }
                    this.afv.Children.Clear();
                    // Reads the lines at the current ys and advances it. If there is only one
                    // line, yu keeps whatever line it held before.
                    if (xp.axf.Count > 0) {
                        this.yt = xp.axf[ys++];
                    }
                    if (xp.axf.Count > 1) {
                        this.yu = xp.axf[ys++];
                    }
                    Color textcolor;
                    Color clr;
                    Color shadowcolor;
                    Brush borderbrush;
                    // Picks the text, fill, shadow and border colors from the line's singer style.
                    // "white"/"blue" use the M set and "green"/"purple" use the F set, and both
                    // latch uf to true. "gray" uses the D set once uf is latched and the M set
                    // before that. "red"/"yellow" always use the D set, and any other style uses
                    // the M set. Nothing in this file resets uf.
                    switch (yt.SingerStyle) {
                        case "white":
                        case "blue":
                            shadowcolor = yp.XMLShadowColorM;
                            borderbrush = yp.TextBorderColorM;
                            clr = yp.MColor;
                            textcolor = yp.PColorM;
                            // Latches uf so that later "gray" lines change from the M colors to
                            // the D colors.
                            if ((uf == false)) {
                                uf = true;
                            }
                            break;
                        case "green":
                        case "purple":
                            clr = yp.FColor;
                            textcolor = yp.PColorF;
                            shadowcolor = yp.XMLShadowColorF;
                            borderbrush = yp.TextBorderColorF;
                            if ((uf == false)) {
                                uf = true;
                            }
                            break;
                        // Example: a "gray" line before any white, blue, green or purple line gets
                        // the M colors; the same style after a "blue" line gets the D colors.
                        case "gray":
                            if (uf) {
                                clr = yp.DColor;
                                textcolor = yp.PColorD;
                                shadowcolor = yp.XMLShadowColorD;
                                borderbrush = yp.TextBorderColorD;
                            }
                            else {
                                clr = yp.MColor;
                                textcolor = yp.PColorM;
                                shadowcolor = yp.XMLShadowColorM;
                                borderbrush = yp.TextBorderColorM;
                            }
                            break;
                        case "red":
                        case "yellow":
                            clr = yp.DColor;
                            textcolor = yp.PColorD;
                            shadowcolor = yp.XMLShadowColorD;
                            borderbrush = yp.TextBorderColorD;
                            break;
                        default:
                            clr = yp.MColor;
                            textcolor = yp.PColorM;
                            shadowcolor = yp.XMLShadowColorM;
                            borderbrush = yp.TextBorderColorM;
                            break;
                    }
                    // Creates one word per token in bnf, using the matching start time in AB. The
                    // font size is the configured size multiplied by xi. Each word's duration is
                    // the gap to the next token's start time.
                    for (Int32 i = 0; i < yt.bnf.Count; i++) {
                        if ((i < (yt.bnf.Count - 1))) {
                            // A run of consecutive tokens containing "&" collapses into a single
                            // word. The first token in the run creates it, and every later token
                            // increments nextLine and appends its own duration and start time.
                            if (yt.bnf[i].Contains("&")) {
                                if ((aao == null)) {
                                    this.aao = new LyricWord("&", yt.AB[i], borderbrush, this.ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, (yp.XMLFontSize * this.xi), (yt.AB[(i + 1)] - yt.AB[i]), textcolor, clr, shadowcolor);
                                }
                                else {
                                    aao.nextLine += 1;
                                    aao.lyricDurations.Add((yt.AB[(i + 1)] - yt.AB[i]));
                                    aao.lyricTimes.Add(yt.AB[i]);
                                }
                                // The run ends when the next token has no "&". The merged word's
                                // text becomes its nextLine count, it is added to the row, and aao
                                // is cleared for the next run.
                                if ((yt.bnf[(i + 1)].Contains("&") == false)) {
                                    this.aao.tb.Text = (aao.nextLine + "");
                                    this.afu.Children.Add(this.aao);
                                    this.aao = null;
                                }
                            }
                            else {
                                // Example: with AB = [1000, 1400, 2000], the first word lasts 1400
                                // - 1000 = 400 and the second lasts 2000 - 1400 = 600.
                                LyricWord word = new LyricWord(yt.bnf[i], yt.AB[i], borderbrush, this.ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, (yp.XMLFontSize * this.xi), (yt.AB[(i + 1)] - yt.AB[i]), textcolor, clr, shadowcolor);
                                this.afu.Children.Add(word);
                            }
                        }
                        else {
                            // The last token has no following start time, so it reuses the gap
                            // before it: with the times above it also gets 600. A one-token line
                            // gets 0. The last token is never merged, even if it contains "&".
                            LyricWord word = new LyricWord(yt.bnf[i], yt.AB[i], borderbrush, this.ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, (yp.XMLFontSize * this.xi), ((i > 0) ? (yt.AB[i] - yt.AB[(i - 1)]) : 0), textcolor, clr, shadowcolor);
                            this.afu.Children.Add(word);
                        }
                    }
                    // The bottom row does not merge "&" tokens. It uses the colors chosen from
                    // yt's style, not from yu's.
                    for (Int32 i = 0; i < yu.bnf.Count; i++) {
                        if ((i < (yu.bnf.Count - 1))) {
                            LyricWord word = new LyricWord(yu.bnf[i], yu.AB[i], borderbrush, this.ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, (yp.XMLFontSize * this.xi), (yu.AB[(i + 1)] - yu.AB[i]), textcolor, clr, shadowcolor);
                            this.afv.Children.Add(word);
                        }
                        else {
                            LyricWord word = new LyricWord(yu.bnf[i], yu.AB[i], borderbrush, this.ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, (yp.XMLFontSize * this.xi), ((i > 0) ? (yu.AB[i] - yu.AB[(i - 1)]) : 0), textcolor, clr, shadowcolor);
                            this.afv.Children.Add(word);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called with the current time in the same units as the AB start times. It starts at most
        /// one word per row per call, so each call can light at most one top-row word and one
        /// bottom-row word. The top row only runs while yv is false and the bottom row only while
        /// yw is false, and each row's completion flips both flags so the rows alternate. When no
        /// lyrics are loaded, it forces a garbage collection instead.
        /// </summary>
        private void UpdateText(Int64 a) {
            if (this.DoingNotes()) {
                if ((yq < this.afu.Children.Count) && (yq < yt.AB.Count)) {
                    // A word starts once the time reaches its start time. For example, with AB =
                    // [1000, 1400], a call with a = 1200 starts only word 0 and the next call with
                    // a ≥ 1400 starts word 1.
                    if ((a >= yt.AB[yq]) && (yv == false)) {
                        LyricWord word = ((LyricWord)(this.afu.Children[yq]));
                        yq += 1;
                        word.StartLyrics();
                        // The last top-row word has started. yv now blocks the top row and
                        // clearing yw lets the bottom row run. The next line is loaded into yt
                        // only if one remains, which leaves the visible words in place.
                        if ((yq == this.afu.Children.Count)) {
                            this.yv = true;
                            if ((xp.axf.Count > ys)) {
                                this.yt = xp.axf[ys++];
                            }
                            this.yw = false;
                        }
                    }
                }
                else {
                    // The top row is rebuilt only after it has finished (yv) and before the bottom
                    // row has started any word (yr == 0). It also needs a line to remain past ys.
                    // The new words come from yt, which was loaded when the row finished.
                    if ((yv && (yr == 0))) {
                        if ((xp.axf.Count > ys)) {
                            foreach (LyricWord k in this.afu.Children) {
                                this.ReleaseWord(k);
                            }
                            this.afu.Children.Clear();
                            Color textcolor;
                            Color clr;
                            Color shadowcolor;
                            Brush borderbrush;
                            switch (yt.SingerStyle) {
                                case "white":
                                case "blue":
                                    shadowcolor = yp.XMLShadowColorM;
                                    borderbrush = yp.TextBorderColorM;
                                    clr = yp.MColor;
                                    textcolor = yp.PColorM;
                                    if ((uf == false)) {
                                        uf = true;
                                    }
                                    break;
                                case "green":
                                case "purple":
                                    clr = yp.FColor;
                                    textcolor = yp.PColorF;
                                    shadowcolor = yp.XMLShadowColorF;
                                    borderbrush = yp.TextBorderColorF;
                                    if ((uf == false)) {
                                        uf = true;
                                    }
                                    break;
                                case "gray":
                                    if (uf) {
                                        clr = yp.DColor;
                                        textcolor = yp.PColorD;
                                        shadowcolor = yp.XMLShadowColorD;
                                        borderbrush = yp.TextBorderColorD;
                                    }
                                    else {
                                        clr = yp.MColor;
                                        textcolor = yp.PColorM;
                                        shadowcolor = yp.XMLShadowColorM;
                                        borderbrush = yp.TextBorderColorM;
                                    }
                                    break;
                                case "red":
                                case "yellow":
                                    clr = yp.DColor;
                                    textcolor = yp.PColorD;
                                    shadowcolor = yp.XMLShadowColorD;
                                    borderbrush = yp.TextBorderColorD;
                                    break;
                                default:
                                    clr = yp.MColor;
                                    textcolor = yp.PColorM;
                                    shadowcolor = yp.XMLShadowColorM;
                                    borderbrush = yp.TextBorderColorM;
                                    break;
                            }
                            for (Int32 i = 0; i < yt.bnf.Count; i++) {
                                if ((i < (yt.bnf.Count - 1))) {
                                    LyricWord word = new LyricWord(yt.bnf[i], yt.AB[i], borderbrush, this.ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, (yp.XMLFontSize * this.xi), (yt.AB[(i + 1)] - yt.AB[i]), textcolor, clr, shadowcolor);
                                    this.afu.Children.Add(word);
                                }
                                else {
                                    LyricWord word = new LyricWord(yt.bnf[i], yt.AB[i], borderbrush, this.ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, (yp.XMLFontSize * this.xi), ((i > 0) ? (yt.AB[i] - yt.AB[(i - 1)]) : 0), textcolor, clr, shadowcolor);
                                    this.afu.Children.Add(word);
                                }
                            }
                            // Resetting the counter points the top row at its new first word. That
                            // word still waits for yv to be cleared by the bottom row finishing.
                            yq = 0;
                        }
                    }
                }
                // Unlike the top row, this check does not compare yr against yu.AB.Count. It
                // relies on afv having exactly one word per AB entry, as built above.
                if ((yr < this.afv.Children.Count) && (yw == false)) {
                    if ((a >= yu.AB[yr])) {
                        LyricWord word = ((LyricWord)(this.afv.Children[yr]));
                        yr += 1;
                        word.StartLyrics();
                        // The bottom row has finished. Its counter resets, clearing yv lets the
                        // top row run again, and the next line goes into yu. Setting yw blocks the
                        // bottom row and triggers its rebuild below.
                        if ((yr == this.afv.Children.Count)) {
                            yr = 0;
                            this.yv = false;
                            if ((xp.axf.Count > ys)) {
                                this.yu = xp.axf[ys++];
                            }
                            this.yw = true;
                        }
                    }
                }
                // This rebuilds the bottom row from yu. yw stays set until the top row finishes,
                // so the rebuild repeats on every call while yq is still 0. Once the top row
                // starts its first word, the bottom row's words stay as built.
                if ((yw && (yq == 0))) {
                    foreach (LyricWord k in this.afv.Children) {
                        this.ReleaseWord(k);
                    }
                    this.afv.Children.Clear();
                    Color textcolor;
                    Color clr;
                    Color shadowcolor;
                    Brush borderbrush;
                    switch (yu.SingerStyle) {
                        case "white":
                        case "blue":
                            shadowcolor = yp.XMLShadowColorM;
                            borderbrush = yp.TextBorderColorM;
                            clr = yp.MColor;
                            textcolor = yp.PColorM;
                            if ((uf == false)) {
                                uf = true;
                            }
                            break;
                        case "green":
                        case "purple":
                            clr = yp.FColor;
                            textcolor = yp.PColorF;
                            shadowcolor = yp.XMLShadowColorF;
                            borderbrush = yp.TextBorderColorF;
                            if ((uf == false)) {
                                uf = true;
                            }
                            break;
                        case "gray":
                            if (uf) {
                                clr = yp.DColor;
                                textcolor = yp.PColorD;
                                shadowcolor = yp.XMLShadowColorD;
                                borderbrush = yp.TextBorderColorD;
                            }
                            else {
                                clr = yp.MColor;
                                textcolor = yp.PColorM;
                                shadowcolor = yp.XMLShadowColorM;
                                borderbrush = yp.TextBorderColorM;
                            }
                            break;
                        case "red":
                        case "yellow":
                            clr = yp.DColor;
                            textcolor = yp.PColorD;
                            shadowcolor = yp.XMLShadowColorD;
                            borderbrush = yp.TextBorderColorD;
                            break;
                        default:
                            clr = yp.MColor;
                            textcolor = yp.PColorM;
                            shadowcolor = yp.XMLShadowColorM;
                            borderbrush = yp.TextBorderColorM;
                            break;
                    }
                    for (Int32 i = 0; i < yu.bnf.Count; i++) {
                        if ((i < (yu.bnf.Count - 1))) {
                            LyricWord word = new LyricWord(yu.bnf[i], yu.AB[i], borderbrush, this.ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, (yp.XMLFontSize * this.xi), (yu.AB[(i + 1)] - yu.AB[i]), textcolor, clr, shadowcolor);
                            this.afv.Children.Add(word);
                        }
                        else {
                            LyricWord word = new LyricWord(yu.bnf[i], yu.AB[i], borderbrush, this.ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, (yp.XMLFontSize * this.xi), ((i > 0) ? (yu.AB[i] - yu.AB[(i - 1)]) : 0), textcolor, clr, shadowcolor);
                            this.afv.Children.Add(word);
                        }
                    }
                }
            }
            else {
                // Without lyrics, each call blocks until finalizers pending at that moment have
                // run.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
            }
        }

        // a word leaves the screen: its animation and text go
        private void ReleaseWord(LyricWord word) {
            XGB.AB(word);
        }

        // the .lrc lyrics (xp) are shown while the song has them (searchGKList keeps xp only for a song with two lines or more)
        private bool DoingNotes() {
            return xp != null;
        }

        private void Window_Closing(object sender, System.EventArgs e) {
            // CloseAndCleanUp is queued rather than run here. With priority value 1
            // (DispatcherPriority.SystemIdle), it runs after this handler returns, once the
            // dispatcher has no higher-priority work. The closing itself is not cancelled here.
            DispatcherOperation op = this.Dispatcher.BeginInvoke(new Action(this.CloseAndCleanUp), (DispatcherPriority)Convert.ToInt32(1));
        }

        private void Window_SourceInitialized(object sender, EventArgs e) {
            // The HID remote is started before the window's handle is hooked, and only when
            // HasPs3Remote reports one.
            if (this.HasPs3Remote()) {
                this.StartHidRemote();
            }
            // A WPF window has a native handle only from SourceInitialized onward. That is why the
            // message hook, the raw keyboard input and the player are all set up in this handler.
            this.xe = ((HwndSource)(PresentationSource.FromDependencyObject(this)));
            this.xf = new HwndSourceHook(this.WndProcHook);
            // RawKeyboard receives the window handle before WndProcHook is attached, so the hook
            // sees window messages only from the AddHook call on.
            rawKeyboard = new RawKeyboard(xe.Handle);
            xe.AddHook(xf);
            this.xc = xe.Handle;
            agn.Value = yp.Volume;
            // The volume slider is set from the saved volume before the player is created.
            this.CreatePlayer();
        }

        /// <summary>
        /// Passes the two numbers to the player's SC call. It does nothing when there is no player
        /// or when yj has an empty Source.
        /// </summary>
        private void PB(short CodecNumber, short DelNumber) {
            if ((this.wz != null)) {
                if ((yj.Source != string.Empty)) {
                    this.wz.SC(CodecNumber, DelNumber);
                }
            }
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e) {
            // Rescaling runs only while the window is active; un is set by Window_Activated and
            // cleared by Window_Deactivated.
            if (un) {
                this.RescaleToWindow();
                this.refresh_size();
                this.UpdateLayout();
            }
            // Leaving the event unhandled lets other SizeChanged handlers still run.
            e.Handled = false;

            Console.WriteLine("Window Width:" + vj);
        }

        private void Window_LocationChanged(object sender, EventArgs e) {
            // Only the first entry of Screen.AllScreens is measured, and only its width is used.
            System.Drawing.Size ab = System.Windows.Forms.Screen.AllScreens[0].Bounds.Size;

            // Example: with a first screen 1920 wide, a window whose Left is 1920 or more has
            // moved past it, so tx is set to 0. The value is left unchanged when the window moves
            // back.
            if ((this.Left >= ab.Width)) {
                tx = 0;
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            e.Handled = false;
            // DragMove lets the window be dragged from any point a left click reaches here. WPF
            // throws if it is called while the left button is not pressed.
            this.DragMove();
        }

        private void kPlayer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            e.Handled = false;
            // Clicks are counted without any time limit. The first click drags and sets yl to 1;
            // the second calls UB and resets yl to 0. Two clicks far apart in time still count as
            // a pair.
            yl = (yl + 1);
            if ((yl >= 2)) {
                yl = 0;
                this.UB();
            } else {
                this.DragMove();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // The wait cursor covers the menu building, settings and file loading below. It is set
            // back to the arrow before the timers, the remote server and the sleeps.
            this.Cursor = System.Windows.Input.Cursors.Wait;
            this.xd = this.WindowState;
            this.FC();
            if (vd) {
                MenuItem flacItem = new MenuItem();
                flacItem.Name = "FLACv2";
                flacItem.Header = ("FLACv2");
                flacItem.IsCheckable = true;
                flacItem.Checked += this.ChooseAudioDecoder;
                // continue to display menu after the click
                flacItem.StaysOpenOnClick = true;
                // All three optional decoder items compare PreferAudioDecoder with 0. When the
                // value is 0, every one of them that was created starts checked.
                if ((((int)(yp.PreferAudioDecoder)) == 0)) {
                    flacItem.IsChecked = true;
                }
                aem.Items.Add(flacItem);
            }
            if (vf) {
                MenuItem lsDecoderItem = new MenuItem();
                lsDecoderItem.Name = ("LSDecoder");
                lsDecoderItem.Header = ("LSDecoder");
                lsDecoderItem.IsCheckable = true;
                lsDecoderItem.Checked += this.ChooseAudioDecoder;
                // continue to display menu after the click
                lsDecoderItem.StaysOpenOnClick = true;
                if ((((int)(yp.PreferAudioDecoder)) == 0)) {
                    lsDecoderItem.IsChecked = true;
                }
                aem.Items.Add(lsDecoderItem);
            }
            if (ve) {
                MenuItem lavSourceItem = new MenuItem();
                lavSourceItem.Name = ("lavsplitter_source");
                lavSourceItem.Header = ("lavsplitter source");
                lavSourceItem.IsCheckable = true;
                lavSourceItem.Checked += this.ChooseAudioDecoder;
                // continue to display menu after the click
                lavSourceItem.StaysOpenOnClick = true;
                if ((((int)(yp.PreferAudioDecoder)) == 0)) {
                    lavSourceItem.IsChecked = true;
                }
                aem.Items.Add(lavSourceItem);
            }
            // The Haali item for VOB is always added. The LAV items for VOB and MKV depend on vi,
            // and the Haali item for MKV depends on vh. Each item is checked when its header text
            // equals the stored splitter name.
            MenuItem haaliVobItem = new MenuItem();
            haaliVobItem.Header = ("Haali Splitter");
            haaliVobItem.IsCheckable = true;
            haaliVobItem.Checked += this.ChooseSplitterVOB;
            // continue to display menu after the click
            haaliVobItem.StaysOpenOnClick = true;
            if (((yp.VOBSPLITTER == "Haali Splitter") == true)) {
                haaliVobItem.IsChecked = true;
            }
            acg.Items.Add(haaliVobItem);
            if (vi) {
                MenuItem lavVobItem = new MenuItem();
                lavVobItem.Header = ("LAV Splitter");
                lavVobItem.IsCheckable = true;
                lavVobItem.Checked += this.ChooseSplitterVOB;
                // continue to display menu after the click
                lavVobItem.StaysOpenOnClick = true;
                if (((yp.VOBSPLITTER == "LAV Splitter") == true)) {
                    lavVobItem.IsChecked = true;
                }
                acg.Items.Add(lavVobItem);
            }
            if (vi) {
                MenuItem lavMkvItem = new MenuItem();
                lavMkvItem.Header = ("LAV Splitter");
                lavMkvItem.IsCheckable = true;
                lavMkvItem.Checked += this.ChooseSplitterMKV;
                // continue to display menu after the click
                lavMkvItem.StaysOpenOnClick = true;
                if (((yp.MKVSPLITTER == "LAV Splitter") == true)) {
                    lavMkvItem.IsChecked = true;
                }
                ach.Items.Add(lavMkvItem);
            }
            if (vh) {
                MenuItem haaliMkvItem = new MenuItem();
                haaliMkvItem.Header = ("Haali Splitter");
                haaliMkvItem.IsCheckable = true;
                haaliMkvItem.Checked += this.ChooseSplitterMKV;
                // continue to display menu after the click
                haaliMkvItem.StaysOpenOnClick = true;
                if (((yp.MKVSPLITTER == "Haali Splitter") == true)) {
                    haaliMkvItem.IsChecked = true;
                }
                ach.Items.Add(haaliMkvItem);
            }
            // ++++++++++++++ Background +++++++++++++++++
            if ((yp.ShuffleBG == 1)) {
                this.abx.IsChecked = true;
            }
            // Reads the DirectShow devices in the category held by zq into zn.
            this.zn = DirectShowLib.DsDevice.GetDevicesOfCat(this.zq);
            // ++++++++++++++ Characters ID +++++++++++++++++
            this.uk = FontSettings.GetColors();
            this.ul = FontSettings.GetFontWeights();
            this.um = FontSettings.GetFontStyles();
            // ++++++++++++++ Fonts +++++++++++++++++
            foreach (FontFamily font in System.Windows.Media.Fonts.SystemFontFamilies) {
                if ((font.Source != null)) {
                    if ((font.Source == yp.Font)) {
                        this.ug = font;
                    }
                }
            }
            xz = ww.Config;
            // Keeps the delete folder the same in the settings and in the config. An empty setting
            // adopts the config's bfv, and otherwise the setting overwrites bfv.
            if ((yp.DeleteFolder == string.Empty)) {
                yp.DeleteFolder = xz.bfv;
            }
            else {
                xz.bfv = yp.DeleteFolder;
            }
            afr.ItemsSource = xz.ShownSongs();
            // Using the window itself as DataContext lets XAML bindings reach its own properties.
            this.DataContext = this;
            xz.LoadClaps(yp.ClapsLocation);
            xz.LoadBackgroundImages(yp.BackGroundImageLocation);
            xz.LoadBackgroundFiles(yp.BackGroundVideoLocation);
            this.DisplayScreenInfos();
            aaq.X = ((int)(this.Left));
            aaq.Y = ((int)(this.Top));
            uy = ElementImage.Of(this.aft, false);
            uz = ElementImage.Of(this.afi, false);
            this.SetMenuLanguage();
            this.aaz = this.GetPublicIP();
            this.MB();
            this.Cursor = System.Windows.Input.Cursors.Arrow;
            // FindResource throws if any of the keys "s", "m" or "f" is missing from the resources
            // in scope.
            this.ur = ((System.Windows.Media.LinearGradientBrush)(this.FindResource("s")));
            this.us = ((System.Windows.Media.LinearGradientBrush)(this.FindResource("m")));
            this.ut = ((System.Windows.Media.LinearGradientBrush)(this.FindResource("f")));
            aae.Start();
            this.ListWebcams();
            aaf.Start();
            // Runs only when the saved state is not yet VIP and both Key and EmailAdress are
            // non-empty. When DCC.AB accepts CB(Key, aau) for the current time, IsVIP becomes 1
            // and the password is copied into va[26].
            if ((yp.IsVIP == 0)) {
                if ((yp.Key != string.Empty)) {
                    if ((yp.EmailAdress != string.Empty)) {
                        if (DCC.AB(this.CB(yp.Key, this.aau), System.DateTime.Now)) {
                            yp.IsVIP = 1;
                            va[26] = yp.Password;
                        }
                    }
                }
            }
            UpdateRecordButtonForeground();
            if ((xz != null)) {
                this.CB(true);
                this.aaw.Text = xj.Count.ToString();
            }
            if ((yp.AudioDriver != string.Empty)) {
                // Both sleeps block the UI thread: 750 ms only when an audio driver is set, then
                // 350 ms after StartRemoteServer in every case.
                System.Threading.Thread.Sleep(750);
            }
            this.StartRemoteServer();
            System.Threading.Thread.Sleep(350);
            // Hidden hides the notes element but keeps its layout space.
            if (yp.EnableNotes) {
                this.afd.Visibility = System.Windows.Visibility.Visible;
            }
            else {
                this.afd.Visibility = System.Windows.Visibility.Hidden;
            }
            this.LoadEffects();
            // The effects are loaded first and then shown for the player in wz.
            this.ShowLoadedEffects(this.wz);
            if ((yp.BackGroundFile != string.Empty)) {
                this.OpenBackground(yp.BackGroundFile);
            }
            // The rotation timer ua starts only for a positive RotateTime; 0 or a negative value
            // leaves it stopped.
            if (yp.RotateTime > 0) {
                ua.Start();
            }
            this.ShowMarqueeText("450");
        }

        private void Window_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            // Acts only when the double click lands on the window itself and not on a child
            // element inside it.
            if (((object)(e.OriginalSource)) == ((object)(this))) {
                this.UB();
            }
        }

        private void Window_Activated(object sender, EventArgs e) {
            // un gates the rescaling in Window_SizeChanged.
            un = true;
        }

        private void Window_Deactivated(object sender, EventArgs e) {
            un = false;
        }

        private void bottompannel_MouseEnter(object sender, MouseEventArgs e) {
            // Setting Handled stops the mouse event from bubbling further. Hidden keeps afx's
            // layout space, so showing and hiding it does not shift other elements.
            afx.Visibility = System.Windows.Visibility.Visible;
            e.Handled = true;
        }

        private void bottompannel_MouseLeave(object sender, MouseEventArgs e) {
            afx.Visibility = System.Windows.Visibility.Hidden;
            e.Handled = true;
        }

        private void LetterClick(object sender, RoutedEventArgs e) {
            // Handles every on-screen keyboard button, telling them apart by the button's Name.
            // The typed text is kept in aac.Content.
            Button kb = ((Button)(sender));
            // Backspace removes the last character, and does nothing when the text is null or
            // empty.
            if (((kb.Name == "backspace") == true)) {
                if ((this.aac.Content != null)) {
                    if ((this.aac.Content.ToString().Length > 0)) {
                        this.aac.Content = this.aac.Content.ToString().Remove((this.aac.Content.ToString().Length - 1));
                    }
                }
            }
            else {
                if ((kb.Name == "clear")) {
                    this.aac.Content = "";
                }
                else {
                    // A null Content is replaced with an empty string, so the search always
                    // receives a string.
                    if ((kb.Name == "keyboardenter")) {
                        if ((this.aac.Content == null)) {
                            this.aac.Content = string.Empty;
                        }
                        this.xz.DoSearch(this.aac.Content.ToString(), 0, 1, 0, 1, 0, "+");
                    }
                    else {
                        // Any other button appends its lowercased Content. For example, Content
                        // "ab" plus a button labelled "C" gives "abc"; a null Content acts as
                        // empty, giving "c".
                        this.aac.Content = (this.aac.Content + kb.Content.ToString().ToLower());
                    }
                }
            }
        }
    }
}
