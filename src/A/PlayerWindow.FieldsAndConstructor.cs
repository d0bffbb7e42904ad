/*
 * Prepares the playback window before it is shown. The constructor fills in defaults for many
 * fields and builds a folder tree under the user's Videos folder, which it makes the process's
 * current directory. It then loads the config and key map from that folder, builds the XAML tree,
 * and sets up labels, outlined text, brushes, screen size and timers from the config values. Order
 * matters here: paths based on the startup directory are built before the current directory
 * changes, config is read only after its folder exists, and named XAML elements are touched only
 * after InitializeComponent. Timers get their Tick handlers here, but none of them is started.
 */
#pragma warning disable CS0108

namespace A
{
    using Fleck;
    using DirectShowLib;
    using Jacobi.Vst.Interop.Host;
    using MelveDex;
    using MelveDex.EVRPlayer;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.IO.Packaging;
    using System.Linq;
    using System.Management;
    using System.Net;
    using System.Runtime.InteropServices;
    using System.Runtime.Versioning;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Threading;

    internal sealed partial class PlayerWindow : System.Windows.Window, MelveDex.EVRPlayer.GraphEventCallback, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Win32 message value 0xA1, sent when the left mouse button is pressed in a window's
        /// non-client area, such as its title bar.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 161;
        public List<EffectInfo> tt;
        private PerformanceCounter tu;
        private PerformanceCounter tv;
        public int tw;
        /// <summary>
        /// Used below as an index into Screen.AllScreens and never assigned in this constructor, so
        /// it stays 0 here and selects the first entry of that array.
        /// </summary>
        public int tx;
        public int ty;
        private DispatcherTimer tz;
        private DispatcherTimer ua;
        private IK ub;
        private SingerSetupWindow uc;
        private Seltator.SettingsWindow ud;
        private bool ue;
        private bool uf;
        public FontFamily ug;
        private bool uh;
        private bool ui;
        public long uj;
        public List<KeyValuePair<string, System.Windows.Media.Color>> uk;
        public List<KeyValuePair<string, System.Windows.FontWeight>> ul;
        public List<KeyValuePair<string, System.Windows.FontStyle>> um;
        public bool un;
        private int uo;
        private int up;
        private LyricWord uq;
        private LinearGradientBrush ur;
        private LinearGradientBrush us;
        private LinearGradientBrush ut;
        private MelveDex.EVRPlayer.GridBackGroundEventHandler uu;
        private MelveDex.EVRPlayer.StretchEventHandler uv;
        private int uw;
        private string ux;
        internal System.Windows.Media.ImageSource uy;
        internal System.Windows.Media.ImageSource uz;
        internal string[] va;
        private Random vb;
        private SongInfo vc;
        private bool vd;
        private bool ve;
        private bool vf;
        private bool vg;
        private bool vh;
        private bool vi;
        private short vj;
        private short vk;
        private RemoteControl vl;
        private FD.ED vm;
        private WebSocketServer vn;
        private List<IWebSocketConnection> vo;
        private string vp;
        private int vq;
        private int vr;
        private bool vs;
        public static string[] Notes;
        public static string[] Notesm;
        private string vt;
        private string vu;
        private string vv;
        private string vw;
        private int vx;
        private int vy;
        private int vz;
        private int wa;
        private int wb;
        /// <summary>
        /// Holds the pointer returned by the 8-byte AllocHGlobal call in the constructor; that
        /// memory is outside the garbage collector and is only reclaimed by Marshal.FreeHGlobal.
        /// </summary>
        internal nint wc;
        private List<string> wd;
        private bool we;
        private float wf;
        private MelveDex.MyLabel wg;
        private int wh;
        private int wi;
        private bool wj;
        private nint wk;
        private double wl;
        private bool wm;
        private System.Windows.Input.Key wn;
        private string wo;
        public double wp;
        public bool wq;
        public bool wr;
        public int ws;
        public int wt;
        public int wu;
        private int wv;
        private MelveDex.App ww;
        public static readonly System.Windows.DependencyProperty myMSGProperty;
        public static readonly System.Windows.DependencyProperty myMSGLeftPositionProperty;
        private System.ComponentModel.PropertyChangedEventHandler wx;
        private object wy;
        internal MelveDex.EVRPlayer.VIPplayer wz;
        internal MelveDex.BackGround xa;
        internal MelveDex.BackGround xb;
        internal nint xc;
        private System.Windows.WindowState xd;
        internal System.Windows.Interop.HwndSource xe;
        internal System.Windows.Interop.HwndSourceHook xf;
        internal System.Windows.Point xg;
        internal RawKeyboard rawKeyboard;
        internal double xi;
        internal List<MelveDex.RequesterData> xj;
        internal MelveDex.MyLabel xk;
        internal MelveDex.MyLabel xl;
        internal MelveDex.MyLabel xm;
        internal bool xn;
        internal SongFile xo;
        internal Seltator.Lrc xp;
        internal MelveDex.MainWindow xq;
        internal bool xr;
        internal DispatcherTimer xs;
        internal DispatcherTimer xt;
        internal DispatcherTimer xu;
        internal DispatcherTimer xv;
        internal DispatcherTimer xw;
        internal DispatcherTimer xx;
        internal DispatcherTimer xy;
        internal MusicState xz;
        internal int ya;
        internal float yb;
        internal long yc;
        internal long yd;
        internal long ye;
        internal long yf;
        internal bool yg;
        internal bool yh;
        internal SongInfo yi;
        public PlaybackInfo yj;
        private string yk;
        internal int yl;
        private string ym;
        internal int yn;
        internal string yo;
        internal MelveDex.Config yp;
        private int yq;
        private int yr;
        internal int ys;
        internal Seltator.ReadLrcData yt;
        internal Seltator.ReadLrcData yu;
        internal bool yv;
        internal bool yw;
        internal ImageBrush yx;
        internal ImageBrush yy;
        internal VisualBrush yz;
        internal System.Windows.Media.Imaging.BitmapImage za;
        internal System.Windows.Controls.MediaElement zb;
        internal Uri zc;
        internal int zd;
        private bool ze;
        internal string zf;
        internal string zg;
        internal int zh;
        internal int zi;
        internal int zj;
        internal string zk;
        internal DirectShowLib.DsDevice[] zl;
        internal DirectShowLib.DsDevice[] zm;
        internal DirectShowLib.DsDevice[] zn;
        private System.Guid zo;
        private System.Guid zp;
        private System.Guid zq;
        internal bool zr;
        internal string zs;
        internal bool zt;
        internal List<FileInfo> zu;
        private string zv;

