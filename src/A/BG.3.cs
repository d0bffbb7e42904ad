namespace A {
    using MelveDex;
    using MelveDex.EVRPlayer;
    using NAudio.Wave;
    using System;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    
    
    internal sealed partial class BG : System.Windows.Window, GraphEventCallback, System.Windows.Markup.IComponentConnector {
        
        void IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
            case 1:
                ((Window)target).SourceInitialized += this.Window_SourceInitialized;
                ((Window)target).SizeChanged += this.Window_SizeChanged;
                ((Window)target).MouseLeftButtonDown += this.Window_MouseLeftButtonDown;
                ((Window)target).Loaded += this.Window_Loaded;
                ((Window)target).MouseDoubleClick += this.Window_MouseDoubleClick;
                ((Window)target).KeyUp += this.KeyUpEventHanlder;
                ((Window)target).LocationChanged += this.Window_LocationChanged;
                ((Window)target).Activated += this.Window_Activated;
                ((Window)target).Deactivated += this.Window_Deactivated;
                ((Window)target).Closing += this.Window_Closing;
                return;
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
                ((MenuItem)target).Click += this.ReservedContextMenu_Click;
                return;
            case 11:
                abt = ((ContextMenu)target);
                return;
            case 12:
                abu = ((MenuItem)target);
                abu.Checked += this.Topmost_Check;
                abu.Unchecked += this.Topmost_Uncheck;
                return;
            case 13:
                abv = ((MenuItem)target);
                abv.Checked += this.DisableAutoPlay_Check;
                abv.Unchecked += this.DisableAutoPlay_Uncheck;
                return;
            case 14:
                abw = ((MenuItem)target);
                abw.Checked += this.DisableShuffle_Check;
                abw.Unchecked += this.DisableShuffle_Uncheck;
                return;
            case 15:
                abx = ((MenuItem)target);
                abx.Checked += this.ShuffleBG_Checked;
                abx.Unchecked += this.ShuffleBG_UnChecked;
                return;
            case 16:
                aby = ((MenuItem)target);
                aby.Click += this.Member_Login;
                return;
            case 17:
                abz = ((MenuItem)target);
                abz.Click += this.UploadSongList_Click;
                return;
            case 18:
                aca = ((MenuItem)target);
                aca.Click += this.GetMySongList_Click;
                return;
            case 19:
                acb = ((MenuItem)target);
                acb.Click += this.GetOnlineSongs_Click;
                return;
            case 20:
                acc = ((MenuItem)target);
                acc.Click += this.GetLyrics_Click;
                return;
            case 21:
                acd = ((MenuItem)target);
                acd.Click += this.SwappedTrack_Click;
                return;
            case 22:
                ace = ((MenuItem)target);
                return;
            case 23:
                acf = ((MenuItem)target);
                return;
            case 24:
                acg = ((MenuItem)target);
                return;
            case 25:
                ach = ((MenuItem)target);
                return;
            case 26:
                aci = ((MenuItem)target);
                return;
            case 27:
                acj = ((MenuItem)target);
                acj.Click += this.P1_Click_1;
                return;
            case 28:
                ack = ((MenuItem)target);
                ack.Click += this.P1_Click_1;
                return;
            case 29:
                acl = ((MenuItem)target);
                acl.Click += this.P1_Click_1;
                return;
            case 30:
                acm = ((MenuItem)target);
                acm.Click += this.P1_Click_1;
                return;
            case 31:
                acn = ((MenuItem)target);
                acn.Click += this.P1_Click_1;
                return;
            case 32:
                aco = ((MenuItem)target);
                aco.Click += this.P1_Click_1;
                return;
            case 33:
                acp = ((MenuItem)target);
                acp.Click += this.P1_Click_1;
                return;
            case 34:
                acq = ((MenuItem)target);
                acq.Click += this.P1_Click_1;
                return;
            case 35:
                acr = ((MenuItem)target);
                acr.Click += this.P1_Click_1;
                return;
            case 36:
                acs = ((MenuItem)target);
                acs.Click += this.P1_Click_1;
                return;
            case 37:
                act = ((MenuItem)target);
                act.Click += this.P1_Click_1;
                return;
            case 38:
                acu = ((MenuItem)target);
                acu.Click += this.P1_Click_1;
                return;
            case 39:
                acv = ((MenuItem)target);
                acv.Click += this.TurnClapOnOff;
                return;
            case 40:
                acw = ((MenuItem)target);
                acw.Click += this.TextSetting_Click;
                return;
            case 41:
                acx = ((MenuItem)target);
                return;
            case 42:
                acy = ((MenuItem)target);
                acy.Click += this.RotateTime_Click;
                return;
            case 43:
                acz = ((MenuItem)target);
                acz.Click += this.RotateTime_Click;
                return;
            case 44:
                ada = ((MenuItem)target);
                ada.Click += this.RotateTime_Click;
                return;
            case 45:
                adb = ((MenuItem)target);
                adb.Click += this.RotateTime_Click;
                return;
            case 46:
                adc = ((MenuItem)target);
                adc.Click += this.RotateTime_Click;
                return;
            case 47:
                ade = ((MenuItem)target);
                ade.Click += this.RotateTime_Click;
                return;
            case 48:
                adf = ((MenuItem)target);
                adf.Click += this.RotateTime_Click;
                return;
            case 49:
                adg = ((MenuItem)target);
                adg.Click += this.RotateTime_Click;
                return;
            case 50:
                adh = ((MenuItem)target);
                adh.Click += this.RotateTime_Click;
                return;
            case 51:
                adi = ((MenuItem)target);
                adi.Click += this.RotateTime_Click;
                return;
            case 52:
                adj = ((MenuItem)target);
                adj.Click += this.RotateTime_Click;
                return;
            case 53:
                adk = ((MenuItem)target);
                adk.Click += this.RotateTime_Click;
                return;
            case 54:
                adl = ((MenuItem)target);
                adl.Click += this.RotateTime_Click;
                return;
            case 55:
                adm = ((MenuItem)target);
                adm.Click += this.RotateTime_Click;
                return;
            case 56:
                adn = ((MenuItem)target);
                adn.Click += this.RotateTime_Click;
                return;
            case 57:
                ado = ((MenuItem)target);
                ado.Click += this.RotateTime_Click;
                return;
            case 58:
                adp = ((MenuItem)target);
                return;
            case 59:
                adq = ((MenuItem)target);
                adq.Click += this.ENLanguage_Click;
                return;
            case 60:
                adr = ((MenuItem)target);
                adr.Click += this.VNLanguage_Click;
                return;
            case 61:
                ads = ((MenuItem)target);
                ads.Click += this.DELanguage_Click;
                return;
            case 62:
                adt = ((MenuItem)target);
                adt.Click += this.FRLanguage_Click;
                return;
            case 63:
                adu = ((MenuItem)target);
                adu.Click += this.Effect_Click;
                return;
            case 64:
                adv = ((MenuItem)target);
                return;
            case 65:
                adw = ((MenuItem)target);
                adw.Click += this.Select_backGround;
                return;
            case 66:
                adx = ((MenuItem)target);
                return;
            case 67:
                ady = ((MenuItem)target);
                return;
            case 68:
                adz = ((MenuItem)target);
                return;
            case 69:
                aea = ((MenuItem)target);
                return;
            case 70:
                aeb = ((MenuItem)target);
                aeb.Checked += this.Video_AspectRatio;
                return;
            case 71:
                aec = ((MenuItem)target);
                aec.Checked += this.Video_AspectRatio;
                return;
            case 72:
                aed = ((MenuItem)target);
                aed.Checked += this.Video_AspectRatio;
                return;
            case 73:
                aee = ((MenuItem)target);
                return;
            case 74:
                aef = ((MenuItem)target);
                aef.Checked += this.Video_Resize;
                return;
            case 75:
                aeg = ((MenuItem)target);
                aeg.Checked += this.Video_Resize;
                return;
            case 76:
                aeh = ((MenuItem)target);
                aeh.Checked += this.Video_Resize;
                return;
            case 77:
                aei = ((MenuItem)target);
                aei.Checked += this.Video_Resize;
                return;
            case 78:
                aej = ((MenuItem)target);
                return;
            case 79:
                aek = ((MenuItem)target);
                aek.Checked += this.DefaultAudioTrack;
                return;
            case 80:
                ael = ((MenuItem)target);
                ael.Checked += this.DefaultAudioTrack;
                return;
            case 81:
                aem = ((MenuItem)target);
                return;
            case 82:
                aen = ((MenuItem)target);
                aen.Click += this.LocationSetting_Click;
                return;
            case 83:
                aeo = ((MenuItem)target);
                aeo.Click += this.AudioDevices_Click;
                return;
            case 84:
                aep = ((MenuItem)target);
                aep.Click += this.AddSongs;
                return;
            case 85:
                aeq = ((MenuItem)target);
                aeq.Click += this.AddFiles;
                return;
            case 86:
                aer = ((MenuItem)target);
                aer.Click += this.SongLists;
                return;
            case 87:
                aes = ((MenuItem)target);
                aes.Click += this.Exit;
                return;
            case 88:
                aet = ((Grid)target);
                return;
            case 89:
                aeu = ((StackPanel)target);
                return;
            case 90:
                aev = ((Grid)target);
                return;
            case 91:
                aew = ((Image)target);
                return;
            case 92:
                aex = ((Canvas)target);
                return;
            case 93:
                aey = ((Viewbox)target);
                return;
            case 94:
                aez = ((Image)target);
                return;
            case 95:
                afa = ((Image)target);
                return;
            case 96:
                afb = ((StackPanel)target);
                return;
            case 97:
                afc = ((Image)target);
                return;
            case 98:
                afd = ((StackPanel)target);
                return;
            case 99:
                afe = ((TextBlock)target);
                return;
            case 100:
                aff = ((TextBlock)target);
                return;
            case 101:
                afg = ((TextBlock)target);
                return;
            case 102:
                afh = ((StackPanel)target);
                return;
            case 103:
                afi = ((Border)target);
                return;
            case 104:
                afj = ((TextBox)target);
                afj.KeyDown += this.RequesterBox_KeyDown;
                return;
            case 105:
                afk = ((Image)target);
                return;
            case 106:
                afl = ((TextBlock)target);
                return;
            case 107:
                afm = ((Label)target);
                return;
            case 108:
                afn = ((ProgressBar)target);
                return;
            case 109:
                afo = ((Border)target);
                return;
            case 110:
                afp = ((TextBlock)target);
                return;
            case 111:
                afq = ((TextBlock)target);
                return;
            case 112:
                afr = ((DataGrid)target);
                afr.Sorting += this.MiniListDataGrid_Sorting;
                afr.PreviewMouseDoubleClick += this.MiniListDataGrid_MouseDoubleClick;
                afr.PreviewKeyDown += this.MiniListDataGrid_PreviewKeyDown;
                afr.SizeChanged += this.MiniListDataGrid_SizeChanged;
                afr.PreviewKeyUp += this.MiniListDataGrid_PreviewKeyUp;
                return;
            case 113:
                afs = ((ContextMenu)target);
                return;
            case 114:
                ((MenuItem)target).Click += this.Play_Click;
                return;
            case 115:
                ((MenuItem)target).Click += this.AddReseredList;
                return;
            case 116:
                ((MenuItem)target).Click += this.InsertReseredList;
                return;
            case 117:
                ((MenuItem)target).Click += this.Exit_SongsList;
                return;
            case 118:
                aft = ((Border)target);
                return;
            case 119:
                afu = ((Canvas)target);
                afu.SizeChanged += this.line1_Sizechanged;
                return;
            case 120:
                afv = ((Canvas)target);
                afv.SizeChanged += this.line2_Sizechanged;
                return;
            case 121:
                afw = ((StackPanel)target);
                afw.MouseEnter += this.bottompannel_MouseEnter;
                afw.MouseLeave += this.bottompannel_MouseLeave;
                return;
            case 122:
                afx = ((Grid)target);
                return;
            case 123:
                afy = ((Slider)target);
                afy.ValueChanged += this.EngineSlider_ValueChanged;
                return;
            case 124:
                afz = ((Button)target);
                afz.Click += this.MenuButton_Click;
                return;
            case 125:
                aga = ((Button)target);
                aga.Click += this.MenuButton_Click;
                return;
            case 126:
                agb = ((TextBlock)target);
                return;
            case 127:
                agc = ((Button)target);
                agc.Click += this.MenuButton_Click;
                return;
            case 128:
                agd = ((Button)target);
                agd.Click += this.MenuButton_Click;
                return;
            case 129:
                age = ((Button)target);
                age.Click += this.MenuButton_Click;
                return;
            case 130:
                agf = ((TextBlock)target);
                return;
            case 131:
                agg = ((Button)target);
                agg.Click += this.MenuButton_Click;
                return;
            case 132:
                agh = ((Button)target);
                agh.Click += this.MenuButton_Click;
                return;
            case 133:
                agi = ((Button)target);
                agi.Click += this.MenuButton_Click;
                return;
            case 134:
                agj = ((Button)target);
                agj.Click += this.MenuButton_Click;
                return;
            case 135:
                agk = ((Button)target);
                agk.Click += this.MenuButton_Click;
                return;
            case 136:
                agl = ((Slider)target);
                return;
            case 137:
                agm = ((CheckBox)target);
                agm.Checked += this.AutoVolume_Check;
                agm.Unchecked += this.AutoVolume_UnCheck;
                return;
            case 138:
                agn = ((Slider)target);
                agn.ValueChanged += this.VolumeSlider_ValueChanged;
                return;
            case 139:
                ago = ((Slider)target);
                return;
            case 140:
                agp = ((CheckBox)target);
                agp.Checked += this.Microphone_Check;
                agp.Unchecked += this.Microphone_UnCheck;
                return;
            case 141:
                agq = ((Slider)target);
                agq.ValueChanged += this.Mic1VolumeSlider_ValueChanged;
                return;
            case 142:
                agr = ((CheckBox)target);
                agr.Checked += this.PitchShiftcb_Checked;
                agr.Unchecked += this.PitchShiftcb_Unchecked;
                return;
            case 143:
                ags = ((Slider)target);
                return;
            case 144:
                agt = ((CheckBox)target);
                agt.Checked += this.LineIn_Check;
                agt.Unchecked += this.LineIn_UnCheck;
                return;
            case 145:
                agu = ((Slider)target);
                agu.ValueChanged += this.RecordVolumeSlider_ValueChanged;
                return;
            default:
                agv = true;
                return;
            }
        }
        
        private void JD() {
            if ((xq == null)) {
                xq = new MelveDex.MainWindow();
                xq.Closed += this.SongCatalog_Closed;
                xq.Show();
            }
            else {
                bool focused = xq.Focus();
            }
        }
        
        private void KD() {
            this.GC();
        }
        
        private void LD() {
            this.GC();
        }
        
        private void MD() {
            aag.Stop();
            PZ.CB(wz);
        }
        
        private void ND() {
            QC();
        }
        
        private void OD() {
            xw.Stop();
            if ((this.Cursor == System.Windows.Input.Cursors.Wait)) {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
            AD();
            if ((uh == false)) {
                BC();
                if ((yp.EnableAudioRecord == 1)) {
                    AZ.CB(wz);
                }
                if (((YVB.AB(NGB.AB(yi), VO.AB(10078)) == true) 
                            && ((YVB.AB(NGB.AB(yi), VO.AB(14330)) == true) 
                            && ((YVB.AB(NGB.AB(yi), VO.AB(10100)) == true) && (YVB.AB(NGB.AB(yi), VO.AB(10087)) == true))))) {
                    wz.Visibility = Visibility.Visible;
                    if ((ze == true)) {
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
                    if (((yz != null) 
                                && (ze == false))) {
                        aet.Background = yz;
                        zb.Position = TimeSpan.FromMilliseconds(((double)(yf)));
                        zb.Play();
                        xy.Start();
                        ze = true;
                    }
                    NB();
                }
            }
            else {
                if (((yz != null) 
                            && (ze == false))) {
                    aet.Background = yz;
                    zb.Position = TimeSpan.FromMilliseconds(((double)(yf)));
                    zb.Play();
                    xy.Start();
                    ze = true;
                }
                MC();
            }
            uw = 2;
            KGB.AB(wz);
            xv.Start();
            PC();
            wz.AspectRatioMode = yp.AspectRatio;
            if ((agg.IsEnabled == false)) {
                agg.IsEnabled = true;
            }
        }
        
        private void PD() {
            if ((uh == false)) {
                AC();
                if ((yp.WaitTime > 3)) {
                    xw.Interval = TimeSpan.FromSeconds(((double)(yp.WaitTime)));
                }
                else {
                    xw.Interval = TimeSpan.FromMilliseconds(3000);
                }
                xw.Start();
            }
            else {
                JC();
            }
        }
        
        private void QD() {
            if ((ze == true)) {
                if ((xz.bfq.Count > 1)) {
                    LB();
                    return;
                }
                zb.Stop();
                zb.Play();
                xy.Interval = TimeSpan.FromMilliseconds(yd);
                xy.Start();
                ze = false;
            }
        }
        
        private void RD() {
            if ((yi != null)) {
                uj = FJB.AB(wz);
                ye = (yc - uj);
                if ((YVB.AB(JGB.AB(yj), VO.AB(15099)) == true)) {
                    if ((uh == false)) {
                        if (((RTB.AB(NGB.AB(yi), VO.AB(10078)) == true) 
                                    || ((RTB.AB(NGB.AB(yi), VO.AB(10100)) == true) 
                                    || (RTB.AB(NGB.AB(yi), VO.AB(10087)) == true)))) {
                            this.CB(uj);
                        }
                        else {
                            if ((RTB.AB(NGB.AB(yi), VO.AB(14330)) == true)) {
                                this.DB(uj);
                            }
                        }
                    }
                    if ((yc > 0)) {
                        if (((afy.Value != ((1000 * uj) 
                                        / yc)) 
                                    && (wz.m_state != E.Stopped))) {
                            afy.Value = ((double)(((1000 * uj) / yc)));
                            if ((xq != null)) {
                                xq.EngineSlider.Value = ((double)(((1000 * uj) / yc)));
                            }
                        }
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
                        if ((((((uj > 7800) 
                                        && (uj < 8000)) || ((uj > 12450) 
                                        && (uj < 12650))) || ((uj > 18450) 
                                        && (uj < 18800))) || ((uj > 23700) 
                                        && (uj < 23900)))) {
                            this.NC();
                        }
                    }
                    if ((afx.IsVisible == true)) {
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
                            this.vu = wz.Music1Note.Split(new char[] { ' ' })[1];
                            afe.Text = wz.Music1Note;
                            if ((we == false)) {
                                if ((wd.Contains(vu) == false)) {
                                    wd.Add(vu);
                                }
                            }
                        }
                        if ((wz.MicNote != null)) {
                            aff.Text = wz.MicNote;
                            afg.Text = wz.Score.ToString();
                        }
                    }
                }
            }
        }
        
        private void EB(CN client) {
            client.AB(XYB.AB(VO.AB(20695), yp.Volume));
        }
        
        private void SD() {
            tz.Tick -= ResolutionsTimer_Tick;
            ua.Tick -= ImageRotateTime_Tick;
            aae.Tick -= CPUTimer_Tick;
            aaf.Tick -= hideMouse_Tick;
            aah.Tick -= ScoreTimer_Tick;
            xv.Tick -= this.AA;
            aag.Tick -= RestartWebCamTimer_Tick;
            aad.Tick -= SearchLabelTimeout_Tick;
            xu.Tick -= Timeout_Tick;
            xs.Tick -= InfoTimeout_Tick;
            xt.Tick -= MSGTimeout_Tick;
            xw.Tick -= WaitToPlay_Tick;
            zb.MediaOpened -= BackgroundFilePlayer_MediaOpened;
            wz.MouseLeftButtonDown -= kPlayer_MouseLeftButtonDown;
            IJB.AB(wz, new EventHandler<VolumeEventArgs>(k_player_Mic1VolumeChanged));
            HJB.AB(wz, new PlayerEventHandler(k_player_PlayStarted));
            xy.Tick -= BGMedia_Tick;
            if ((xq != null)) {
                xq.Close();
            }
            OGB.AB(yp, yo);
            abd.CB(yo);
            ui = false;
            xz.HB(yo);
            Thread.Sleep(3000);
            xz.JB();
            Thread.Sleep(1000);
            vl = null;
            GJB.AB(xz);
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
            xh = null;
            xk = null;
            xs = null;
            xu = null;
            xv = null;
            xj = null;
            xo = null;
            xp = null;
            xe.RemoveHook(xf);
            xe.Dispose();
            int index = 0;
            for (
            ; (index < wz.pl.Count); 
            index = (index + 1)) {
                this.DB(wz.pl[index]);
            }
            BZ.CB(wz);
            this.DB();
            System.Windows.Application.Current.Shutdown();
        }
        
        private void FB(CN client) {
            client.AB(BTB.AB(VO.AB(20724), ux));
        }
        
        private void GB(CN client) {
            client.AB(BTB.AB(VO.AB(20741), yp.AudioTrack));
        }
        
        private void HB(CN client) {
            client.AB(BTB.AB(VO.AB(20752), SGB.AB(wz)));
        }
        
        private void TD() {
            if ((yi != null)) {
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
                    System.Windows.Controls.Canvas.SetLeft(afl, ((vj - afl.Width) 
                                    / 2));
                    afl.Visibility = Visibility.Visible;
                    xs.Interval = TimeSpan.FromSeconds(3);
                    xs.Start();
                }
                else {
                    JJB.AB(wz);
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
                    vo.ToList().ForEach(new Action<CN>(this.IB));
                }
            }
        }
    }
}
