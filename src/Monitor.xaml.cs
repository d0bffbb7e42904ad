/*
 * Shows a second window that mirrors the main player window's background and its countdown text on
 * a chosen screen. The constructor subscribes to the main window's background change event and
 * prepares a one-second timer. maingrid_Loaded then builds the brushes, inserts the camera player,
 * applies the current background, creates the large outlined text and starts the timer, so both
 * the change handler and the tick depend on Loaded having run first. A menu with one item per
 * screen moves the window between monitors, switching between maximized borderless and centered
 * tool-window modes. Window_Closed releases the brush sources, stops the timer and unsubscribes
 * from the main window.
 */
#region Usings

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Linq;
using System.Threading;

using Screen = System.Windows.Forms.Screen;
using MW = A.PlayerWindow;
using CanvasControl = A.OutlinedText;

#endregion

namespace MelveDex
{
    /// <summary>
    /// Interaction logic for Monitor.xaml
    /// </summary>
    public partial class Monitor : Window
    {
        #region Private Members

        /// <summary>
        /// Main application window, read for background sources, the camera player, countdown text
        /// and language, and the publisher of BackGroundChanged.
        /// </summary>
        MW mainwindow;

        /// <summary>
        /// Paints MainGrid with the main window's image_source for the Image and Playlist
        /// backgrounds.
        /// </summary>
        ImageBrush image_brush;
        /// <summary>
        /// Paints stack_canvas with the main window's background image.
        /// </summary>
        ImageBrush camera_brush;
        /// <summary>
        /// Paints stack_announce with the main window's announce image.
        /// </summary>
        ImageBrush announce_brush;
        /// <summary>
        /// Paints MainGrid with the main window's media visual, so the Video background shows the
        /// same rendered visual rather than a separate playback.
        /// </summary>
        VisualBrush video_brush;

        /// <summary>
        /// Null until maingrid_Loaded creates it, and visible only for the Webcam and SmallVideo
        /// backgrounds.
        /// </summary>
        EVRPlayer.VIPplayer CamPlayer;

        /// <summary>
        /// Outlined text placed in canvas_center, whose Text is copied from mainwindow.playtick on
        /// every tick.
        /// </summary>
        CanvasControl playercontrol;

        DispatcherTimer coundown;

        /// <summary>
        /// Index into Screen.AllScreens of the screen holding the window: the primary screen while
        /// the menu is built, then the screen the window was last maximized onto.
        /// </summary>
        int current_monitor_number;

        /// <summary>
        /// One ninth of the window height, used to size the canvas and announcement strips; 80
        /// applies only until the first size or state change.
        /// </summary>
        double ratio = 80;

        #endregion

        #region Constructors

        /// <summary>
        /// Default Monitor Constructor
        /// </summary>
        public Monitor()
        {
            InitializeComponent();
            
            //----attach monitor backGround_Changed eventhandler to MW------------
            mainwindow = (MW)Application.Current.MainWindow;
            // While this handler is registered, the main window keeps this window referenced,
            // which is why Window_Closed removes it.
            mainwindow.BackGroundChanged += new EVRPlayer.GridBackGroundEventHandler(mainwindow_BackGroundChanged);

            // The timer is configured here but started only in maingrid_Loaded, after
            // playercontrol exists, because the tick writes to it.
            coundown = new DispatcherTimer();
            coundown.Interval = TimeSpan.FromSeconds(1);
            coundown.Tick += coundown_Tick;
        }

       

        #endregion

        #region Methods

        #region event handler

        /// <summary>
        /// MW.BackGroundChaged evenThaThandler, need to be removed when close
        /// </summary>
        /// <param name="sender">MW main window</param>
        /// <param name="e">BackGroundEventArgs</param>
        private void mainwindow_BackGroundChanged(object sender, EVRPlayer.GridBackGroundEventArgs e)
        {
            // Uses CamPlayer and the brushes created in maingrid_Loaded, so the event must not
            // arrive before the window has loaded; any other enum value leaves the display
            // unchanged.
            switch (e.bg)
            {
                case BackGround.Webcam:
                case BackGround.SmallVideo:
                    // A black grid background stays behind the camera player, so no previous image
                    // or video shows around it.
                    this.CamPlayer.Visibility = Visibility.Visible;
                    this.MainGrid.Background = Brushes.Black;
                    break;

                case BackGround.Image:
                case BackGround.Playlist:
                    this.CamPlayer.Visibility = Visibility.Hidden;
                    this.image_brush.ImageSource = mainwindow.image_source;
                    this.MainGrid.Background = this.image_brush;
                    break;

                case BackGround.Video:
                    this.CamPlayer.Visibility = Visibility.Hidden;
                    // A VisualBrush follows its visual live, so frames playing in the main window
                    // appear here as they render.
                    this.video_brush.Visual = mainwindow.media.Visual;
                    this.MainGrid.Background = this.video_brush;
                    break;
            }
        }

