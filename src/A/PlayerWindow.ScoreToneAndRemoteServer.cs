/*
 * Drives the karaoke window's between-song and setup work: the applause clip, the animated score
 * count and score message, tone stepping, the next-song banner, the scrolling marquee, and key/BPM
 * detection results. CreatePlayer builds the video player control, copies the user settings (yp)
 * into it, wires its events and picks an audio driver. InitializePlayback then reads the duration
 * and track data from that player. Several methods share the random source vb, the next-song slot
 * vc, the current song yi, and the timers xs, xt, xw and aah. StartRemoteServer starts a Fleck
 * WebSocket server and registers the host address and port through two database calls.
 */
using Fleck;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using MelveDex.EVRPlayer;
using MediaFoundation.EVR;
using Microsoft.Win32;
using NAudio.Wave;

namespace A
{
	internal sealed partial class PlayerWindow : Window, GraphEventCallback
	{
		/// <summary>
		/// Resets several playback flags, empties both lyric panels and, when clap files are
		/// configured, opens a randomly chosen one through the normal player-open path. It then
		/// resumes the saved background once.
		/// </summary>
		private void PlayApplause()
		{
			uh = (WO.AB(20784) != 0);
			yv = (WO.AB(20788) != 0);
			yw = (WO.AB(20792) != 0);
			yq = (this.yr = WO.AB(20796));
			// Each child goes through HAC.AB and XGB.AB before Clear runs, because after Clear the
			// Children collection is empty and the elements can no longer be reached.
			foreach (object obj in this.afu.Children)
			{
				LyricWord button = HAC.AB(obj);
				XGB.AB(button);
			}
			this.aao = ACC.AB;
			this.afu.Children.Clear();
			foreach (object obj2 in this.afv.Children)
			{
				LyricWord button2 = HAC.AB(obj2);
				XGB.AB(button2);
			}
			this.aap = ACC.AB;
			this.afv.Children.Clear();
			// With an empty ClapFiles list, only a message box is shown and no clip is opened; the
			// background restore below still runs.
			if (this.xz.ClapFiles.Count == 0)
			{
				MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show(VO.AB(16175));
			}
			else
			{
				// The bound passed to vb.Next is the file count minus a configured offset. The
				// resulting index must stay below ClapFiles.Count, or the indexer on the next line
				// throws.
				int value = vb.Next(this.xz.ClapFiles.Count - WO.AB(20800));
				string songPath = this.xz.ClapFiles[value];
				wz.SongPath = songPath;
				wz.SongType = VO.AB(10100);
				OpenPlayerFile.Run(wz);
			}
			// The background brush yz is restored and zb resumes from yf milliseconds. Setting ze
			// afterwards stops this block from running on later calls.
			if (yz != null && !ze)
			{
				aet.Background = yz;
				zb.Position = TimeSpan.FromMilliseconds((double)yf);
				zb.Play();
				xy.Start();
				ze = (WO.AB(20804) != 0);
			}
		}
		/// <summary>
		/// Animates the score by adding a step to vr on each tick and showing it in aas until vr
		/// passes the target vq. Example: starting from 0 with a step of 1 and vq = 3, ticks
		/// display 0, 1, 2 and 3, and the fifth tick stops aah, resets vr and starts xw.
		/// </summary>
		private void ScoreTimer_Tick(object sender, EventArgs e)
		{
			// Because the test is <=, the target value itself is displayed before the count stops.
			if (this.vr <= this.vq)
			{
				QFB.AB(aas, vr.ToString(VO.AB(16327)));
				vr += WO.AB(20808);
				return;
			}
			this.aah.Stop();
			vr = WO.AB(20812);
			uh = (WO.AB(20816) != 0);
			xw.Interval = TimeSpan.FromMilliseconds(WO.dao(20820));
			xw.Start();
		}
		private void BeginScoreCount()
		{
			// Queues StartScoreCount on the dispatcher and returns at once, so the counting starts
			// only after the current UI work finishes.
			Dispatcher.BeginInvoke(new Action(StartScoreCount), ATB.AB(WO.AB(20828)));
		}
		/// <summary>
		/// Moves the desired tone one step up the note tables, wrapping at the end. The result is
		/// always written in Notesm spelling, even when the match was found in Notes. The tone is
		/// then applied to the player and a display update is queued.
		/// </summary>
		private void RaiseTone()
		{
			// An empty desired tone leaves everything unchanged.
			if (RTB.AB(wz.pi.MyDesiredTone, string.Empty))
			{
				return;
			}
			int i = WO.AB(20832);
			string text = wz.pi.MyDesiredTone.Trim();
			int j = WO.AB(20836);
			// Notes and Notesm are matched index by index, so the two tables must line up position
			// for position. If no entry matches, i keeps its starting value.
			while (j < PlayerWindow.Notes.Length)
			{
				if (RTB.AB(text, PlayerWindow.Notes[j]) || RTB.AB(text, PlayerWindow.Notesm[j]))
				{
					i = j;
					break;
				}
				j += WO.AB(20840);
			}
			i += WO.AB(20844);
			// Only exact equality with Notesm.Length triggers the wrap, so the step must land
			// precisely on the length.
			if (i == PlayerWindow.Notesm.Length)
			{
				i = WO.AB(20848);
			}
			wz.pi.MyDesiredTone = PlayerWindow.Notesm[i];
			ApplyPlayerTone.Run(wz);
			Dispatcher.BeginInvoke(new Action(ShowRaisedTone), ATB.AB(WO.AB(20852)));
		}
		/// <summary>
		/// Mirror of RaiseTone: steps the tone index down one entry and wraps to the end of Notesm
		/// when it falls below the lower bound.
		/// </summary>
		private void LowerTone()
		{
			if (RTB.AB(wz.pi.MyDesiredTone, string.Empty))
			{
				return;
			}
			int i = WO.AB(20856);
			string text = wz.pi.MyDesiredTone.Trim();
			int j = WO.AB(20860);
			while (j < PlayerWindow.Notes.Length)
			{
				if (RTB.AB(text, PlayerWindow.Notes[j]) || RTB.AB(text, PlayerWindow.Notesm[j]))
				{
					i = j;
					break;
				}
				j += WO.AB(20864);
			}
			i -= WO.AB(20868);
			// Example: with 12 entries and a lower bound of 0, stepping down from index 0 gives
			// -1, which wraps to index 11.
			if (i < WO.AB(20872))
			{
				i = PlayerWindow.Notesm.Length - WO.AB(20876);
			}
			wz.pi.MyDesiredTone = PlayerWindow.Notesm[i];
			ApplyPlayerTone.Run(wz);
			Dispatcher.BeginInvoke(new Action(ShowLoweredTone), ATB.AB(WO.AB(20880)));
		}
		/// <summary>
		/// Fills vc with the next song, taken first from the bfn queue and otherwise drawn at
		/// random. It then builds the score message from the current song's text and a remark
		/// chosen by the final score vq, places it under afk and starts the xs timer to show it.
		/// </summary>
		private void ShowScore()
		{
			if (xz.bfn.Count > WO.AB(20884))
			{
				vc = xz.bfn[WO.AB(20888)];
			}
			if (vc == null)
			{
				int num = vb.Next(xz.get_AB() - WO.AB(20892));
				if (yi != null)
				{
					// Random draws repeat until the index differs from the current song's, so the
					// same song is not picked twice in a row.
					while (num == QGB.AB(yi))
					{
						num = vb.Next(xz.get_AB() - WO.AB(20896));
					}
				}
				vc = xz.SongAt(num);
			}
			string text = CHB.AB(yi);
			// For the two listed values, fixed substitute text is shown instead of the song's own
			// field.
			if (RTB.AB(CHB.AB(yi), VO.AB(16332)) || RTB.AB(CHB.AB(yi), VO.AB(12973)))
			{
				text = VO.AB(16337);
			}
			afl.FontSize = yp.DisplayFontSize * xi;
			afl.Text = MXB.AB(XJ.HB(yp.Language), text, VO.AB(16352));
			// vq selects one of four remarks from consecutive score ranges; the third range
			// includes its upper bound.
			if (vq < WO.AB(20900))
			{
				TextBlock textBlock = afl;
				textBlock.Text = BTB.AB(textBlock.Text, VO.AB(16359));
			}
			else if (vq >= WO.AB(20904) && vq < WO.AB(20908))
			{
				TextBlock textBlock2 = afl;
				textBlock2.Text = BTB.AB(textBlock2.Text, VO.AB(16406));
			}
			else if (vq >= WO.AB(20912) && vq <= WO.AB(20916))
			{
				TextBlock textBlock3 = afl;
				textBlock3.Text = BTB.AB(textBlock3.Text, VO.AB(16459));
			}
			else
			{
				TextBlock textBlock4 = afl;
				textBlock4.Text = BTB.AB(textBlock4.Text, VO.AB(16504));
			}
			afl.SetValue(Canvas.TopProperty, afk.ActualHeight + WO.dao(20920));
			afl.SetValue(Canvas.LeftProperty, WO.dao(20928));
			afl.UpdateLayout();
			this.afh.Visibility = (Visibility)WO.AB(20936);
			this.afl.Visibility = (Visibility)WO.AB(20940);
			this.xs.Interval = TimeSpan.FromSeconds(WO.dao(20944));
			this.xs.Start();
		}
		/// <summary>
		/// Shows the upcoming song's details: tone, BPM, the chosen singer or secondary text, and
		/// the user's desired tone. The song comes from the bfn queue, or else from a random draw
		/// over songs or background files depending on ShuffleBG.
		/// </summary>
		internal void ShowNextSongInfo()
		{
			if (xz.bfn.Count > WO.AB(20952))
			{
				vc = xz.bfn[WO.AB(20956)];
			}
			else if (yp.ShuffleBG == 0 ? Enumerable.Range(0, xz.get_AB()).Any(i => (yi == null || i != QGB.AB(yi)) && File.Exists(FHB.AB(xz.SongAt(i)))) : xz.BackgroundFiles.Exists(File.Exists))
			{
				while (vc == null)
				{
					if (yp.ShuffleBG == 0)
					{
						int num = vb.Next(xz.get_AB() - WO.AB(20960));
						if (yi != null)
						{
							while (num == QGB.AB(yi))
							{
								num = vb.Next(xz.get_AB() - WO.AB(20964));
							}
						}
						vc = xz.SongAt(num);
						if (!File.Exists(FHB.AB(vc)))
						{
							vc = NoSong.Value;
						}
					}
					else
					{
						// In background mode, a SongInfo is built directly from the file path.
						// Most of its fields are empty or fixed values.
						int num2 = vb.Next(xz.BackgroundFiles.Count - WO.AB(20968));
						if (!File.Exists(xz.BackgroundFiles[num2]))
						{
							vc = NoSong.Value;
						}
						else
						{
							// Takes a fixed-length tail of the path and stores it in the
							// SongInfo's type position.
							string text = xz.BackgroundFiles[num2].Substring(xz.BackgroundFiles[num2].Length - WO.AB(20972), WO.AB(20976));
							vc = new SongInfo(num2, xz.BackgroundFiles[num2], string.Empty, string.Empty, string.Empty, string.Empty, xz.BackgroundFiles[num2], text, string.Empty, string.Empty, WO.AB(20980), VO.AB(15573), WO.AB(20984), WO.AB(20988) != 0, WO.AB(20992), VO.AB(12973), VO.AB(12973), WO.dan(20996), VO.AB(12973));
						}
					}
				}
			}
			string text2 = string.Empty;
			string text3 = string.Empty;
			// If vc is still null, text2 and text3 stay empty.
			if (vc != null)
			{
				text3 = PGB.AB(vc);
				// The CHB.AB field is used only when it passes both YVB.AB checks; in every other
				// case the PHB.AB field is used.
				if (YVB.AB(CHB.AB(vc), VO.AB(16332)))
				{
					if (YVB.AB(CHB.AB(vc), string.Empty))
					{
						text2 = CHB.AB(vc);
					}
					else
					{
						text2 = PHB.AB(vc);
					}
				}
				else
				{
					text2 = PHB.AB(vc);
				}
			}
			afl.FontSize = yp.DisplayFontSize * xi;
			afl.Text = BTB.AB(XJ.IB(yp.Language), text3);
			TextBlock textBlock = afl;
			textBlock.Text = MXB.AB(textBlock.Text, VO.AB(16553), PHB.AB(vc));
			TextBlock textBlock2 = afl;
			textBlock2.Text = textBlock2.Text + VO.AB(15763) + SongTone.Of(vc) + VO.AB(16572) + SongBpm.Of(vc);
			TextBlock textBlock3 = afl;
			textBlock3.Text = MXB.AB(textBlock3.Text, XJ.JB(yp.Language), text2);
			TextBlock textBlock4 = afl;
			textBlock4.Text = MXB.AB(textBlock4.Text, VO.AB(16589), yp.MyDesiredTone);
			afl.SetValue(Canvas.LeftProperty, WO.dao(21024));
			afl.SetValue(Canvas.TopProperty, WO.dao(21032));
			afl.UpdateLayout();
			afl.Visibility = (Visibility)WO.AB(21040);
			xs.Interval = TimeSpan.FromSeconds(WO.dao(21044));
			xs.Start();
		}
		/// <summary>
		/// Measures a string in the marquee block afp's current font. The font size must be set
		/// before calling, because the size is read at the time of the call.
		/// </summary>
		private Size MeasureText(string t)
		{
			FormattedText formattedText = new FormattedText(t, System.Globalization.CultureInfo.CurrentUICulture, (WO.AB(21052) == 0) ? FlowDirection.LeftToRight : FlowDirection.RightToLeft, new Typeface(this.afp.FontFamily, this.afp.FontStyle, this.afp.FontWeight, this.afp.FontStretch), this.afp.FontSize, System.Windows.Media.Brushes.Black);
			return new Size(formattedText.Width, formattedText.Height);
		}
		/// <summary>
		/// Width of a fixed separator string in the same font. It is added to the text width so the
		/// scroll start leaves a gap.
		/// </summary>
		private double MeasureGap()
		{
			FormattedText formattedText = new FormattedText(VO.AB(8148), System.Globalization.CultureInfo.CurrentUICulture, (WO.AB(21056) == 0) ? FlowDirection.LeftToRight : FlowDirection.RightToLeft, new Typeface(this.afp.FontFamily, this.afp.FontStyle, this.afp.FontWeight, this.afp.FontStretch), this.afp.FontSize, System.Windows.Media.Brushes.Black);
			return formattedText.Width;
		}
		/// <summary>
		/// Runs only when the named element under aet is a StackPanel. It scales the font by xi,
		/// sets the text, measures the text plus the gap, places the marquee start at that width,
		/// shows the panel and starts xt.
		/// </summary>
		public void ShowMarqueeText(string message)
		{
			object found = this.aet.FindName(VO.AB(15110));
			if (AsStackPanel.From(found) != null)
			{
				this.afp.FontSize = WO.dao(21060) * xi;
				SetMarqueeText.Run(this, message);
				StackPanel panel = CastToStackPanel.From(found);
				// The text is measured after SetMarqueeText and after the font size change, so the
				// width matches what is drawn.
				double num = MeasureText(MarqueeText.Of(this)).Width + MeasureGap();
				if (panel.Width > num)
				{
					SetMarqueeLeft.Run(this, num);
					this.afq.SetValue(Canvas.LeftProperty, num);
				}
				else
				{
					SetMarqueeLeft.Run(this, num);
					this.afq.SetValue(Canvas.LeftProperty, num);
				}
				panel.Visibility = (Visibility)WO.AB(21068);
				xt.Interval = TimeSpan.FromSeconds(WO.dao(21072));
				xt.Start();
			}
		}
		/// <summary>
		/// One-shot tick: the zx timer is stopped, the measured BPM wb is stored on the current
		/// song, and a key lookup from wd is tried until one succeeds. A found key fills the song's
		/// tone only when the tone is empty, so an existing tone is never overwritten.
		/// </summary>
		private void KeyDetectTimer_Tick(object sender, EventArgs e)
		{
			SetSongBpm.Run(yi, wb);
			zx.Stop();
			if (!we)
			{
				vw = SongKey.Find(wd);
				if (YVB.AB(vw, string.Empty))
				{
					we = (WO.AB(21080) != 0);
					if (RTB.AB(SongTone.Of(yi), string.Empty))
					{
						SetSongTone.Run(yi, vw);
					}
				}
			}
		}
		/// <summary>
		/// Builds the player and copies settings into it: event window and message, video mode,
		/// volume, aspect ratio, audio track, decoder availability and size. It also checks the
		/// matching aspect-ratio menu item and adds the player to the aet grid. Event handlers and
		/// inputs are wired after the player is in the tree.
		/// </summary>
		private void CreatePlayer()
		{
			wz = NewVipPlayer.Create();
			wz.pi = yp;
			wz.m_hwndEvent = xc;
			wz.m_EventMsg = WO.AB(21084);
			wz._filter = yp.EVRVideoMode;
			wz.CurrentAudioLevel = agn.Value;
			wz.InitialAspectRatio = yp.AspectRatio;
			wz.DefaultTrack = yp.AudioTrack;
			wz.AC3FilterExist = vd;
			wz.FFdshowAudioExist = vf;
			wz.LAVAudioDecoderExist = ve;
			wz.PreferAudioDecoder = yp.PreferAudioDecoder;
			wz.w = (int)Width;
			wz.h = (int)Height;
			switch (yp.AspectRatio)
			{
			case MFVideoAspectRatioMode.None:
				this.aeb.IsChecked = (WO.AB(21088) != 0);
				break;
			case MFVideoAspectRatioMode.PreservePicture:
				this.aec.IsChecked = (WO.AB(21096) != 0);
				break;
			case MFVideoAspectRatioMode.NonLinearStretch:
				this.aed.IsChecked = (WO.AB(21092) != 0);
				break;
			}
			Grid.SetRowSpan(wz, WO.AB(21100));
			System.Windows.Controls.Panel.SetZIndex(wz, WO.AB(21104));
			int index = aet.Children.Add(wz);
			wz.MouseLeftButtonDown += kPlayer_MouseLeftButtonDown;
			AddMicVolumeHandler.Run(wz, new EventHandler<VolumeEventArgs>(k_player_Mic1VolumeChanged));
			AddLineInVolumeHandler.Run(wz, new EventHandler<VolumeEventArgs>(k_player_LineInVolumeChanged));
			AddPlayStartedHandler.Run(wz, new PlayerEventHandler(k_player_PlayStarted));
			StartSelectedInputs.Run(wz);
			agp.IsChecked = yp.MicSelected;
			agt.IsChecked = yp.LineinSelected;
			Dispatcher.BeginInvoke(yp.EnablePitchShift ? new Action(CheckPitchShift) : new Action(UncheckPitchShift));
			// Audio driver choice: one configured value selects no ASIO driver, another selects
			// the first ASIO driver, and any other non-empty name selects that driver. The early
			// returns make sure only one path runs.
			if (RTB.AB(yp.AudioDriver, VO.AB(8613)))
			{
				SelectNoAsioDriver.Run(wz);
				return;
			}
			if (RTB.AB(yp.AudioDriver, VO.AB(8513)))
			{
				SelectFirstAsioDriver.Run(wz);
				return;
			}
			if (YVB.AB(yp.AudioDriver, string.Empty) && yp.AudioDriver != null)
			{
				SelectNamedAsioDriver.Run(wz);
			}
		}
		/// <summary>
		/// Reads the duration and audio track count from the player, so it must run after a file is
		/// opened. Recording starts only when EnableAudioRecord equals the configured value.
		/// </summary>
		private void InitializePlayback()
		{
			yc = PlayerDuration.Of(wz);
			zh = wz.AudioTrackCount;
			zt = (WO.AB(21108) != 0);
			VGB.AB(yj, VO.AB(14203));
			if (yp.EnableAudioRecord == WO.AB(21112))
			{
				StartPlayerRecording.Run(wz);
			}
		}
		/// <summary>
		/// Runs a WMI query and joins two properties of each result. It returns at the first result
		/// whose joined text contains the marker string. On a ManagementException a message box is
		/// shown and the initial result is returned.
		/// </summary>
		private bool HasPs3Remote()
		{
			bool result = WO.AB(21116) != 0;
			try
			{
				SelectQuery query = new SelectQuery(VO.AB(16608));
				using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(query))
				{
					using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = managementObjectSearcher.Get().GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							ManagementObject managementObject = CastToManagementObject.From(enumerator.Current);
							string str = MXB.AB(managementObject.GetPropertyValue(VO.AB(16912)).ToString(), VO.AB(16927), managementObject.GetPropertyValue(VO.AB(16934)).ToString());
							if (str.Contains(VO.AB(16957)))
							{
								result = (WO.AB(21120) != 0);
								return result;
							}
						}
					}
				}
			}
			catch (ManagementException ex)
			{
				MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show(BTB.AB(VO.AB(17002), ex.Message));
			}
			return result;
		}
		/// <summary>
		/// Downloads the text from the configured PublicIPService address; on any exception the
		/// fixed fallback string is returned instead.
		/// </summary>
		private string GetPublicIP()
		{
			System.Net.WebClient webClient = new System.Net.WebClient();
			string text = MelveDex.Properties.Settings.Default.PublicIPService;
			string result = string.Empty;
			try
			{
				result = webClient.DownloadString(text);
			}
			catch (Exception)
			{
				result = VO.AB(17190);
			}
			return result;
		}
		/// <summary>
		/// Scans the host's resolved addresses, keeping those of the configured address family
		/// whose tail differs from a marker string. There is no break, so the last qualifying
		/// address wins. If none qualifies, the initial default string is returned.
		/// </summary>
		private string GetLocalAddress()
		{
			string text = VO.AB(17213);
			System.Net.IPAddress[] addressList = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList;
			int i = WO.AB(21124);
			while (i < AddressCount.Of(addressList))
			{
				System.Net.IPAddress iPAddress = addressList[i];
				if ((int)iPAddress.AddressFamily == WO.AB(21128))
				{
					string text2 = iPAddress.ToString();
					if (YVB.AB(text2.Substring(text2.Length - WO.AB(21132)), VO.AB(17216)))
					{
						text = text2;
					}
				}
				i += WO.AB(21136);
			}
			return text;
		}
		/// <summary>
		/// Two independent try blocks: a server start failure is ignored and does not stop the
		/// address registration that follows. The connection list and the server are created only
		/// when still null, so a repeated call reuses them. ConfigureRemoteClient is passed to
		/// Start for each connection.
		/// </summary>
		private void StartRemoteServer()
		{
			try
			{
				FleckLog.Level = (LogLevel)WO.AB(21140);
				if (vo == null)
				{
					vo = new List<IWebSocketConnection>();
				}
				if (vn == null)
				{
					if (yp.wss)
					{
						vn = new WebSocketServer(yp.WssPort, VO.AB(17221));
					}
					else
					{
						vn = new WebSocketServer(yp.WssPort, VO.AB(17252));
					}
					LoadServerCertificate.Run(vn, VO.AB(17281));
				}
				if (vn != null)
				{
					vn.Start(new Action<IWebSocketConnection>(ConfigureRemoteClient));
				}
			}
			catch (Exception)
			{
			}
			try
			{
				string host = GetLocalAddress();
				string text = string.Empty;
				string text2 = string.Empty;
				string text3 = string.Empty;
				// Registration runs only when the email, password and local host values all pass
				// the YVB.AB checks.
				if (YVB.AB(yp.EmailAdress, string.Empty))
				{
					if (YVB.AB(yp.Password, string.Empty))
					{
						if (YVB.AB(host, string.Empty))
						{
							SqlConnection sqlConnection = new SqlConnection(MelveDex.CryptHelper.LoginConnectionString);
							sqlConnection.Open();
							SqlCommand sqlCommand = new SqlCommand(VO.AB(17502), sqlConnection);
							sqlCommand.CommandType = (CommandType)WO.AB(21144);
							SqlParameter value = sqlCommand.Parameters.AddWithValue(VO.AB(17541), yp.EmailAdress);
							SqlParameter value2 = sqlCommand.Parameters.AddWithValue(VO.AB(17554), yp.Password);
							SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
							try
							{
								// If no row is read, GetString throws and the message box is
								// shown. text and text2 then keep their earlier values, and the
								// credential comparison below decides whether the second step
								// runs.
								bool unused = sqlDataReader.Read();
								text = sqlDataReader.GetString(WO.AB(21148));
								text2 = sqlDataReader.GetString(WO.AB(21152));
								// text3 is built from the first two columns before text and text2
								// are overwritten with columns used for comparison, so this order
								// is required.
								text3 = Concat4.Of(VO.AB(17573), text, VO.AB(17713), text2);
								text = sqlDataReader.GetString(WO.AB(21156));
								text2 = sqlDataReader.GetString(WO.AB(21160));
								sqlDataReader.Close();
								sqlCommand.Dispose();
								sqlConnection.Dispose();
							}
							catch (Exception ex)
							{
								MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show(ex.Message);
							}
							if (RTB.AB(text, yp.EmailAdress))
							{
								if (RTB.AB(text2, yp.Password))
								{
									// The address sent is a prefix chosen by yp.wss, followed by
									// the host, a separator and WssPort.
									string text4 = VO.AB(17726);
									if (yp.wss)
									{
										text4 = VO.AB(17737);
									}
									sqlConnection = new SqlConnection(text3);
									sqlConnection.Open();
									sqlCommand = new SqlCommand(VO.AB(17750), sqlConnection);
									sqlCommand.CommandType = (CommandType)WO.AB(21164);
									SqlParameter value3 = sqlCommand.Parameters.AddWithValue(VO.AB(17541), yp.EmailAdress);
									SqlParameter value4 = sqlCommand.Parameters.AddWithValue(VO.AB(17554), yp.Password);
									SqlParameter value5 = sqlCommand.Parameters.AddWithValue(VO.AB(17785), Concat4.Of(text4, host, VO.AB(10014), yp.WssPort.ToString()));
									sqlCommand.ExecuteScalar();
									sqlConnection.Close();
								}
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