        private string zw;
        private DispatcherTimer zx;
        public List<EffectInfo> zy;
        public List<EffectInfo> zz;
        public List<EffectInfo> aaa;
        public List<EffectInfo> aab;
        internal MelveDex.MyLabel aac;
        private DispatcherTimer aad;
        private DispatcherTimer aae;
        private DispatcherTimer aaf;
        private DispatcherTimer aag;
        private DispatcherTimer aah;
        private string aai;
        private string aaj;
        private string aak;
        private string aal;
        private string aam;
        private string aan;
        private LyricWord aao;
        private LyricWord aap;
        private System.Drawing.Point aaq;
        private byte[] aar;
        private OutlinedText aas;
        private List<string> aat;
        internal string aau;
        internal OutlinedText aav;
        internal OutlinedText aaw;
        private int aax;
        private int aay;
        internal string aaz;
        private int aba;
        private DropShadowEffect abb;
        private DropShadowEffect abc;
        internal KeyMap abd;
        private string abe;
        private string abf;
        private string abg;
        private string abh;
        private string abi;
        private SolidColorBrush abj;
        private SolidColorBrush abk;
        private SolidColorBrush abl;
        private SolidColorBrush abm;
        private SolidColorBrush abn;
        private SolidColorBrush abo;
        private SolidColorBrush abp;
        private SolidColorBrush abq;
        private LinearGradientBrush abr;
        public static TaskScheduler MyContext;
        private int abs;
        private static Action<IWebSocketConnection> agw;
        private static Action<IWebSocketConnection> agx;

