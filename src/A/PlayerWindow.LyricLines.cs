/*
 * Builds and advances a two-row timed lyric display in a WPF window. DisplaySongFileLines empties
 * both row panels (afu and afv) and takes the next one or two entries from xo.Lines at index ys.
 * It picks colours from yp by each line's SingerStyle and fills the rows with LyricWord controls,
 * merging runs of "..." entries into one counted word. UpdateSongFileLines takes a position value
 * a and, under the wy lock, starts each word once a reaches WordTime.Of of it; yv and yw mark
 * finished rows, and yq and yr count started words. When a row finishes, the next line is loaded
 * into yt or yu and that row is refilled while the other row plays, and the two SizeChanged
 * handlers place the rows on their Canvas by the alignment settings in yp.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace A
{
    sealed internal partial class PlayerWindow : System.Windows.Window, MelveDex.EVRPlayer.GraphEventCallback
    {
        /// <summary>
        /// Rebuilds both rows from scratch. Work is done only when xo is non-null and the condition
        /// (yv &amp;&amp; yw) || wr holds, because &amp;&amp; binds tighter than ||. In every case
        /// the method ends by clearing yv and yw and zeroing yq and yr, so UpdateSongFileLines
        /// starts again from the first word of each row.
        /// </summary>
        internal void DisplaySongFileLines()
        {
            // Both pending merged "..." words are reset first, so a run left over from an earlier
            // build is not carried into this one.
            aao = ACC.AB;
            aap = ACC.AB;
            if (xo != null)
            {
                if (yv && yw || wr)
                {
                    // uo holds the summed word widths that line1_Sizechanged measures; it is
                    // zeroed because row 1 is about to be refilled.
                    uo = 0;
                    // Each old word of row 1 goes through XGB.AB before the panel is cleared, and
                    // the pending run is reset between that loop and Clear.
                    foreach (Control control in afu.Children)
                    {
                        LyricWord textblock = HAC.AB(control);
                        XGB.AB(textblock);
                    }
                    aao = ACC.AB;
                    afu.Children.Clear();
                    foreach (Control control in afv.Children)
                    {
                        LyricWord textblock = HAC.AB(control);
                        XGB.AB(textblock);
                    }
                    aap = ACC.AB;
                    afv.Children.Clear();
                    if (xo.Lines.Count > 0)
                    {
                        yt = xo.Lines[ys++];
                    }
                    if (xo.Lines.Count > 1)
                    {
                        if (ys < xo.Lines.Count)
                        {
                            yu = xo.Lines[ys++];
                        }
                    }
                    // SingerStyle selects one of three colour sets from yp (the M, F or D
                    // members); unknown styles fall back to the M set. Fr and Mms styles, with or
                    // without the Comment suffix, also set uf. Nothing in this file clears uf, so
                    // once either style has appeared, every later Alt line takes the D set instead
                    // of the M set.
                    System.Windows.Media.Color fcolor, pcolor, shadowcolor;
                    System.Windows.Media.Brush borderbrush;
                    switch (yt.SingerStyle)
                    {
                        case "NotesHasltTextFrComment":
                        case "NotesHasltTextFr":
                            fcolor = yp.MColor;
                            pcolor = yp.PColorM;
                            shadowcolor = yp.XMLShadowColorM;
                            borderbrush = yp.TextBorderColorM;
                            uf = true;
                            break;
                        case "NotesHasltTextMmsComment":
                        case "NotesHasltTextMms":
                            fcolor = yp.FColor;
                            pcolor = yp.PColorF;
                            shadowcolor = yp.XMLShadowColorF;
                            borderbrush = yp.TextBorderColorF;
                            uf = true;
                            break;
                        case "NotesHasltTextAlt":
                            if (uf)
                            {
                                fcolor = yp.DColor;
                                pcolor = yp.PColorD;
                                shadowcolor = yp.XMLShadowColorD;
                                borderbrush = yp.TextBorderColorD;
                            }
                            else
                            {
                                fcolor = yp.MColor;
                                pcolor = yp.PColorM;
                                shadowcolor = yp.XMLShadowColorM;
                                borderbrush = yp.TextBorderColorM;
                            }
                            break;
                        case "NotesHasltTextDuoComment":
                        case "NotesHasltTextDuo":
                            fcolor = yp.DColor;
                            pcolor = yp.PColorD;
                            shadowcolor = yp.XMLShadowColorD;
                            borderbrush = yp.TextBorderColorD;
                            break;
                        default:
                            fcolor = yp.MColor;
                            pcolor = yp.PColorM;
                            shadowcolor = yp.XMLShadowColorM;
                            borderbrush = yp.TextBorderColorM;
                            break;
                    }

                    // Entries are read two at a time: j steps by 2, the text is bnf[j], the start
                    // value is AB[j], and AB[j + 1] - AB[j] is passed as the ninth constructor
                    // argument. Example: with AB values 100, 350, 400, 700, the two words get 250
                    // and 300.
                    int j = 0; while (j < yt.bnf.Count)
                    {
                        // Every full pair goes through this branch; an unpaired final entry at
                        // index Count - 1 falls to the else branch below.
                        if (j < yt.bnf.Count - 1)
                        {
                            // A word containing "..." is not added on its own. The first one in a
                            // run creates aao; each further one bumps aao.nextLine and appends its
                            // difference and start value to aao.lyricDurations and aao.lyricTimes,
                            // so the whole run becomes a single control.
                            if (yt.bnf[j].Contains("..."))
                            {
                                if (aao == null)
                                {
                                    aao = new LyricWord("...", yt.AB[j], borderbrush, ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, yp.XMLFontSize * xi, yt.AB[j + 1] - yt.AB[j], pcolor, fcolor, shadowcolor);
                                }
                                else
                                {
                                    aao.nextLine++; 
                                    aao.lyricDurations.Add(yt.AB[j + 1] - yt.AB[j]);
                                    aao.lyricTimes.Add(yt.AB[j]);
                                }
                                // The run closes when the paired entry bnf[j + 1] no longer
                                // contains "...". Only then does the merged word get its text,
                                // through QFB.AB on aao.tb with BTB.AB of the count and a fixed
                                // string. It is then added to row 1, and aao is reset so the next
                                // run starts fresh.
                                if (!yt.bnf[j + 1].Contains("..."))
                                {
                                    QFB.AB(aao.tb, BTB.AB(aao.nextLine.ToString(), "Как вам эта мелодия?"));
                                    afu.Children.Add(aao);
                                    aao = ACC.AB;
                                }
                            }
                            else
                            {
                                // Any other word becomes its own control, appended in order, so
                                // child index matches the order UpdateSongFileLines walks with yq.
                                var kt = new LyricWord(yt.bnf[j], yt.AB[j], borderbrush, ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, yp.XMLFontSize * xi, yt.AB[j + 1] - yt.AB[j], pcolor, fcolor, shadowcolor);
                                afu.Children.Add(kt);
                            }
                        }
                        else
                        {
                            // A single-entry line has no following value to subtract, so its word
                            // gets the fixed value 2 in place of a difference.
                            if (yt.bnf.Count == 1)
                            {
                                var kt = new LyricWord(yt.bnf[0], yt.AB[0], borderbrush, ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, yp.XMLFontSize * xi, 2, pcolor, fcolor, shadowcolor);
                                afu.Children.Add(kt);
                            }
                            else
                            {
                                if (j == yt.bnf.Count - 2)
                                {
                                    if (yt.bnf.Count > 1)
                                    {

                                        var kt = new LyricWord(yt.bnf[j], yt.AB[j], borderbrush, ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, yp.XMLFontSize * xi, yt.AB[j] - yt.AB[j - 1], pcolor, fcolor, shadowcolor);
                                        afu.Children.Add(kt);
                                    }
                                }
                            }
                        }
                        j += 2;
                    }
                    // Row 2 uses the same colour rules but reads yu.SingerStyle. Because row 1's
                    // switch runs first, an Fr or Mms line in row 1 already makes an Alt line in
                    // row 2 take the D set.
                    switch (yu.SingerStyle)
                    {
                        case "NotesHasltTextFrComment":
                        case "NotesHasltTextFr":
                            fcolor = yp.MColor;
                            pcolor = yp.PColorM;
                            shadowcolor = yp.XMLShadowColorM;
                            borderbrush = yp.TextBorderColorM;
                            uf = true;
                            break;
                        case "NotesHasltTextMmsComment":
                        case "NotesHasltTextMms":
                            fcolor = yp.FColor;
                            pcolor = yp.PColorF;
                            shadowcolor = yp.XMLShadowColorF;
                            borderbrush = yp.TextBorderColorF;
                            uf = true;
                            break;
                        case "NotesHasltTextAlt":
                            if (uf)
                            {
                                fcolor = yp.DColor;
                                pcolor = yp.PColorD;
                                shadowcolor = yp.XMLShadowColorD;
                                borderbrush = yp.TextBorderColorD;
                            }
                            else
                            {
                                fcolor = yp.MColor;
                                pcolor = yp.PColorM;
                                shadowcolor = yp.XMLShadowColorM;
                                borderbrush = yp.TextBorderColorM;
                            }
                            break;
                        case "NotesHasltTextDuoComment":
                        case "NotesHasltTextDuo":
                            fcolor = yp.DColor;
                            pcolor = yp.PColorD;
                            shadowcolor = yp.XMLShadowColorD;
                            borderbrush = yp.TextBorderColorD;
                            break;
                        default:
                            fcolor = yp.MColor;
                            pcolor = yp.PColorM;
                            shadowcolor = yp.XMLShadowColorM;
                            borderbrush = yp.TextBorderColorM;
                            break;
                    }

                    // Row 2 is built the same way into afv, with aap as the pending run. A run is
                    // entered only on a word exactly equal to "..." (Equals), yet it closes
                    // depending on whether bnf[l + 1] contains "...". A word such as "...la"
                    // therefore becomes an ordinary control here.
                    int l = 0; while (l < yu.bnf.Count)
                    {
                        if (l < yu.bnf.Count - 1)
                        {
                            if (yu.bnf[l].Equals("..."))
                            {
                                if (aap == null)
                                {
                                    aap = new LyricWord("...", yu.AB[l], borderbrush, ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, yp.XMLFontSize * xi, yu.AB[l + 1] - yu.AB[l], pcolor, fcolor, shadowcolor);
                                }
                                else
                                {
                                    aap.nextLine++;
                                    aap.lyricDurations.Add(yu.AB[l + 1] - yu.AB[l]);
                                    aap.lyricTimes.Add(yu.AB[l]);
                                }
                                if (!yu.bnf[l + 1].Contains("..."))
                                {
                                    QFB.AB(aap.tb, BTB.AB(aap.nextLine.ToString(), "Как вам эта мелодия?"));
                                    afv.Children.Add(aap);
                                    aap = ACC.AB;
                                }
                            }
                            else
                            {
                                var ktr = new LyricWord(yu.bnf[l], yu.AB[l], borderbrush, ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, yp.XMLFontSize * xi, yu.AB[l + 1] - yu.AB[l], pcolor, fcolor, shadowcolor);
                                afv.Children.Add(ktr);
                            }
                        }
                        else
                        {
                            if (yu.bnf.Count == 1)
                            {
                                var kts = new LyricWord(yu.bnf[0], yu.AB[0], borderbrush, ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, yp.XMLFontSize * xi, 2, pcolor, fcolor, shadowcolor);
                                afv.Children.Add(kts);
                            }
                            else
                            {
                                if (l == yu.bnf.Count - 2)
                                {

                                    if (yu.bnf.Count > 1)
                                    {
                                        var ktf = new LyricWord(yu.bnf[l], yu.AB[l], borderbrush, ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, yp.XMLFontSize * xi, yu.AB[l] - yu.AB[l - 1], pcolor, fcolor, shadowcolor);
                                        afv.Children.Add(ktf);
                                    }
                                }
                            }
                        }
                        l += 2;
                    }
                }
            }
            // These resets run even when xo is null or no rebuild happened, so a call always
            // leaves both rows marked unfinished with no words started.
            yv = false; yw = false;
            yq = yr = 0;
        }

        /// <summary>
        /// Handles size changes of row 1, the sender. It positions the row horizontally by
        /// yp.FirstTextAllign, then vertically by comparing the summed widths of its words with the
        /// row's own width.
        /// </summary>
        void line1_Sizechanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // line_height_factor scales the top offset with the window. For ActualHeight 540 and
            // aay 270 it is 2, so a row that fits sits 8 units down.
            double line_height_factor = ActualHeight / aay;
            uo = 0;
            int line1w = (int)(((FrameworkElement)sender).ActualWidth);
            // Alignment is applied only once the row is wider than 30 units. "True" centres it in
            // the window: Width 800 and row width 300 give Left 250. "Justify" sets Canvas.Right
            // to 1, "False" sets Left to 1, and any other value leaves the position as it was.
            if (line1w > 30)
            {
                switch (yp.FirstTextAllign)
                {
                    case "True":
                        afu.SetValue(Canvas.LeftProperty, (Width - line1w) / 2.0);
                        break;
                    case "Justify":
                        afu.SetValue(Canvas.RightProperty, 1.0);
                        break;
                    case "False":
                        afu.SetValue(Canvas.LeftProperty, 1.0);
                        break;
                }
            }
            // uo is summed from each word's ActualWidth truncated to int. When the total exceeds
            // the row width the row is pinned to the top; otherwise it is lowered by 4 *
            // line_height_factor. Either way row 2 is placed at afu.Height, the panel's Height
            // property rather than its ActualHeight.
            foreach (Control control in afu.Children)
            {
                LyricWord nl1 = HAC.AB(control);
                uo += (int)(nl1.ActualWidth);
            }
            if (uo > line1w)
            {
                afu.SetValue(Canvas.TopProperty, 0.0);
                afv.SetValue(Canvas.TopProperty, afu.Height);
            }
            else
            {
                afu.SetValue(Canvas.TopProperty, 4.0 * line_height_factor);
                afv.SetValue(Canvas.TopProperty, afu.Height);
            }
        }
        /// <summary>
        /// Row 2 counterpart of the horizontal step in line1_Sizechanged, driven by
        /// yp.SecondTextAllign; row 2's vertical position is set only by line1_Sizechanged.
        /// </summary>
        void line2_Sizechanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            int line2w = (int)(((FrameworkElement)sender).ActualWidth);
            if (line2w > 30)
            {
                switch (yp.SecondTextAllign)
                {
                    case "True":
                        afv.SetValue(Canvas.LeftProperty, (Width - line2w) / 2.0);
                        break;
                    case "Justify":
                        afv.SetValue(Canvas.RightProperty, 1.0);
                        break;
                    case "False":
                        afv.SetValue(Canvas.LeftProperty, 1.0);
                        break;
                }
            }
        }
        /// <summary>
        /// Advances lyric playback to position a. Everything runs under the wy lock, so the panels,
        /// counters and flags change together. Each row block can start only word yq or yr, so one
        /// call starts at most one word per row. The rows alternate: one plays while the other is
        /// refilled with the next line.
        /// </summary>
        void UpdateSongFileLines(System.Int64 a)
        {
            lock (wy)
            {
                // wr requests a jump: ys is taken from ws and both rows are rebuilt. wr has to
                // stay true during DisplaySongFileLines, because that flag forces its rebuild when
                // the rows have not both finished, so it is cleared only afterwards. No word is
                // started on this call.
                if (wr)
                {
                    ys = ws;
                    DisplaySongFileLines();
                    wr = false;
                }
                else
                {
                    // Row 1 plays while it is unfinished (yv false) and words remain. uq is shared
                    // with row 2 and keeps the word last looked at. For the first word it is set
                    // to that word. Otherwise the lyricLock test below is made on the word from an
                    // earlier step, possibly a row 2 word, so the next word waits while that one
                    // holds lyricLock.
                    if (!yv && yq < afu.Children.Count)
                    {
                        if (yq == 0)
                        {
                            uq = HAC.AB(afu.Children[yq]);
                        }
                        if (!uq.lyricLock)
                        {
                            uq = HAC.AB(afu.Children[yq]);
                            // A word starts once a reaches WordTime.Of(uq), and yq then counts
                            // started words. Example: with three words, the third start makes yq
                            // 3, equal to the child count, so row 1 is marked finished.
                            if (a >= WordTime.Of(uq))
                            {
                                uq.StartLyrics();
                                yq++;
                                if (yq == afu.Children.Count)
                                {
                                    yv = true;
                                    // When the last word of row 1 starts, yt is loaded with the
                                    // next line, or an empty ReadLrcData once xo.Lines is used up.
                                    // yw is cleared so row 2 can play. Row 1 is not refilled in
                                    // this call, because the refill is the else branch of this
                                    // block.
                                    if (xo.Lines.Count > ys)
                                    {
                                        yt = xo.Lines[ys++];
                                    }
                                    else
                                    {
                                        yt = new Seltator.ReadLrcData { TimeList = new List<long>(), WorldList = new List<string>() };
                                    }
                                    yw = false;
                                }
                            }
                        }
                    }
                    // сняли слова
                    else if ((yv && yr == 0) || yv && afv.Children.Count == 0)
                    {
                        // Row 1 is refilled once it has finished and row 2 has not yet started a
                        // word (yr is 0) or is empty. When the loaded line has no entries the
                        // refill is skipped, leaving the old words and yq in place.
                        if (yt.bnf.Count > 0)
                        {
                            // Same teardown and colour choice as in DisplaySongFileLines, but only
                            // for row 1 from yt; row 2 and uo are left untouched.
                            foreach (Control control in afu.Children)
                            {
                                LyricWord textblock = HAC.AB(control);
                                XGB.AB(textblock);
                            }
                            aao = ACC.AB;
                            afu.Children.Clear();
                            System.Windows.Media.Color fcolor, pcolor, shadowcolor;
                            System.Windows.Media.Brush borderbrush;
                            switch (yt.SingerStyle)
                            {
                                case "NotesHasltTextFrComment":
                                case "NotesHasltTextFr":
                                    fcolor = yp.MColor;
                                    pcolor = yp.PColorM;
                                    shadowcolor = yp.XMLShadowColorM;
                                    borderbrush = yp.TextBorderColorM;
                                    uf = true;
                                    break;
                                case "NotesHasltTextMmsComment":
                                case "NotesHasltTextMms":
                                    fcolor = yp.FColor;
                                    pcolor = yp.PColorF;
                                    shadowcolor = yp.XMLShadowColorF;
                                    borderbrush = yp.TextBorderColorF;
                                    uf = true;
                                    break;
                                case "NotesHasltTextAlt":
                                    if (uf)
                                    {
                                        fcolor = yp.DColor;
                                        pcolor = yp.PColorD;
                                        shadowcolor = yp.XMLShadowColorD;
                                        borderbrush = yp.TextBorderColorD;
                                    }
                                    else
                                    {
                                        fcolor = yp.MColor;
                                        pcolor = yp.PColorM;
                                        shadowcolor = yp.XMLShadowColorM;
                                        borderbrush = yp.TextBorderColorM;
                                    }
                                    break;
                                case "NotesHasltTextDuoComment":
                                case "NotesHasltTextDuo":
                                    fcolor = yp.DColor;
                                    pcolor = yp.PColorD;
                                    shadowcolor = yp.XMLShadowColorD;
                                    borderbrush = yp.TextBorderColorD;
                                    break;
                                default:
                                    fcolor = yp.MColor;
                                    pcolor = yp.PColorM;
                                    shadowcolor = yp.XMLShadowColorM;
                                    borderbrush = yp.TextBorderColorM;
                                    break;
                            }
                            // Same pairing and "..." merging as the first build, with one
                            // difference: if a pending run is extended at the first entry (j is
                            // 0), its count is set to 1 before the increment, so it reads 2.
                            int j = 0; while (j < yt.bnf.Count)
                            {
                                if (j < yt.bnf.Count - 1)
                                {
                                    if (yt.bnf[j].Contains("..."))
                                    {
                                        if (aao == null)
                                        {
                                            aao = new LyricWord("...", yt.AB[j], borderbrush, ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, yp.XMLFontSize * xi, yt.AB[j + 1] - yt.AB[j], pcolor, fcolor, shadowcolor);
                                        }
                                        else
                                        {
                                            if (j == (int)0)
                                            { aao.nextLine = 1; }
                                            aao.nextLine++;
                                            aao.lyricDurations.Add(yt.AB[j + 1] - yt.AB[j]);
                                            aao.lyricTimes.Add(yt.AB[j]);
                                        }
                                        if (!yt.bnf[j + 1].Contains("..."))
                                        {
                                            QFB.AB(aao.tb, BTB.AB(aao.nextLine.ToString(), "Как вам эта мелодия?"));
                                            afu.Children.Add(aao);
                                            aao = ACC.AB;
                                        }
                                    }
                                    else
                                    {
                                        var kt = new LyricWord(yt.bnf[j], yt.AB[j], borderbrush, ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, yp.XMLFontSize * xi, yt.AB[j + 1] - yt.AB[j], pcolor, fcolor, shadowcolor);
                                        afu.Children.Add(kt);
                                    }
                                }
                                else
                                {
                                    if (yt.bnf.Count == 1)
                                    {
                                        var kt = new LyricWord(yt.bnf[0], yt.AB[0], borderbrush, ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, yp.XMLFontSize * xi, 2, pcolor, fcolor, shadowcolor);
                                        afu.Children.Add(kt);
                                    }
                                    else
                                    {
                                        if (j == yt.bnf.Count - 2)
                                        {
                                            if (yt.bnf.Count > 1)
                                            {

                                                var kt = new LyricWord(yt.bnf[j], yt.AB[j], borderbrush, ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, yp.XMLFontSize * xi, yt.AB[j] - yt.AB[j - 1], pcolor, fcolor, shadowcolor);
                                                afu.Children.Add(kt);
                                            }
                                        }
                                    }
                                }
                                j += 2;
                            }
                            // yq restarts at 0 only when words were added. Because yv stays true,
                            // these words wait until row 2 finishes and clears yv. The branch
                            // condition stays true on later calls while yr is 0, so the rebuild
                            // repeats with the same yt until row 2 starts a word.
                            if (afu.Children.Count > 0)
                            {
                                yq = 0;
                            }
                        }
                    }
                    // This block runs on every call regardless of what the row 1 block did, so
                    // both rows can advance in one call. When yr is 0, uq is set to row 2's first
                    // word, so a lyricLock on a row 1 word does not hold that word back. For later
                    // words the test uses whatever uq holds, which may be a row 1 word set earlier
                    // in this same call.
                    if (!yw && yr < afv.Children.Count)
                    {
                        if (yr == 0)
                        {
                            uq = HAC.AB(afv.Children[0]);
                        }
                        if (!uq.lyricLock)
                        {
                            uq = HAC.AB(afv.Children[yr]);
                            if (a >= WordTime.Of(uq))
                            {
                                // This repeat of the lyricLock test is on the freshly chosen word
                                // yr, whereas the outer test was on the earlier uq, so a word that
                                // is already locked is not started again.
                                if (!uq.lyricLock)
                                {
                                    uq.StartLyrics();
                                    yr++;
                                    // After the last word of row 2 starts, yu takes the next line
                                    // or an empty one, and yv is cleared so row 1, already
                                    // refilled, can play its words.
                                    if (yr == afv.Children.Count)
                                    {
                                        yw = true;
                                        if (xo.Lines.Count > ys)
                                        {
                                            yu = xo.Lines[ys++];
                                        }
                                        else
                                        {
                                            yu = new Seltator.ReadLrcData { TimeList = new List<long>(), WorldList = new List<string>() };
                                        }
                                        yv = false;
                                    }
                                }
                            }
                        }
                    }
                    else if (yw && yq == 0 || yw && afu.Children.Count == 0)
                    {
                        // Row 2 is refilled from yu once it has finished and row 1 has not started
                        // a word (yq is 0) or is empty. An empty yu.bnf leaves the row as it was.
                        if (yu.bnf.Count > 0)
                        {
                            // Mirror of the row 1 refill: afv is torn down and aap reset. Colours
                            // are picked from yu.SingerStyle, which may set uf. Words are built
                            // with the same pairing and merging, here testing runs with Contains
                            // rather than the Equals test of the first build.
                            foreach (Control control in afv.Children)
                            {
                                LyricWord textblock = HAC.AB(control);
                                XGB.AB(textblock);
                            }
                            afv.Children.Clear();
                            aap = ACC.AB;

                            System.Windows.Media.Color fcolor, pcolor, shadowcolor;
                            System.Windows.Media.Brush borderbrush;
                            switch (yu.SingerStyle)
                            {
                                case "NotesHasltTextFrComment":
                                case "NotesHasltTextFr":
                                    fcolor = yp.MColor;
                                    pcolor = yp.PColorM;
                                    shadowcolor = yp.XMLShadowColorM;
                                    borderbrush = yp.TextBorderColorM;
                                    uf = true;
                                    break;
                                case "NotesHasltTextMmsComment":
                                case "NotesHasltTextMms":
                                    fcolor = yp.FColor;
                                    pcolor = yp.PColorF;
                                    shadowcolor = yp.XMLShadowColorF;
                                    borderbrush = yp.TextBorderColorF;
                                    uf = true;
                                    break;
                                case "NotesHasltTextAlt":
                                    if (uf)
                                    {
                                        fcolor = yp.DColor;
                                        pcolor = yp.PColorD;
                                        shadowcolor = yp.XMLShadowColorD;
                                        borderbrush = yp.TextBorderColorD;
                                    }
                                    else
                                    {
                                        fcolor = yp.MColor;
                                        pcolor = yp.PColorM;
                                        shadowcolor = yp.XMLShadowColorM;
                                        borderbrush = yp.TextBorderColorM;
                                    }
                                    break;
                                case "NotesHasltTextDuoComment":
                                case "NotesHasltTextDuo":
                                    fcolor = yp.DColor;
                                    pcolor = yp.PColorD;
                                    shadowcolor = yp.XMLShadowColorD;
                                    borderbrush = yp.TextBorderColorD;
                                    break;
                                default:
                                    fcolor = yp.MColor;
                                    pcolor = yp.PColorM;
                                    shadowcolor = yp.XMLShadowColorM;
                                    borderbrush = yp.TextBorderColorM;
                                    break;
                            }

                            int j = 0; while (j < yu.bnf.Count)
                            {
                                if (j < yu.bnf.Count - 1)
                                {
                                    if (yu.bnf[j].Contains("..."))
                                    {
                                        if (aap == null)
                                        {
                                            aap = new LyricWord("...", yu.AB[j], borderbrush, ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, yp.XMLFontSize * xi, yu.AB[j + 1] - yu.AB[j], pcolor, fcolor, shadowcolor);
                                        }
                                        else
                                        {
                                            // As in the row 1 refill, a run extended at index 0
                                            // restarts its count at 1 before the increment.
                                            if (j == (int)0)
                                            { aap.nextLine = 1; }
                                            aap.nextLine++;
                                            aap.lyricDurations.Add(yu.AB[j + 1] - yu.AB[j]);
                                            aap.lyricTimes.Add(yu.AB[j]);
                                        }
                                        if (!yu.bnf[j + 1].Contains("..."))
                                        {
                                            QFB.AB(aap.tb, BTB.AB(aap.nextLine.ToString(), "Как вам эта мелодия?"));
                                            afv.Children.Add(aap);
                                            aap = ACC.AB;
                                        }
                                    }
                                    else
                                    {
                                        var ktr = new LyricWord(yu.bnf[j], yu.AB[j], borderbrush, ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, yp.XMLFontSize * xi, yu.AB[j + 1] - yu.AB[j], pcolor, fcolor, shadowcolor);
                                        afv.Children.Add(ktr);
                                    }
                                }
                                else
                                {
                                    if (yu.bnf.Count == 1)
                                    {
                                        var kts = new LyricWord(yu.bnf[0], yu.AB[0], borderbrush, ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, yp.XMLFontSize * xi, 2, pcolor, fcolor, shadowcolor);
                                        afv.Children.Add(kts);
                                    }
                                    else
                                    {
                                        if (j == yu.bnf.Count - 2)
                                        {

                                            if (yu.bnf.Count > 1)
                                            {
                                                var ktf = new LyricWord(yu.bnf[j], yu.AB[j], borderbrush, ug, yp.fontweight, yp.fontstyle, yp.BorderThickness, yp.XMLFontSize * xi, yu.AB[j] - yu.AB[j - 1], pcolor, fcolor, shadowcolor);
                                                afv.Children.Add(ktf);
                                            }
                                        }
                                    }
                                }
                                j += 2;
                            }
                            // yr restarts at 0 only when the rebuilt row has words, keeping the
                            // row 2 block in step with the new panel contents.
                            if (afv.Children.Count > 0)
                            {
                                yr = 0;
                            }
                        }
                    }
                }
            }
        }
    }
}