        /// <summary>
        /// Window load Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void maingrid_Loaded(object sender, RoutedEventArgs e)
        {
            // The brushes are created before the background switch below and before any later
            // BackGroundChanged call, both of which assign to them.
            this.image_brush = new ImageBrush();
            this.video_brush = new VisualBrush();

            this.announce_brush = new ImageBrush();
            this.announce_brush.ImageSource = mainwindow.announce;
            this.stack_announce.Background = this.announce_brush;

            this.camera_brush = new ImageBrush();
            this.camera_brush.ImageSource = mainwindow.background;
            this.stack_canvas.Background = this.camera_brush;

            // The camera player is taken from the main window's CameraPlayer through the
            // converter.
            this.CamPlayer = EVRPlayer.Converter.DColor2EVRPlayer(mainwindow.CameraPlayer);

            this.MainGrid.Children.Add(this.CamPlayer);
            // Spanning three rows with z-index 2 lets the camera player cover the lower-z content
            // of those rows.
            Grid.SetRowSpan(CamPlayer, 3);
           
            Panel.SetZIndex(CamPlayer, 2);

            // Applies the background that is already current, since BackGroundChanged reports only
            // later changes.
            switch (mainwindow.MainGridBackGround)
            {
                case BackGround.Webcam:
                case BackGround.SmallVideo:
                    this.CamPlayer.Visibility = Visibility.Visible;
                    this.MainGrid.Background = Brushes.Black;
                    break;

                case BackGround.Image:
                case BackGround.Playlist:
                    this.CamPlayer.Visibility = Visibility.Hidden;
                    this.image_brush.ImageSource = mainwindow.image_source;
                    this.MainGrid.Background = this.image_brush;
                    break;

                case BackGround.Video:
                    this.CamPlayer.Visibility = Visibility.Hidden;
                    this.video_brush.Visual = mainwindow.media.Visual;
                    this.MainGrid.Background = this.video_brush;
                    break;
            }

            // Large blue text with a cyan outline in the named font family shows the countdown in
            // the middle canvas.
            this.playercontrol = new CanvasControl();

            this.playercontrol.Foreground = System.Windows.Media.Brushes.Blue;
            this.playercontrol.Border = System.Windows.Media.Brushes.Cyan;
            this.playercontrol.FontSize = 300;
            this.playercontrol.FontStyle = System.Windows.FontStyles.Normal;
            this.playercontrol.FontWeight = System.Windows.FontWeights.Black;
            this.playercontrol.FontFamily = new System.Windows.Media.FontFamily("微软雅黑");
            this.canvas_center.Child = this.playercontrol;

            this.coundown.Start();

            // Also builds the screen menu and records the primary screen index.
            CheckLanguage();
        }

        private void coundown_Tick(object send, EventArgs e)
        {
            // Text is copied once a second, so it can lag the main window by up to one second.
            this.playercontrol.Text = mainwindow.playtick;
        }

        /// <summary>
        /// Window Closed Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closed(object sender, EventArgs e)
        {
            // Clearing the sources and visual drops this window's links to the main window's
            // images and media before the references are nulled.
            this.video_brush.Visual = null;
            this.video_brush = null;
            this.image_brush.ImageSource = null;
            this.image_brush = null;
            this.camera_brush.ImageSource = null;
            this.camera_brush = null;
            this.announce_brush.ImageSource = null;
            this.announce_brush = null;
            this.coundown.Stop();
            this.coundown = null;
            // Removal matches on target and method, so this new delegate instance removes the one
            // added in the constructor.
            mainwindow.BackGroundChanged -= new EVRPlayer.GridBackGroundEventHandler(mainwindow_BackGroundChanged);
        }