        public PlayerWindow()
        {
            this.tt = new List<EffectInfo>();
            // Number of logical processors seen by the process, taken once at construction.
            this.tw = Environment.ProcessorCount;
            this.tz = new DispatcherTimer();
            this.ua = new DispatcherTimer();
            // The expression 0 != 0 is false, so un starts out false.
            this.un = 0 != 0;
            // Only slots 12 and 13 are filled here, and slot 0 only on the hardware match further
            // down; every other slot stays null. Writing slot 13 needs an array length of at least
            // 14, otherwise this line throws IndexOutOfRangeException.
            string[] b = new string[WO.AB(25668)];
            b[12] = VO.AB(21265);
            b[13] = VO.AB(21274);
            this.va = b;
            this.vb = new Random();
            this.vm = new FD.ED(false);
            this.vp = string.Empty;
            // Allocates 8 bytes of unmanaged memory, enough for one 64-bit value; it throws
            // OutOfMemoryException if the allocation fails.
            this.wc = System.Runtime.InteropServices.Marshal.AllocHGlobal((IntPtr)8);
            this.wd = new List<string>();
            this.vo = new List<IWebSocketConnection>();
            this.wp = 125.0;
            this.wu = 30;
            this.ww = (App)System.Windows.Application.Current;
            this.wy = new object();
            // (640, 360) is the midpoint of a 1280 by 720 area, the smallest of the fixed sizes
            // chosen further down.
            this.xg = new System.Windows.Point(640.0, 360.0);
            this.xi = 1.0;
            this.xk = new MelveDex.MyLabel();
            this.xs = new DispatcherTimer();
            this.xt = new DispatcherTimer();
            this.xu = new DispatcherTimer();
            this.xv = new DispatcherTimer();
            this.xw = new DispatcherTimer();
            this.xx = new DispatcherTimer();
            this.xy = new DispatcherTimer();
            this.yb = 1f;
            // The lambda reads yi each time Song is called, so yj always reports whichever
            // SongInfo yi holds at that moment, not the null it holds now.
            this.yj = new PlaybackInfo { Song = () => this.yi };
            this.yk = string.Empty;
            this.ym = string.Empty;
            // Starts as the user's Videos folder and is narrowed to a subfolder of it a few lines
            // down.
            this.yo = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
            this.yp = new MelveDex.Config();
            this.yv = false;
            this.yw = false;
            this.zf = string.Empty;
            this.zg = string.Empty;
            this.zi = 0x3ee;
            this.zk = "274277EE-D22A-11D3-9BA9-00C04F79B1A0";
            this.zo = new Guid("091637E1-81D0-11CF-8599-00AA00A30033");
            this.zp = new Guid("091376E0-81D0-11CF-8599-00AA00A30033");
            this.zq = new Guid("09142BD3-81D0-11CF-8599-00AA00A30033");
            this.zv = string.Empty;
            this.zx = new DispatcherTimer();
            this.aac = new MelveDex.MyLabel();
            this.aad = new DispatcherTimer();
            this.aae = new DispatcherTimer();
            this.aaf = new DispatcherTimer();
            this.aag = new DispatcherTimer();
            this.aah = new DispatcherTimer();
            this.aai = string.Empty;
            this.aaj = string.Empty;
            this.aak = string.Empty;
            this.aal = string.Empty;
            this.aam = string.Empty;
            this.aan = string.Empty;
            byte[] buffer = new byte[WO.AB(25728)];
            WO.AB(buffer, 25732);
            this.aar = buffer;
            this.aau = string.Empty;
            this.abd = new KeyMap();
            this.abe = VO.AB(21437);
            this.abf = VO.AB(21540);
            this.abg = VO.AB(21643);
            this.abh = VO.AB(21728);
            this.abi = VO.AB(21791);
            base.DataContext = this;
            this.zb = new System.Windows.Controls.MediaElement();
            // These three paths combine with the directory the process started in; they must be
            // built before Directory.SetCurrentDirectory runs below, or they would point inside yo
            // instead.
            this.zv = Path.Combine(Environment.CurrentDirectory, VO.AB(21874));
            this.zs = Path.Combine(Environment.CurrentDirectory, VO.AB(21905));
            this.aaj = Path.Combine(Environment.CurrentDirectory, VO.AB(21940));
            // From here on yo is the app's own folder, and the five paths that follow are its
            // children: aak, aan, aal and aam serve as default recording, claps, background image
            // and background video folders, plus zw.
            this.yo = Path.Combine(this.yo, VO.AB(21961));
            this.aak = Path.Combine(this.yo, VO.AB(21988));
            this.aan = Path.Combine(this.yo, VO.AB(22005));
            this.aal = Path.Combine(this.yo, VO.AB(22018));
            this.aam = Path.Combine(this.yo, VO.AB(22033));
            this.zw = Path.Combine(this.yo, VO.AB(22048));
            // Only DirectoryNotFoundException is swallowed; any other IO or access error escapes
            // the constructor, and the window is not created.
            try
            {
                if (Directory.Exists(this.yo))
                {
                    // The current directory must change before the CreateDirectory calls below,
                    // because they pass relative names that resolve against it.
                    Directory.SetCurrentDirectory(this.yo);
                    if (!Directory.Exists(this.aak))
                    {
                        DirectoryInfo info;
                        info = Directory.CreateDirectory(VO.AB(22063));
                    }
                    if (!Directory.Exists(this.aan))
                    {
                        DirectoryInfo info3;
                        info3 = Directory.CreateDirectory(VO.AB(22078));
                    }
                    if (!Directory.Exists(this.aal))
                    {
                        DirectoryInfo info5;
                        info5 = Directory.CreateDirectory(VO.AB(22089));
                    }
                    if (!Directory.Exists(this.aam))
                    {
                        DirectoryInfo info7;
                        info7 = Directory.CreateDirectory(VO.AB(22102));
                    }
                    if (!Directory.Exists(this.zw))
                    {
                        DirectoryInfo info9;
                        info9 = Directory.CreateDirectory(VO.AB(22115));
                    }
                }
                else
                {
                    // CreateDirectory also creates any missing parent folders and does nothing for
                    // a folder that already exists, so this sequence cannot fail just because part
                    // of the tree is present.
                    DirectoryInfo info2 = Directory.CreateDirectory(this.yo);
                    DirectoryInfo info4 = Directory.CreateDirectory(this.aak);
                    DirectoryInfo info6 = Directory.CreateDirectory(this.aan);
                    DirectoryInfo info8 = Directory.CreateDirectory(this.aal);
                    DirectoryInfo info10 = Directory.CreateDirectory(this.aam);
                    DirectoryInfo info11 = Directory.CreateDirectory(this.zw);
                    Directory.SetCurrentDirectory(this.yo);
                }
            }
            catch (DirectoryNotFoundException)
            {
            }
            // Config and key map both read from yo, so they come after the folder block that
            // ensures it exists.
            this.yp.ReadConfig(this.yo);
            this.abd.Load(this.yo);
            // Builds the XAML tree; fields for named elements such as afy, afc and aek are null
            // until this returns. DataContext was set above, so bindings see this window as their
            // source when they first resolve.
            this.InitializeComponent();
            ZFB.AB(this.afy, WO.AB(25737) != 0);
            // All four controls use the same style key; FindResource throws if no resource with
            // that key is reachable from this window.
            this.afy.Style = (Style)base.FindResource(VO.AB(22128));
            ZFB.AB(this.agn, WO.AB(25741) != 0);
            this.agn.Style = (Style)base.FindResource(VO.AB(22128));
            ZFB.AB(this.agq, WO.AB(25745) != 0);
            this.agq.Style = (Style)base.FindResource(VO.AB(22128));
            ZFB.AB(this.agu, WO.AB(25749) != 0);
            this.agu.Style = (Style)base.FindResource(VO.AB(22128));
            // The value from Lock.CPUHardDisk is compared with the single entry in aat. Only on a
            // match are IsVIP set and the configured password copied into va[0].
            this.aau = Lock.CPUHardDisk();
            this.aat = new List<string>();
            this.aat.Add(VO.AB(22153));
            if (this.aat.Contains(this.aau))
            {
                this.yp.IsVIP = WO.AB(25753);
                this.va[0] = this.yp.Password;
            }
            // abc, a goldenrod shadow, is used only by xk. abb is one shared instance that aac,
            // afl, aas, aav and aaw all point to, so changing abb changes the shadow on all of
            // them.
            this.abc = new DropShadowEffect();
            this.abc.Color = System.Windows.Media.Colors.Goldenrod;
            this.abc.BlurRadius = 10.0;
            this.abc.Direction = 320.0;
            this.abc.ShadowDepth = 10.0;
            this.abb = new DropShadowEffect();
            this.abb.BlurRadius = 20.0;
            this.abb.Direction = 320.0;
            this.abb.ShadowDepth = 10.0;
            this.xj = new List<RequesterData>();
            this.xk.HorizontalContentAlignment = HorizontalAlignment.Left;
            this.xk.Background = System.Windows.Media.Brushes.Transparent;
            this.xk.Foreground = System.Windows.Media.Brushes.Gold;
            this.xk.FontStyle = FontStyles.Normal;
            this.xk.FontWeight = FontWeights.ExtraBold;
            this.xk.Effect = this.abc;
            // xk goes into the afc container but starts hidden; its text changes are picked up by
            // SongEnter_ContentChanged, registered below.
            this.afc.Child = this.xk;
            this.xk.Visibility = Visibility.Hidden;
            this.aac.Effect = this.abb;
            // Hooks handlers that run when the Content of aac or xk changes, so setting the label
            // text is enough to trigger the related logic.
            AddContentChangedHandler.Run(this.aac, new DependencyPropertyChangedEventHandler(this.SearchLabel_ContentChanged));
            AddContentChangedHandler.Run(this.xk, new DependencyPropertyChangedEventHandler(this.SongEnter_ContentChanged));
            this.aag.Interval = TimeSpan.FromSeconds(1.0);
            this.aac.Background = System.Windows.Media.Brushes.Transparent;
            this.aac.Foreground = System.Windows.Media.Brushes.Goldenrod;
            this.aac.FontWeight = FontWeights.ExtraBold;
            this.aac.FontSize = 25.0;
            this.aac.HorizontalContentAlignment = HorizontalAlignment.Left;
            this.aac.Content = string.Empty;
            // aac starts with empty content inside aew; its size-25 goldenrod text appears only
            // once Content is set.
            this.aew.Child = this.aac;
            this.xx.Interval = TimeSpan.FromSeconds(WO.dao(25837));
            // Worked rates: xv at 25 ms ticks about 40 times a second for PlayTimer_Tick, and aah
            // at 10 ms about 100 times a second for ScoreTimer_Tick. The others run at 1 s (aae,
            // aag), 2 s (tz, xw) and 10 s (aaf).
            this.xv.Interval = TimeSpan.FromMilliseconds(25.0);
            this.tz.Interval = TimeSpan.FromSeconds(2.0);
            this.aae.Interval = TimeSpan.FromSeconds(1.0);
            this.xw.Interval = TimeSpan.FromSeconds(2.0);
            this.aaf.Interval = TimeSpan.FromSeconds(10.0);
            this.aah.Interval = TimeSpan.FromMilliseconds(10.0);
            // With LoadedBehavior set to Play, zb starts playing as soon as it has a source;
            // BackgroundFilePlayer_MediaOpened is attached below for the open event.
            this.zb.LoadedBehavior = MediaState.Play;
            // Picks the window size from the config value. The first three matches give 1920x1080,
            // 1440x1080 and 1280x720. The screen match copies the bounds of Screen.AllScreens[tx];
            // for a 2560x1440 screen, vj = 2560 and vk = 1440. A null or unmatched value keeps
            // whatever size the XAML gave.
            string videoSize = this.yp.VideoSize;
            if (videoSize != null)
            {
                if (videoSize == VO.AB(15168))
                {
                    this.Width = 1920.0;
                    this.Height = 1080.0;
                }
                else if (videoSize == VO.AB(15187))
                {
                    this.Width = 1440.0;
                    this.Height = 1080.0;
                }
                else if (videoSize == VO.AB(15208))
                {
                    this.vj = (short)System.Windows.Forms.Screen.AllScreens[this.tx].Bounds.Width;
                    this.Width = (double)this.vj;
                    this.vk = (short)System.Windows.Forms.Screen.AllScreens[this.tx].Bounds.Height;
                    this.Height = (double)this.vk;
                }
                else if (videoSize == VO.AB(15149))
                {
                    this.Width = 1280.0;
                    this.Height = 720.0;
                }
            }
            // Chained assignments: for a 1920x1080 window, vj and aax both become 1920, and vk and
            // aay both become 1080.
            this.aax = this.vj = (short)this.Width;
            this.aay = this.vk = (short)this.Height;
            // At most one of the two track options is checked; any other AudioTrack value leaves
            // both as the XAML set them.
            if (this.yp.AudioTrack == VO.AB(7203))
            {
                this.aek.IsChecked = true;
            }
            else if (this.yp.AudioTrack == VO.AB(9899))
            {
                this.ael.IsChecked = true;
            }
            // Besides ticking agm, this sets zr, so code reading zr sees auto volume as on without
            // needing the checkbox.
            if (this.yp.EnableAutoVolume == WO.AB(25953))
            {
                this.agm.IsChecked = new bool?(true);
                this.zr = true;
            }
            // Only an empty string is replaced with the default folder; a null location is left
            // unchanged. Each default is one of the folders created above.
            if (this.yp.RecordingLocation == string.Empty)
            {
                this.yp.RecordingLocation = this.aak;
            }
            if (this.yp.ClapsLocation == string.Empty)
            {
                this.yp.ClapsLocation = this.aan;
            }
            if (this.yp.BackGroundImageLocation == string.Empty)
            {
                this.yp.BackGroundImageLocation = this.aal;
            }
            if (this.yp.BackGroundVideoLocation == string.Empty)
            {
                this.yp.BackGroundVideoLocation = this.aam;
            }
            // A matching ClapOff value ticks acv; otherwise acv keeps its XAML state.
            if (this.yp.ClapOff == WO.AB(25965))
            {
                this.acv.IsChecked = true;
            }
            // RotateTime is a count of seconds; 5 gives an interval of 5 s for
            // ImageRotateTime_Tick.
            this.ua.Interval = TimeSpan.FromSeconds((double)this.yp.RotateTime);
            this.afl.FontSize = this.yp.DisplayFontSize;
            this.afl.Effect = this.abb;
            // aas takes its colour, border and font size from the config but is not placed into
            // any container here, unlike aav and aaw, which go into afa and aez.
            this.aas = new OutlinedText();
            this.aas.Effect = this.abb;
            this.aas.Foreground = new System.Windows.Media.SolidColorBrush(this.yp.ScoreColor);
            this.aas.Border = this.yp.ScoreBorder;
            this.aas.Thickness = 1.0;
            this.aas.FontSize = this.yp.ScoreFontSize;
            this.aas.FontWeight = FontWeights.Black;
            this.aav = new OutlinedText();
            this.aav.Foreground = System.Windows.Media.Brushes.Blue;
            this.aav.Border = System.Windows.Media.Brushes.WhiteSmoke;
            this.aav.Thickness = 1.0;
            this.aav.FontStyle = FontStyles.Normal;
            this.aav.FontWeight = FontWeights.Black;
            this.aav.FontFamily = new FontFamily(VO.AB(22186));
            this.afa.Child = this.aav;
            this.aav.Effect = this.abb;
            this.aaw = new OutlinedText();
            this.aaw.Effect = this.abb;
            this.aaw.Foreground = System.Windows.Media.Brushes.Blue;
            this.aaw.Border = System.Windows.Media.Brushes.WhiteSmoke;
            this.aaw.Thickness = 1.0;
            this.aaw.FontStyle = FontStyles.Normal;
            this.aaw.FontWeight = FontWeights.Black;
            this.aaw.FontFamily = new FontFamily(VO.AB(19849));
            this.aez.Child = this.aaw;
            // Row, selection, button, window and search box brushes are all built once from config
            // strings through FontSettings.ParseColor, so later config edits do not reach these
            // brushes unless they are rebuilt.
            this.abj = new SolidColorBrush(FontSettings.ParseColor(this.yp.SongCatalogEvenRowColor));
            this.abk = new SolidColorBrush(FontSettings.ParseColor(this.yp.SongCatalogOddRowColor));
            this.abl = new SolidColorBrush(FontSettings.ParseColor(this.yp.SongCatalogSelectColor));
            // Vertical gradient from top (0,0) to bottom (0,1). Offsets 0.4 to 0.66 use fixed
            // colours, and 0.8 uses the configured button colour. With the default Pad spread,
            // everything above 0.4 shows the first colour and everything below 0.8 shows the last.
            this.abr = new LinearGradientBrush();
            this.abr.StartPoint = new System.Windows.Point(0.0, 0.0);
            this.abr.EndPoint = new System.Windows.Point(0.0, 1.0);
            GradientStopCollection gradientStops = new GradientStopCollection();
            gradientStops.Add(new GradientStop(FontSettings.ParseColor(VO.AB(22197)), 0.4));
            gradientStops.Add(new GradientStop(FontSettings.ParseColor(VO.AB(22216)), 0.5));
            gradientStops.Add(new GradientStop(FontSettings.ParseColor(VO.AB(22235)), 0.66));
            gradientStops.Add(new GradientStop(FontSettings.ParseColor(this.yp.SongCatalogButtonBackgroundColor), 0.8));
            this.abr.GradientStops = gradientStops;
            this.abm = new SolidColorBrush(FontSettings.ParseColor(this.yp.SongCatalogButtonTextColor));
            this.abn = new SolidColorBrush(FontSettings.ParseColor(this.yp.SongCatalogWindowBackgroundColor));
            this.abo = new SolidColorBrush(FontSettings.ParseColor(this.yp.SongCatalogSearchboxBackground));
            this.abp = new SolidColorBrush(FontSettings.ParseColor(this.yp.SongCatalogSearchboxTextColor));
            // Each timer gets exactly one Tick handler. DispatcherTimer raises Tick on this
            // window's UI thread, so handlers can touch controls directly.
            this.tz.Tick += new EventHandler(this.ResolutionsTimer_Tick);
            this.ua.Tick += new EventHandler(this.ImageRotateTime_Tick);
            this.aae.Tick += new EventHandler(this.CPUTimer_Tick);
            this.aaf.Tick += new EventHandler(this.hideMouse_Tick);
            this.aah.Tick += new EventHandler(this.ScoreTimer_Tick);
            this.xv.Tick += new EventHandler(this.PlayTimer_Tick);
            this.aag.Tick += new EventHandler(this.RestartWebCamTimer_Tick);
            this.aad.Tick += new EventHandler(this.SearchLabelTimeout_Tick);
            // xu, xs, xt and xy get handlers here but no interval in this constructor, so they
            // keep the DispatcherTimer default of TimeSpan.Zero until one is assigned.
            this.xu.Tick += new EventHandler(this.Timeout_Tick);
            this.xs.Tick += new EventHandler(this.InfoTimeout_Tick);
            this.xt.Tick += new EventHandler(this.MSGTimeout_Tick);
            this.xw.Tick += new EventHandler(this.WaitToPlay_Tick);
            this.zb.MediaOpened += new System.Windows.RoutedEventHandler(this.BackgroundFilePlayer_MediaOpened);
            this.xy.Tick += new EventHandler(this.BGMedia_Tick);
            this.xx.Tick += new EventHandler(this.KeyDelay_Tick);
            // zx and xx are the only timers whose intervals come from computed values, not fixed
            // literals.
            this.zx.Interval = TimeSpan.FromSeconds(WO.dao(26061));
            this.zx.Tick += new EventHandler(this.KeyDetectTimer_Tick);
        }
    }
}
