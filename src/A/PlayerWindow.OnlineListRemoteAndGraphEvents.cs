/*
 * Matches online song entries to the window's song rows, queues song-list loading, turns an
 * encrypted string into a date, runs a HID remote, and reacts to player state and DirectShow graph
 * events. Several paths show a text in the label afl and start the timer xs: ShowNotice, the error
 * callback and some graph events. Each sets its own interval, so the last caller decides how long
 * the text stays. Player state changes set the cursor to Wait or Arrow, and two graph event codes
 * set it back to Arrow. The date method depends on Decrypt for its plaintext and keeps the split
 * parts in the field va.
 */
using DirectShowLib;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Security.Cryptography;

namespace A
{
    internal sealed partial class PlayerWindow : Window, MelveDex.EVRPlayer.GraphEventCallback
    {
        /// <summary>
        /// Declares Win32 PostMessage under the name CB; PostMessage queues the message for the
        /// window's thread and returns without waiting, with a nonzero result meaning it was
        /// queued.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Unicode)]
        internal static extern int CB(IntPtr hWnd, int msg, int wParam, int lParam);
        /// <summary>
        /// Walks rows from first up to, but not including, last. A row is handled only when QGB.AB
        /// of it passes the limit and its SongOnlineLyric.Of value passes the RTB.AB check. For
        /// such a row, the first entry that meets any rule below has its AB, DB, EB and mostly FB
        /// copied into the row. The inner loop breaks on the first match, so the order of entries
        /// decides which one wins, even when a later entry would meet an earlier rule.
        /// </summary>
        private int CB(int first, int last, List<SongLookupEntry> entries)
        {
            int updated = WO.AB(22044);
            for (int index = first; index < last; index += WO.AB(22092))
            {
                if (QGB.AB(RHB.AB(xz)[index]) > WO.AB(22048))
                {
                    if (RTB.AB(SongOnlineLyric.Of(RHB.AB(xz)[index]), string.Empty))
                    {
                        SongLookupEntry entry;
                        using (List<SongLookupEntry>.Enumerator enumerator = entries.GetEnumerator())
                        {
                            while (enumerator.MoveNext())
                            {
                                entry = enumerator.Current;
                                // First rule: SIB.AB of the row must be non-null and longer than a
                                // limit, the row's bex must contain entry.CB, and SIB.AB must pass
                                // RTB.AB against entry.FB; it is the only rule that does not call
                                // NIB.AB.
                                if (SIB.AB(RHB.AB(xz)[index]) != null)
                                {
                                    if (SIB.AB(RHB.AB(xz)[index]).Length > WO.AB(22052))
                                    {
                                        if (RHB.AB(xz)[index].bex.Contains(entry.CB))
                                        {
                                            if (RTB.AB(SIB.AB(RHB.AB(xz)[index]), entry.FB))
                                            {
                                                QIB.AB(RHB.AB(xz)[index], entry.AB);
                                                PIB.AB(RHB.AB(xz)[index], entry.DB);
                                                OIB.AB(RHB.AB(xz)[index], entry.EB);
                                                updated += WO.AB(22056);
                                                break;
                                            }
                                        }
                                    }
                                }
                                // The next rules compare the row's bex, IB, bez and KB with
                                // entry.CB through RTB.AB, in that order, and each adds its own
                                // WO.AB amount to updated.
                                if (RTB.AB(RHB.AB(xz)[index].bex, entry.CB))
                                {
                                    QIB.AB(RHB.AB(xz)[index], entry.AB);
                                    NIB.AB(RHB.AB(xz)[index], entry.FB);
                                    PIB.AB(RHB.AB(xz)[index], entry.DB);
                                    OIB.AB(RHB.AB(xz)[index], entry.EB);
                                    updated += WO.AB(22060);
                                    break;
                                }
                                if (RTB.AB(RHB.AB(xz)[index].bex, entry.CB))
                                {
                                    QIB.AB(RHB.AB(xz)[index], entry.AB);
                                    NIB.AB(RHB.AB(xz)[index], entry.FB);
                                    PIB.AB(RHB.AB(xz)[index], entry.DB);
                                    OIB.AB(RHB.AB(xz)[index], entry.EB);
                                    updated += WO.AB(22064);
                                    break;
                                }
                                if (RTB.AB(RHB.AB(xz)[index].IB, entry.CB))
                                {
                                    QIB.AB(RHB.AB(xz)[index], entry.AB);
                                    NIB.AB(RHB.AB(xz)[index], entry.FB);
                                    PIB.AB(RHB.AB(xz)[index], entry.DB);
                                    OIB.AB(RHB.AB(xz)[index], entry.EB);
                                    updated += WO.AB(22068);
                                    break;
                                }
                                // The bez and KB rules also call SetSongSinger.Run with PGB.AB of
                                // the row before the fields are copied.
                                if (RTB.AB(RHB.AB(xz)[index].bez, entry.CB))
                                {
                                    SetSongSinger.Run(RHB.AB(xz)[index], PGB.AB(RHB.AB(xz)[index]));
                                    QIB.AB(RHB.AB(xz)[index], entry.AB);
                                    NIB.AB(RHB.AB(xz)[index], entry.FB);
                                    PIB.AB(RHB.AB(xz)[index], entry.DB);
                                    OIB.AB(RHB.AB(xz)[index], entry.EB);
                                    updated += WO.AB(22072);
                                    break;
                                }
                                if (RTB.AB(RHB.AB(xz)[index].KB, entry.CB))
                                {
                                    SetSongSinger.Run(RHB.AB(xz)[index], PGB.AB(RHB.AB(xz)[index]));
                                    QIB.AB(RHB.AB(xz)[index], entry.AB);
                                    NIB.AB(RHB.AB(xz)[index], entry.FB);
                                    PIB.AB(RHB.AB(xz)[index], entry.DB);
                                    OIB.AB(RHB.AB(xz)[index], entry.EB);
                                    updated += WO.AB(22076);
                                    break;
                                }
                                // Last rule: plain containment of entry.CB in bex, accepted only
                                // when both strings are longer than their limits, so short values
                                // can't match by being contained in a longer title.
                                if (RHB.AB(xz)[index].bex.Contains(entry.CB))
                                {
                                    if (RHB.AB(xz)[index].bex.Length > WO.AB(22080))
                                    {
                                        if (entry.CB.Length > WO.AB(22084))
                                        {
                                            QIB.AB(RHB.AB(xz)[index], entry.AB);
                                            PIB.AB(RHB.AB(xz)[index], entry.DB);
                                            OIB.AB(RHB.AB(xz)[index], entry.EB);
                                            NIB.AB(RHB.AB(xz)[index], entry.FB);
                                            updated += WO.AB(22088);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The total counts only rows that got a match; a row whose checks fail or whose
            // entries all miss adds nothing.
            return updated;
        }
        /// <summary>
        /// Queues LoadMySongList on the window's dispatcher and returns at once; the
        /// DispatcherOperation is discarded, so callers get no signal when loading ends.
        /// </summary>
        public void BeginGetMySongList()
        {
            DispatcherOperation operation = this.Dispatcher.BeginInvoke(new Action(this.LoadMySongList), ATB.AB(WO.AB(22096)));
        }
        /// <summary>
        /// Same pattern as BeginGetMySongList, for LoadOnlineSongs.
        /// </summary>
        public void BeginGetOnlineSongs()
        {
            DispatcherOperation operation = this.Dispatcher.BeginInvoke(new Action(this.LoadOnlineSongs), ATB.AB(WO.AB(22100)));
        }
        /// <summary>
        /// Removes repeated characters from text after BTB.AB has combined it with VO.AB(19672), so
        /// those characters are de-duplicated along with the rest.
        /// </summary>
        private string DistinctChars(string text)
        {
            text = BTB.AB(text, VO.AB(19672));
            string result = string.Empty;
            int position = WO.AB(22104);
            while (position < text.Length)
            {
                // Enumerable.Contains treats result as a char sequence; the scan goes left to
                // right, so a character already taken is skipped and its first occurrence decides
                // where it stands.
                if (!Enumerable.Contains(result, text[position]))
                {
                    result = XYB.AB(result, text[position]);
                }
                position += WO.AB(22108);
            }
            return result;
        }
        /// <summary>
        /// Decrypts data with yp.Password and splits it into va. It then cuts fixed-width groups
        /// from one part and maps each group through the JO.UB table to a number, which selects a
        /// string fragment for digits. Each character of digits is replaced by its position in the
        /// de-duplicated alphabet to build the text given to ParseExact. With too few parts, or
        /// when the password check fails, it returns now plus a WO.AB number of years.
        /// </summary>
        internal DateTime CB(string data, string alphabet)
        {
            // After de-duplication, a repeated character no longer shifts the positions of the
            // characters after it, and those positions become the digits of the date.
            alphabet = DistinctChars(alphabet);
            // When decryption fails Decrypt returns an empty string, and Split of an empty string
            // gives a one-element array holding an empty string.
            string decrypted = Decrypt(data, yp.Password);
            PlayerWindow owner = this;
            string text = decrypted;
            char[] separators = XTB.AB(WO.AB(22112));
            separators[WO.AB(22116)] = (char)WO.AB(22120);
            // The parts are stored in the field va rather than a local, so they stay readable
            // after this call; every later step here reads va.
            owner.va = text.Split(separators);
            var groups = new List<string>();
            string digits = string.Empty;
            string date = string.Empty;
            // With too few parts this returns the fallback date before any index of va is read.
            if (YTB.AB(va) < WO.AB(22124))
            {
                DateTime now = DateTime.Now;
                return now.AddYears(WO.AB(22128));
            }
            // Each group starts at i times a fixed width; Substring throws
            // ArgumentOutOfRangeException if that part of va is shorter than the last group needs.
            for (int i = WO.AB(22132); i < WO.AB(22152); i += WO.AB(22148))
            {
                string group = va[WO.AB(22136)].Substring(i * WO.AB(22140), WO.AB(22144));
                groups.Add(group);
            }
            for (int j = WO.AB(22156); j < WO.AB(22232); j += WO.AB(22228))
            {
                string key;
                if ((key = groups[j]) != null)
                {
                    // The lookup table is built only while JO.UB is null and then stored there, so
                    // later calls reuse the same dictionary.
                    if (JO.UB == null)
                    {
                        var map = new Dictionary<string, int>(WO.AB(22160))
                        {
                            { VO.AB(19705), WO.AB(22164) },
                            { VO.AB(19714), WO.AB(22168) },
                            { VO.AB(19723), WO.AB(22172) },
                            { VO.AB(19732), WO.AB(22176) },
                            { VO.AB(19741), WO.AB(22180) },
                            { VO.AB(19750), WO.AB(22184) },
                            { VO.AB(19759), WO.AB(22188) },
                            { VO.AB(19768), WO.AB(22192) },
                            { VO.AB(19777), WO.AB(22196) },
                            { VO.AB(19786), WO.AB(22200) },
                            { VO.AB(19795), WO.AB(22204) },
                            { VO.AB(19804), WO.AB(22208) },
                            { VO.AB(19813), WO.AB(22212) },
                            { VO.AB(19822), WO.AB(22216) },
                            { VO.AB(19831), WO.AB(22220) },
                            { VO.AB(19840), WO.AB(22224) }
                        };
                        JO.UB = map;
                    }
                    int digit;
                    // A group missing from the table adds nothing, so digits can come out shorter
                    // than the number of groups.
                    if (JO.UB.TryGetValue(key, out digit))
                    {
                        // Cases 0 to 14 combine one fragment into digits and `continue` the for
                        // loop. Case 15 leaves the switch and combines VO.AB(8122) on the line
                        // after it. Any other number adds nothing.
                        switch (digit)
                        {
                            case 0:
                                digits = BTB.AB(digits, VO.AB(19849));
                                continue;
                            case 1:
                                digits = BTB.AB(digits, VO.AB(19852));
                                continue;
                            case 2:
                                digits = BTB.AB(digits, VO.AB(19855));
                                continue;
                            case 3:
                                digits = BTB.AB(digits, VO.AB(19858));
                                continue;
                            case 4:
                                digits = BTB.AB(digits, VO.AB(19861));
                                continue;
                            case 5:
                                digits = BTB.AB(digits, VO.AB(19864));
                                continue;
                            case 6:
                                digits = BTB.AB(digits, VO.AB(19867));
                                continue;
                            case 7:
                                digits = BTB.AB(digits, VO.AB(19870));
                                continue;
                            case 8:
                                digits = BTB.AB(digits, VO.AB(19873));
                                continue;
                            case 9:
                                digits = BTB.AB(digits, VO.AB(19876));
                                continue;
                            case 10:
                                digits = BTB.AB(digits, VO.AB(8148));
                                continue;
                            case 11:
                                digits = BTB.AB(digits, VO.AB(8161));
                                continue;
                            case 12:
                                digits = BTB.AB(digits, VO.AB(8093));
                                continue;
                            case 13:
                                digits = BTB.AB(digits, VO.AB(8106));
                                continue;
                            case 14:
                                digits = BTB.AB(digits, VO.AB(8119));
                                continue;
                            case 15:
                                break;
                            default:
                                continue;
                        }
                        digits = BTB.AB(digits, VO.AB(8122));
                    }
                }
            }
            groups.Clear();
            groups = EZB.AB;
            // For each k this adds the decimal text of alphabet.IndexOf(digits[k]), plus
            // VO.AB(18950) after two chosen positions. A character missing from alphabet gives
            // "-1", and digits[k] throws IndexOutOfRangeException when digits is shorter than the
            // loop bound.
            for (int k = WO.AB(22236); k < WO.AB(22252); k += WO.AB(22248))
            {
                date = BTB.AB(date, alphabet.IndexOf(digits[k]).ToString());
                if (k == WO.AB(22240) || k == WO.AB(22244))
                {
                    date = BTB.AB(date, VO.AB(18950));
                }
            }
            // The date is parsed only when RTB.AB accepts the chosen part of va against
            // yp.Password; ParseExact uses a fixed format and culture and throws FormatException
            // when date does not fit them.
            if (RTB.AB(va[WO.AB(22256)], yp.Password))
            {
                return DateTime.ParseExact(date, VO.AB(15260), System.Globalization.CultureInfo.GetCultureInfo(VO.AB(7259)));
            }
            return DateTime.Now.AddYears(WO.AB(22260));
        }
        /// <summary>
        /// Decrypts Base64 AES ciphertext. Key and IV come from PasswordDeriveBytes, with the UTF-8
        /// bytes of the reversed password as salt. Successive GetBytes calls continue one derived
        /// stream, so taking the IV before the key would change both values. A
        /// CryptographicException, as from a wrong password or bad padding, gives an empty string.
        /// Convert.FromBase64String runs outside the try, so its FormatException reaches the
        /// caller.
        /// </summary>
        private string Decrypt(string cipherText, string password)
        {
            using (Aes aes = Aes.Create())
            {
                var keyBytes = new PasswordDeriveBytes(ToBytes(password), ToBytes(Reverse(password)));
                using (ICryptoTransform decryptor = aes.CreateDecryptor(keyBytes.GetBytes(WO.AB(22264)), keyBytes.GetBytes(WO.AB(22268))))
                {
                    using (var input = new MemoryStream(Convert.FromBase64String(cipherText)))
                    {
                        using (var crypto = new CryptoStream(input, decryptor, CryptoStreamMode.Read))
                        {
                            int read;
                            byte[] buffer = new byte[WO.AB(22276)];
                            var builder = new StringBuilder();
                            try
                            {
                                // Only the first read bytes of the buffer are decoded on each
                                // pass, so bytes left over from an earlier, longer read are not
                                // added again.
                                while ((read = crypto.Read(buffer, WO.AB(22280), QSB.AB(buffer))) != 0)
                                {
                                    StringBuilder appended = builder.Append(BytesToString(buffer.Take(read).ToArray()));
                                }
                                return builder.ToString();
                            }
                            catch (CryptographicException)
                            {
                                return "";
                            }
                        }
                    }
                }
            }
        }
        private string BytesToString(byte[] bytes)
        {
            return Encoding.UTF8.GetString(bytes);
        }
        private string Reverse(string text)
        {
            var builder = new StringBuilder();
            // Builds the string from the last index down to zero; an empty string gives an empty
            // result.
            for (int i = text.Length - WO.AB(22284); i >= WO.AB(22292); i -= WO.AB(22288))
            {
                StringBuilder appended = builder.Append(text[i]);
            }
            return builder.ToString();
        }
        private byte[] ToBytes(string text)
        {
            return Encoding.UTF8.GetBytes(text);
        }
        /// <summary>
        /// Handlers are attached before Start, so events raised once it runs are not missed. Any
        /// exception from construction or Start is swallowed, and the window goes on without a
        /// remote; vl may then hold an object that was never started.
        /// </summary>
        private void StartHidRemote()
        {
            try
            {
                vl = new RemoteControl(WO.AB(22296), WO.AB(22300), WO.AB(22304) != 0);
                vl.KeyDown += new EventHandler<RemoteControl.RemoteKeyEventArgs>(remote_ButtonDown);
                vl.Connected += new EventHandler<EventArgs>(remote_Connected);
                vl.Disconnected += new EventHandler<EventArgs>(remote_Disconnected);
                vl.LevelChanged += new EventHandler<EventArgs>(remote_BatteryLifeChanged);
                vl.Start();
            }
            catch (Exception)
            {
            }
        }
        private void remote_BatteryLifeChanged(object sender, EventArgs e)
        {
            // vl.Level is read when the queued action runs on the dispatcher thread, not when the
            // event was raised.
            Dispatcher.BeginInvoke(new Action(() => ShowNotice("Remote control battery: " + vl.Level + " %")));
        }
        private void remote_ButtonDown(object sender, RemoteControl.RemoteKeyEventArgs e)
        {
            // Copies the key into a RemoteKeyPress and queues its AB method; wk is set from xc at
            // once on the thread that raised the event, before that action runs.
            var pressed = new RemoteKeyPress();
            pressed.owner = this;
            pressed.remoteKey = (int)e.Key;
            wk = xc;
            DispatcherOperation operation = Dispatcher.BeginInvoke(new Action(pressed.AB), ATB.AB(WO.AB(22308)));
        }
        private void remote_ButtonReleased(object sender, RemoteControl.RemoteKeyEventArgs e)
        {
        }
        private void remote_Connected(object sender, EventArgs e)
        {
            // vg is set here from a WO.AB value and cleared to false on disconnect.
            vg = WO.AB(22312) != 0;
            Dispatcher.BeginInvoke(new Action(() => ShowNotice("Remote control connected")));
        }
        private void remote_Disconnected(object sender, EventArgs e)
        {
            vg = false;
            Dispatcher.BeginInvoke(new Action(() => ShowNotice("Remote control disconnected")));
        }
        // a short message on the screen, hidden by the info timer xs
        internal void ShowNotice(string text)
        {
            // The font size follows xi, the width ratio set by RescaleToWindow, so notices scale
            // with the window width.
            afl.FontSize = yp.DisplayFontSize * xi;
            afl.Text = text;
            Canvas.SetLeft(afl, WO.dao(22348));
            afl.Visibility = Visibility.Visible;
            // The interval is set on every call because other paths start xs with their own
            // durations.
            xs.Interval = TimeSpan.FromSeconds(WO.dao(22360));
            xs.Start();
        }
        /// <summary>
        /// Shifts the state number by WO.AB(22320) and picks busy per case; states outside the
        /// listed cases keep the first value. The cursor becomes Wait when busy is true, otherwise
        /// Arrow. Case 7 runs the same VGB.AB and WB steps that OnGraphEvent runs for its first
        /// lower case.
        /// </summary>
        private void CB(IntPtr handle, MelveDex.EVRPlayer.VIPplayer.PlayerState state)
        {
            bool busy = WO.AB(22316) != 0;
            MelveDex.EVRPlayer.VIPplayer.PlayerState current = state;
            switch ((int)current - WO.AB(22320))
            {
                case 0:
                    busy = WO.AB(22324) != 0;
                    break;
                case 2:
                    busy = WO.AB(22328) != 0;
                    break;
                case 3:
                    busy = WO.AB(22332) != 0;
                    break;
                case 5:
                case 8:
                    busy = WO.AB(22336) != 0;
                    break;
                case 7:
                    busy = WO.AB(22340) != 0;
                    VGB.AB(yj, VO.AB(15099));
                    if (yp.PlayNextSong)
                    {
                        WB();
                    }
                    break;
                case 6:
                    busy = WO.AB(22344) != 0;
                    break;
            }
            if (busy)
            {
                this.Cursor = System.Windows.Input.Cursors.Wait;
                return;
            }
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }
        /// <summary>
        /// Formats the title, the code and the HResultMessage.Of text for that code into afl;
        /// unlike ShowNotice, it leaves afl.FontSize as it is.
        /// </summary>
        private void CB(IntPtr handle, string title, int value)
        {
            string message = string.Format(VO.AB(19879), title, value, HResultMessage.Of(value));
            Canvas.SetLeft(afl, WO.dao(22348));
            afl.Text = message;
            afl.Visibility = Visibility.Visible;
            xs.Interval = TimeSpan.FromSeconds(WO.dao(22360));
            xs.Start();
        }
        /// <summary>
        /// Splits codes at WO.AB(22368). Codes at or below it go through an offset switch, plus one
        /// further code that only shows VO.AB(20057). Codes above it go through a second offset
        /// switch: two codes set the cursor back to Arrow, after the Wait that the state callback
        /// may have set. Another code shows VO.AB(19934) and calls WB. Codes not matched are
        /// ignored.
        /// </summary>
        public void OnGraphEvent(EventCode eventCode, IntPtr lparam1, IntPtr lparam2)
        {
            int code = (int)eventCode;
            if (code <= WO.AB(22368))
            {
                switch (code - WO.AB(22372))
                {
                    // Runs the same steps as case 7 of the player state callback: VGB.AB on yj,
                    // then WB only when yp.PlayNextSong is set.
                    case 0:
                        VGB.AB(yj, VO.AB(15099));
                        if (yp.PlayNextSong)
                        {
                            WB();
                        }
                        return;
                    case 1:
                        return;
                    // Shows VO.AB(19934), starts xs and calls WB without checking PlayNextSong, as
                    // the upper-range code at WO.AB(22384) does with its own interval.
                    case 2:
                        afl.Text = VO.AB(19934);
                        afl.Visibility = Visibility.Visible;
                        xs.Interval = TimeSpan.FromSeconds(WO.dao(22404));
                        xs.Start();
                        WB();
                        return;
                }
                if (code == WO.AB(22376))
                {
                    afl.Text = VO.AB(20057);
                    afl.Visibility = Visibility.Visible;
                    xs.Interval = TimeSpan.FromSeconds(WO.dao(22416));
                    xs.Start();
                }
                return;
            }
            switch (code - WO.AB(22380))
            {
                case 0:
                case 1:
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                    return;
                default:
                    if (code == WO.AB(22384))
                    {
                        afl.Text = VO.AB(19934);
                        afl.Visibility = Visibility.Visible;
                        xs.Interval = TimeSpan.FromSeconds(WO.dao(22392));
                        xs.Start();
                        WB();
                    }
                    return;
            }
        }
        /// <summary>
        /// Does nothing when WindowState equals WO.AB(22424). xi is the width ratio to aax and is
        /// kept for ShowNotice; heightScale, the ratio to aay, is local. For example, with aax at
        /// 800 and a window 1200 wide, xi is 1.5 and afl's font becomes 1.5 times DisplayFontSize.
        /// Sizes change only while xi is above the WO.dao(22428) threshold.
        /// </summary>
        private void RescaleToWindow()
        {
            if ((int)WindowState != WO.AB(22424))
            {
                double heightScale = ActualHeight / aay;
                xi = ActualWidth / aax;
                if (xi > WO.dao(22428))
                {
                    afl.FontSize = yp.DisplayFontSize * xi;
                    xk.FontSize = WO.dao(22436) * heightScale;
                    aft.Width = ActualWidth;
                    aft.Height = WO.dao(22444) * heightScale;
                    afv.Height = afu.Height = WO.dao(22452) * heightScale;
                    // Each LyricWord needs ResetSize after its FontSize changes; the foreach cast
                    // throws InvalidCastException if a child of afu or afv is not a LyricWord.
                    foreach (LyricWord item in afu.Children)
                    {
                        item.FontSize = yp.XMLFontSize * heightScale;
                        item.ResetSize();
                    }
                    foreach (LyricWord item in afv.Children)
                    {
                        item.FontSize = yp.XMLFontSize * heightScale;
                        item.ResetSize();
                    }
                    // afr's height is vk minus a scaled amount, so it shrinks as the window gets
                    // taller.
                    afr.Height = vk - WO.dao(22460) * heightScale;
                    // UpdateLayout runs measure and arrange at once, so sizes read right after
                    // this method reflect the new values.
                    aft.UpdateLayout();
                    UpdateLayout();
                }
            }
        }
    }
}