        /// <summary>
        /// Window SizeChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Splits the height into ninths: canvas 5 and announcement 2, e.g. height 900 gives
            // ratio 100, canvas 500 high and announcement 200 high, with the canvas 20 narrower
            // than the window.
            this.ratio = this.ActualHeight / 9.0;
            this.stack_canvas.Height = 5 * this.ratio;
            this.stack_canvas.Width = this.ActualWidth - 20;
            this.stack_announce.Width = this.ActualWidth;
            this.stack_announce.Height = 2.0 * this.ratio;
            this.UpdateLayout();
        }

        /// <summary>
        /// Window Statechanged, to preprotion canvasheitht
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            // After a state change the split is 6 and 3 ninths instead, e.g. height 900 gives
            // canvas 600 and announcement 300.
            this.ratio = this.ActualHeight / 9;
            this.stack_canvas.Height = 6 * this.ratio;
            this.stack_canvas.Width = this.ActualWidth - 20;
            this.stack_announce.Width = this.ActualWidth;
            this.stack_announce.Height = 3 * this.ratio;
            this.UpdateLayout();
        }

        #endregion

        #region Functional Methods

        /// <summary>
        /// Click to choose which monitor to send window
        /// </summary>
        /// <param name="sender">MenuItem Parent</param>
        /// <param name="e"></param>
        internal void Screen_SendToMonitor(object sender, RoutedEventArgs e)
        {
            MenuItem item = (MenuItem)sender;

            // The last character of the item name is its 1-based screen number, so "Monitor2"
            // gives index 1.
            int monitor = Int32.Parse(item.Name.ToString().Last().ToString()) - 1;

            System.Drawing.Point newlocation = Screen.AllScreens[monitor].Bounds.Location;

            System.Drawing.Size monitorsize = Screen.AllScreens[monitor].Bounds.Size;

            // Each click toggles: a normal window becomes borderless and maximized on the chosen
            // screen, and any other state returns to a normal tool window centered on it.
            if (this.WindowState == WindowState.Normal)
            {
                this.WindowStyle = WindowStyle.None;

                // Moving to the screen's top-left before maximizing makes the window maximize on
                // that screen.
                this.Left = newlocation.X;

                this.Top = newlocation.Y;

                this.WindowState = WindowState.Maximized;

                this.current_monitor_number = monitor;
            }
            else
            {
                // Centers within the screen but never left of or above its origin, e.g. a screen
                // at X 1920 and 1920 wide with an 800 wide window gives Left 2480, while a window
                // wider than the screen gives 1920.
                this.Left = Math.Max(newlocation.X + (monitorsize.Width - this.Width) / 2.0, newlocation.X);

                this.Top = Math.Max(newlocation.Y + (monitorsize.Height - this.Height) / 2.0, newlocation.Y);

                this.WindowStyle = WindowStyle.ToolWindow;

                this.WindowState = WindowState.Normal;
            }
        }

        private void CheckLanguage()
        {
            // Picks the menu header from the language setting, using the English header for any
            // unlisted value.
            if (mainwindow.Monitor_Modal.Language == "vi-VN")
            {
                ScreenMenu.Header = MenuNames.MChinese;
            }
            else if(mainwindow.Monitor_Modal.Language == "de-DE")
            {
                ScreenMenu.Header = MenuNames.TChinese;
            }
            else if (mainwindow.Monitor_Modal.Language == "fr-FR")
            {
                ScreenMenu.Header = MenuNames.JapaneseText;
            }
            else
            {
                ScreenMenu.Header = MenuNames.English;
            }

            Screen[] monitors = System.Windows.Forms.Screen.AllScreens;

            // GetUpperBound(0) is the last index, so every connected screen gets one item.
            for (int index = 0; index <= monitors.GetUpperBound(0); index += 1)
            {
                MenuItem item = new MenuItem();

                // The name ends with the 1-based screen number that Screen_SendToMonitor parses
                // back.
                item.Name = "Monitor" + (index + 1).ToString();

                // The primary screen gets one fixed header and becomes current_monitor_number;
                // every other screen gets another.
                if (monitors[index].Primary)
                {
                    item.Header = "主显示器";

                    this.current_monitor_number = index;
                }
                else
                {
                    item.Header = "白板→显示器";
                }

                item.Click += new RoutedEventHandler(Screen_SendToMonitor);

                this.ScreenMenu.Items.Add(item);
            }
        }

        #endregion

        #endregion
    }
}
