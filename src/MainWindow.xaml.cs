/*
 * Code-behind for the song catalogue window. It binds two grids to the shared music state:
 * ListData shows songCollectionList and ReservedData shows reservedSongList. It routes button
 * clicks, context-menu items, searches, sorting, cell edits and drag-reordering to the player
 * window and that state, and most list-changing work is queued on the dispatcher with BeginInvoke
 * so it runs after the current input handler returns. The window size is mirrored into the
 * player's settings and drives ChangeDataGridColumnWidth. InitializeWindow, queued from
 * Window_Loaded, borrows the small video player and wires the background handlers, and
 * Window_Closed undoes both. Column headers act as keys, so visibility, saved widths and edits are
 * matched by the header text that UpdateLanguage writes.
 */
using Jacobi.Vst.Core;
using Jacobi.Vst.Interop.Host;

using MelveDex;
using MelveDex.EVRPlayer;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Printing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using System.Windows.Xps;
using PlayerWindow = A.PlayerWindow;
using ColorHelper = A.FontSettings;
using MusicState = A.MusicState;
using NotifySong = A.SongInfo;
using OutlinedText = A.OutlinedText;
using PaginatorWrapper = Seltator.Printer;
using PlayState = MelveDex.EVRPlayer.VIPplayer.PlayerState;
using LyricLine = Seltator.ReadLrcData;

namespace MelveDex
{
    internal sealed partial class MainWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Its interval is set to 10 seconds in the constructor. It is started at the end of
        /// InitializeWindow and stopped in Window_Closed and SaveWidthConfiguration.
        /// </summary>
        internal DispatcherTimer timerTemp;

        /// <summary>
        /// Taken from VideoPlayer.SmallPlayer in InitializeWindow, and only when EnableSmallVideo
        /// is set. Otherwise it stays null, so every use here first checks that setting or tests
        /// for null.
        /// </summary>
        public VIPplayer smallVideoPlayer;

        /// <summary>
        /// Built in InitializeWindow from the player's ScoreImage and painted as the headerPanel
        /// background.
        /// </summary>
        private ImageBrush imageBrushScore;

        /// <summary>
        /// Built in InitializeWindow from the player's ServiceImage with UniformToFill stretch, and
        /// used as the borderDetail background.
        /// </summary>
        private ImageBrush imageBrushService;

        /// <summary>
        /// Shows the player's BackgroundVideo visual as the gridVideo background when the
        /// background mode is Video. The brush is created once in the constructor and only its
        /// Visual is swapped afterwards.
        /// </summary>
        public VisualBrush brush;

        /// <summary>
        /// Decides what Delete_Songs removes: songs from the catalogue when true, entries from the
        /// favourites otherwise. Search and LoadAllSong set it to true.
        /// </summary>
        internal bool IsCatalogShown = true;

        /// <summary>
        /// The application's Config object, whose songCollectionList and reservedSongList are the
        /// grids' item sources. Favourites, history, new, top and random views go through it.
        /// </summary>
        private MusicState state;

        /// <summary>
        /// Row colours are parsed from the player settings once, in the constructor. Later changes
        /// to those settings reach this window only when a new window is built.
        /// </summary>
        private SolidColorBrush colorEvenRow;

        private SolidColorBrush colorOddRow;

        /// <summary>
        /// The selection brush is also used as a marker. ListData_SelectionChanged paints rows with
        /// this exact instance, and ListData_PreviewMouseLeftButtonDown finds painted rows by
        /// reference comparison against it.
        /// </summary>
        private SolidColorBrush colorSelected;

        private SolidColorBrush colorButtonText;

        private SolidColorBrush colorWindowBackground;

        private SolidColorBrush colorSearchBoxBackground;

        private SolidColorBrush colorSearchBoxText;

        /// <summary>
        /// Gradient used as the background of every button in buttonPanel. Its first three stops
        /// are fixed colours and its last stop comes from the button background setting.
        /// </summary>
        private LinearGradientBrush lgBrush;

        /// <summary>
        /// Backing field for IsEditing. While it is true, a left click in the reserved grid neither
        /// starts nor finishes a drag.
        /// </summary>
        private bool _isEditing;

        /// <summary>
        /// Backing field for IsDragging. It is set when a reserved row is pressed and cleared by
        /// UpdateUI after the drop.
        /// </summary>
        private bool _isDragging;

        /// <summary>
        /// Resolved by a field initializer, so it runs before the constructor body. The App
        /// instance must exist when this window is created.
        /// </summary>
        private App app = (App)Application.Current;

        /// <summary>
        /// Refers to the player window, not to this class. The cast happens at construction: a
        /// MainWindow of another type throws InvalidCastException, and an unset MainWindow leaves
        /// the field null.
        /// </summary>
        private PlayerWindow mainWindow = (PlayerWindow)Application.Current.MainWindow;

        /// <summary>
        /// Replaced by a fresh instance in Window_SourceInitialized, which is then put into
        /// viewboxScore again by InitializeWindow.
        /// </summary>
        public OutlinedText scoreText = new OutlinedText();

        /// <summary>
        /// Header text of the column sorted last. Clicking the same header again reverses the
        /// current list instead of sorting it anew.
        /// </summary>
        private string lastSortColumn = string.Empty;

        /// <summary>
        /// Receives the clicked letter button's Name in LetterClick.
        /// </summary>
        private string strSearchLetter = string.Empty;

        public string MyNumber = "versi beta v1.0.";

        /// <summary>
        /// State is read before InitializeComponent, so the XAML and the later ItemsSource
        /// assignments already have the lists available. DataContext is set to this window so
        /// bindings can reach MyTitle and the other public members.
        /// </summary>
        public MainWindow()
        {
            this.state = this.app.Config;
            this.InitializeComponent();
            // The window starts at the stored catalogue size. ChangeDataGridColumnWidth later
            // divides ActualWidth and ActualHeight by these same settings, so the first layout
            // runs at a scale of about 1.
            this.Width = (double)this.mainWindow.Settings.SongListWidth;
            this.Height = (double)this.mainWindow.Settings.SongListHeight;
            this.DataContext = this;
            this.Title = "Copyright © MelveDex Studio " + this.mainWindow.MusicState.Version.ToString();
            // The grids show the state's collections directly, so any change made to those
            // collections by MusicState shows up without further code here.
            this.ListData.ItemsSource = this.state.songCollectionList;
            this.ReservedData.ItemsSource = this.state.reservedSongList;
            this.timerTemp = new DispatcherTimer();
            this.timerTemp.Interval = TimeSpan.FromSeconds(10.0);
            this.brush = new VisualBrush();
            // ColorHelper.ToColor turns each colour string from the settings into a Color. The
            // brushes built here are reused for row styles and for the skin dictionary.
            this.colorEvenRow = new SolidColorBrush(ColorHelper.ToColor(this.mainWindow.Settings.SongCatalogEvenRowColor));
            this.colorOddRow = new SolidColorBrush(ColorHelper.ToColor(this.mainWindow.Settings.SongCatalogOddRowColor));
            this.colorSelected = new SolidColorBrush(ColorHelper.ToColor(this.mainWindow.Settings.SongCatalogSelectColor));
            this.lgBrush = new LinearGradientBrush();
            // The gradient runs diagonally, from the top-left corner (0,0) of each button to its
            // bottom-right corner (1,1).
            this.lgBrush.StartPoint = new Point(0.0, 0.0);
            this.lgBrush.EndPoint = new Point(1.0, 1.0);
            GradientStopCollection gradientstopCollection = new GradientStopCollection();
            gradientstopCollection.Add(new GradientStop(ColorHelper.ToColor("#FF323E47"), 0.0));
            gradientstopCollection.Add(new GradientStop(ColorHelper.ToColor("#FF268AB5"), 0.25));
            gradientstopCollection.Add(new GradientStop(ColorHelper.ToColor("#FF7A818E"), 0.5));
            gradientstopCollection.Add(new GradientStop(ColorHelper.ToColor(this.mainWindow.Settings.SongCatalogButtonBackgroundColor), 1.0));
            this.lgBrush.GradientStops = gradientstopCollection;
            this.colorButtonText = new SolidColorBrush(ColorHelper.ToColor(this.mainWindow.Settings.SongCatalogButtonTextColor));
            this.colorWindowBackground = new SolidColorBrush(ColorHelper.ToColor(this.mainWindow.Settings.SongCatalogWindowBackgroundColor));
            this.colorSearchBoxBackground = new SolidColorBrush(ColorHelper.ToColor(this.mainWindow.Settings.SongCatalogSearchboxBackground));
            this.colorSearchBoxText = new SolidColorBrush(ColorHelper.ToColor(this.mainWindow.Settings.SongCatalogSearchboxTextColor));
            // Every property change on the player's PlaybackInfo, whatever its name, calls
            // UpdateVideoPanel. The handler runs on the thread that raises the event.
            this.mainWindow.PlaybackInfo.PropertyChanged += this.State_PropertyChanged;
        }

        /// <summary>
        /// Holds the reserved song picked up in OnMouseLeftButtonDown. OnMouseLeftButtonUp reads it
        /// to move that song within reservedList.
        /// </summary>
        internal static readonly DependencyProperty DraggedItemProperty = DependencyProperty.Register("DraggedItem", typeof(NotifySong), typeof(MainWindow));

        public static readonly DependencyProperty MyTitleProperty = DependencyProperty.Register("MyTitle", typeof(string), typeof(MainWindow));

        public NotifySong DraggedItem
        {
            get
            {
                return (NotifySong)base.GetValue(MainWindow.DraggedItemProperty);
            }
            set
            {
                base.SetValue(MainWindow.DraggedItemProperty, value);
            }
        }

        /// <summary>
        /// The setter writes the dependency property and raises PropertyChanged. A value set
        /// through SetValue directly, for example by a binding, does not raise the notification.
        /// </summary>
        public string MyTitle
        {
            get
            {
                return (string)base.GetValue(MainWindow.MyTitleProperty);
            }
            set
            {
                base.SetValue(MainWindow.MyTitleProperty, value);
                this.NotifyPropertyChanged("MyTitle");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler list is tested for null first, because invoking an event that has no
        /// subscribers would throw.
        /// </summary>
        public void NotifyPropertyChanged(string info)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        private void State_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.UpdateVideoPanel();
        }

        /// <summary>
        /// Acts only while the media type is "MIDI". The int cast truncates, so a slider value of
        /// 35.6 gives a volume of 35. A value of 0 sets IsMuted, and any positive value clears it.
        /// </summary>
        private void VolumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.mainWindow != null)
            {
                if (this.mainWindow.PlaybackInfo.MediaType == "MIDI")
                {
                    // Marks the dispatcher's own thread as a background thread. After this, that
                    // thread alone no longer keeps the process alive.
                    base.Dispatcher.Thread.IsBackground = true;
                    base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
                    {
                        this.mainWindow.VolumeChangedByUser = true;
                        this.mainWindow.VideoPlayer.Volume = (int)e.NewValue;
                        if (e.NewValue == 0.0)
                        {
                            this.mainWindow.IsMuted = true;
                            return;
                        }
                        if (e.NewValue > 0.0)
                        {
                            this.mainWindow.IsMuted = false;
                        }
                    }));
                }
            }
        }

        /// <summary>
        /// Seeks only in MIDI mode, and only when the slider moves back or jumps forward by more
        /// than 1. For example, 10 to 10.8 is ignored, while 10 to 12 or 10 to 9 queues
        /// MoveSongPosition.
        /// </summary>
        private void EngineSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.mainWindow.PlaybackInfo.MediaType == "MIDI")
            {
                if (e.NewValue > e.OldValue + 1.0 || e.NewValue < e.OldValue)
                {
                    if (this.mainWindow.PlaybackInfo.MediaType != "VIDEO")
                    {
                        this.mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
                        {
                            this.MoveSongPosition(e.NewValue);
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// Scales the slider value by SongLength. With newValue 30 and SongLength 2000, the player
        /// position becomes 60000 and seconds becomes 60. The player position is written only when
        /// the player reports a positive Duration, but the lyric index is still recomputed for .kar
        /// and .mid songs.
        /// </summary>
        private void MoveSongPosition(double newValue)
        {
            if (this.mainWindow.VideoPlayer.Duration > 0)
            {
                this.mainWindow.VideoPlayer.Position = (long)(newValue * this.mainWindow.SongLength);
            }
            double seconds = newValue * this.mainWindow.SongLength / 1000.0;
            if (this.mainWindow.CurrentSong.Type == ".kar" || this.mainWindow.CurrentSong.Type == ".mid")
            {
                // Scans the lyric lines from last to first and picks the latest line whose
                // AB[0]/1000 is at or below seconds. With lines at 5000, 12000 and 20000 and
                // seconds = 15, index 2 fails and index 1 matches. With seconds = 3, the
                // first-line test matches on the first pass and the index becomes 0. An empty
                // Lines list leaves the lyric state untouched.
                for (int i = this.mainWindow.Lyrics.Lines.Count - 1; i >= 0; i--)
                {
                    LyricLine line = this.mainWindow.Lyrics.Lines[i];
                    if (seconds >= line.AB[0] / 1000.0)
                    {
                        // ResetLyrics, LyricUpdated and LyricRedraw are all raised so the lyric
                        // display starts over from the chosen line.
                        this.mainWindow.ResetLyrics = true;
                        this.mainWindow.LyricUpdated = (this.mainWindow.LyricRedraw = true);
                        this.mainWindow.LyricLineIndex = i;
                        return;
                    }
                    LyricLine firstLine = this.mainWindow.Lyrics.Lines[0];
                    if (seconds < firstLine.AB[0] / 1000.0)
                    {
                        this.mainWindow.LyricUpdated = (this.mainWindow.LyricRedraw = true);
                        this.mainWindow.LyricLineIndex = 0;
                        return;
                    }
                }
            }
        }

        private void SearchBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // The flag tells the player window that keystrokes now belong to the search box.
            // Focusing the box always clears its previous text.
            this.mainWindow.IsSearchBoxFocused = true;
            this.textBox.Text = string.Empty;
        }

        private void Search_Click(object sender, RoutedEventArgs e)
        {
            // The search runs after the click handler returns, reading the box and check boxes at
            // that later moment.
            base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(this.ExecuteSearchNow));
        }

        /// <summary>
        /// Handles the player's background changes: Webcam and SmallVideo hide the small player
        /// behind a black grid, Image copies the player's image into imageBrushBack, Video points
        /// the VisualBrush at the player's background video, and Language reapplies the text
        /// labels. For Image, the grid background stays as it was when the player has no image
        /// brush. The handler is attached in InitializeWindow and detached in Window_Closed.
        /// </summary>
        private void mainWindow_BackGroundChanged(object sender, GridBackGroundEventArgs e)
        {
            switch (e.gridBackground)
            {
                case BackGround.Webcam:
                case BackGround.SmallVideo:
                    // With the small video disabled, smallVideoPlayer was never assigned, so this
                    // branch leaves the background untouched.
                    if (!this.mainWindow.Settings.EnableSmallVideo)
                    {
                        return;
                    }
                    this.smallVideoPlayer.Visibility = Visibility.Hidden;
                    this.gridVideo.Background = Brushes.Black;
                    return;
                case BackGround.Image:
                    if (this.mainWindow.Settings.EnableSmallVideo)
                    {
                        this.smallVideoPlayer.Visibility = Visibility.Visible;
                    }
                    if (this.mainWindow.BackgroundImageBrush == null)
                    {
                        return;
                    }
                    this.imageBrushBack.ImageSource = this.mainWindow.BackgroundImageBrush.ImageSource;
                    this.gridVideo.Background = this.imageBrushBack;
                    return;
                case BackGround.Video:
                    if (this.mainWindow.Settings.EnableSmallVideo)
                    {
                        this.smallVideoPlayer.Visibility = Visibility.Visible;
                    }
                    if (this.brush == null)
                    {
                        return;
                    }
                    if (this.mainWindow.BackgroundVideo != null)
                    {
                        this.brush.Visual = (Visual)this.mainWindow.BackgroundVideo;
                    }
                    this.gridVideo.Background = this.brush;
                    return;
                case BackGround.Language:
                    this.UpdateLanguage();
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// The new stretch applies only to the image background. The VisualBrush used for video is
        /// not changed here.
        /// </summary>
        private void mainWindow_AspectRatioChanged(object sender, StretchEventArgs e)
        {
            this.imageBrushBack.Stretch = e.stretch;
        }

        /// <summary>
        /// A plain flag with no change notification. It is set by the begin-edit handlers and by a
        /// reserved-grid double click, and cleared by the edit-ending handlers.
        /// </summary>
        public bool IsEditing
        {
            get
            {
                return this._isEditing;
            }
            set
            {
                this._isEditing = value;
            }
        }

        /// <summary>
        /// Only the column currently shown at display position 1 may enter edit mode, and every
        /// other column's edit is cancelled. DisplayIndex follows user reordering, so moving
        /// columns changes which one can be edited.
        /// </summary>
        private void OnBeginEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            if (e.Column.DisplayIndex == 1)
            {
                this.IsEditing = true;
                return;
            }
            this.IsEditing = false;
            e.Cancel = true;
        }

        private void OnEndEdit(object sender, DataGridCellEditEndingEventArgs e)
        {
            this.IsEditing = false;
        }

        public bool IsDragging
        {
            get
            {
                return this._isDragging;
            }
            set
            {
                this._isDragging = value;
            }
        }

        /// <summary>
        /// Ignores the press while a cell is being edited. Otherwise it hit-tests the point,
        /// relative to ReservedData, for a row and remembers that row's song as the dragged item. A
        /// press outside any row starts no drag.
        /// </summary>
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.IsEditing)
            {
                e.Handled = true;
                return;
            }
            DataGridRow dataGridRow = UIHelper.TryFindFromPoint<DataGridRow>((UIElement)sender, e.GetPosition(this.ReservedData));
            if (dataGridRow != null && !dataGridRow.IsEditing)
            {
                this.IsDragging = true;
                this.DraggedItem = (NotifySong)dataGridRow.Item;
            }
        }

        /// <summary>
        /// The drop target is the current SelectedItem, which OnMouseMove keeps on the row under
        /// the cursor. The dragged song is removed from reservedList and inserted at the target's
        /// index in reservedSongList. With A,B,C,D, dropping A on C gives B,C,A,D, and dropping D
        /// on B gives A,D,B,C. The list is refreshed and the drag state is reset even when nothing
        /// moved.
        /// </summary>
        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!this.IsDragging || this.IsEditing)
            {
                return;
            }
            NotifySong notifySong = (NotifySong)this.ReservedData.SelectedItem;
            if (notifySong != null && !object.ReferenceEquals(this.DraggedItem, notifySong))
            {
                this.mainWindow.MusicState.reservedList.Remove(this.DraggedItem);
                int num = this.mainWindow.MusicState.reservedSongList.IndexOf(notifySong);
                this.mainWindow.MusicState.reservedList.Insert(num, this.DraggedItem);
                this.ReservedData.SelectedItem = this.DraggedItem;
            }
            this.mainWindow.RefreshReservedList(true);
            this.UpdateUI();
        }

        /// <summary>
        /// Ends a drag: clears the flag, closes the drag popup and makes the reserved grid editable
        /// again.
        /// </summary>
        private void UpdateUI()
        {
            this.IsDragging = false;
            this.popUp.IsOpen = false;
            this.ReservedData.IsReadOnly = false;
        }

        /// <summary>
        /// The first movement with the button held opens the popup and makes the grid read-only, so
        /// the drag cannot start a cell edit. Each later move places the popup at the cursor,
        /// measured against popupDock. It also selects the row under the cursor, which marks the
        /// drop target.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!this.IsDragging || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            if (!this.popUp.IsOpen)
            {
                this.ReservedData.IsReadOnly = true;
                this.popUp.IsOpen = true;
            }
            Size size = new Size(this.popUp.ActualWidth, this.popUp.ActualHeight);
            this.popUp.PlacementRectangle = new Rect(e.GetPosition(this.popupDock), size);
            Point position = e.GetPosition(this.ReservedData);
            DataGridRow dataGridRow = UIHelper.TryFindFromPoint<DataGridRow>(this.ReservedData, position);
            if (dataGridRow != null)
            {
                this.ReservedData.SelectedItem = dataGridRow.Item;
            }
        }

        /// <summary>
        /// Scales the grids to the window. num is the current width over the stored width and num2
        /// the same for height. For example, a stored width of 800, an ActualWidth of 1200 and a
        /// TitleWide of 200 give num = 1.5 and a title column of 300. Columns that are not Visible
        /// are skipped, so this method resizes only visible columns and re-evaluates their
        /// visibility from the Show settings. Headers are compared in lowercase with en-US rules.
        /// </summary>
        private void ChangeDataGridColumnWidth()
        {
            CultureInfo cultureInfo = new CultureInfo("en-US");
            double num = base.ActualWidth / this.mainWindow.Settings.SongListWidth;
            double num2 = base.ActualHeight / this.mainWindow.Settings.SongListHeight;
            int count = this.ListData.Columns.Count;
            this.ListData.FontSize = 16.0 * num2;
            // The catalogue grid and its info border take the window height minus 16 and the width
            // minus 17, and popupDock follows the same width.
            this.borderInfo.Height = (this.ListData.Height = base.ActualHeight - 16.0);
            this.borderInfo.Width = (this.popupDock.Width = (this.ListData.Width = base.ActualWidth - 17.0));
            for (int i = 0; i < count; i++)
            {
                if (this.ListData.Columns[i].Visibility != Visibility.Visible)
                {
                    continue;
                }
                string text = this.ListData.Columns[i].Header.ToString().ToLower(cultureInfo);
                switch (text)
                {
                    case "nr.":
                    case "nr2.":
                    case "nr3.":
                        this.ListData.Columns[i].Width = (double)this.mainWindow.Settings.SongNumWidth * num;
                        this.ListData.Columns[i].Visibility = Visibility.Visible;
                        break;
                    // The tone and tempo columns reuse the TypeWide setting. Each of these
                    // branches hides its column when the matching Show flag is anything other than
                    // 1.
                    case "e/v":
                        this.ListData.Columns[i].Width = (double)this.mainWindow.Settings.E_VWidth * num;
                        this.ListData.Columns[i].Visibility = (this.mainWindow.Settings.ShowEV == 1) ? Visibility.Visible : Visibility.Hidden;
                        break;
                    case "type":
                        this.ListData.Columns[i].Width = (double)this.mainWindow.Settings.TypeWide * num;
                        this.ListData.Columns[i].Visibility = (this.mainWindow.Settings.ShowType == 1) ? Visibility.Visible : Visibility.Hidden;
                        break;
                    case "tone":
                        this.ListData.Columns[i].Width = (double)this.mainWindow.Settings.TypeWide * num;
                        this.ListData.Columns[i].Visibility = (this.mainWindow.Settings.ShowTone == 1) ? Visibility.Visible : Visibility.Hidden;
                        break;
                    case "tempo":
                        this.ListData.Columns[i].Width = (double)this.mainWindow.Settings.TypeWide * num;
                        this.ListData.Columns[i].Visibility = (this.mainWindow.Settings.ShowTempo == 1) ? Visibility.Visible : Visibility.Hidden;
                        break;
                    case "class":
                        this.ListData.Columns[i].Width = (double)this.mainWindow.Settings.ClassWide * num;
                        this.ListData.Columns[i].Visibility = (this.mainWindow.Settings.ShowClass == 1) ? Visibility.Visible : Visibility.Hidden;
                        break;
                    case "title":
                    case "title2":
                    case "title3":
                    case "title4":
                        this.ListData.Columns[i].Width = (double)this.mainWindow.Settings.TitleWide * num;
                        this.ListData.Columns[i].Visibility = (this.mainWindow.Settings.ShowTitle == 1) ? Visibility.Visible : Visibility.Hidden;
                        break;
                    case "singer":
                    case "singer2":
                    case "singer3":
                    case "singer4":
                        this.ListData.Columns[i].Width = (double)this.mainWindow.Settings.SingerWidth * num;
                        this.ListData.Columns[i].Visibility = (this.mainWindow.Settings.ShowSinger == 1) ? Visibility.Visible : Visibility.Hidden;
                        break;
                    case "author":
                    case "author2":
                    case "author3":
                    case "author4":
                        this.ListData.Columns[i].Width = (double)this.mainWindow.Settings.AuthorWidth * num;
                        this.ListData.Columns[i].Visibility = (this.mainWindow.Settings.ShowAuthor == 1) ? Visibility.Visible : Visibility.Hidden;
                        break;
                    case "producer":
                        this.ListData.Columns[i].Width = (double)this.mainWindow.Settings.ProducerWidth * num;
                        this.ListData.Columns[i].Visibility = (this.mainWindow.Settings.ShowProducer == 1) ? Visibility.Visible : Visibility.Hidden;
                        break;
                    case "language":
                    case "language2":
                    case "language3":
                    case "language4":
                        this.ListData.Columns[i].Width = (double)this.mainWindow.Settings.LyricWide * num;
                        this.ListData.Columns[i].Visibility = (this.mainWindow.Settings.ShowLyric == 1) ? Visibility.Visible : Visibility.Hidden;
                        break;
                }
            }
            // Forces a layout pass so the widths set above are in effect before the reserved grid
            // is sized from ListData.Width.
            this.ListData.UpdateLayout();
            this.ReservedData.Width = this.ListData.Width - 2.0;
            // The first two reserved columns scale from 30 and 60, and the third takes the
            // remaining width. With num = 1.5 and a grid width of 1181, they get 45, 90 and 1046.
            this.ReservedData.Columns[0].Width = Convert.ToDouble(30.0 * num);
            this.ReservedData.Columns[1].Width = Convert.ToDouble(60.0 * num);
            this.ReservedData.Columns[2].Width = Convert.ToDouble(this.ReservedData.Width - this.ReservedData.Columns[0].Width.Value - this.ReservedData.Columns[1].Width.Value);
            this.ReservedData.FontSize = 16.0 * num2;
            this.ReservedData.UpdateLayout();
        }

        /// <summary>
        /// Toggles the popupDock visibility on each click.
        /// </summary>
        private void ReservedList_Click(object sender, RoutedEventArgs e)
        {
            if (this.popupDock.IsVisible)
            {
                this.popupDock.Visibility = Visibility.Hidden;
                return;
            }
            this.popupDock.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Returns early on null, but an empty string is passed on. The boolean flags become 0 or 1
        /// and reach DoSearch in this order: title, singer, author, E/V, lyric. Every call marks
        /// the catalogue as shown.
        /// </summary>
        private void Search(string strSearch, bool evSearch, bool titleSearch, bool singerSearch, bool authorSearch, bool lyricSearch, string startFromLetter)
        {
            if (strSearch == null)
            {
                return;
            }
            this.state.DoSearch(strSearch, Convert.ToInt32(titleSearch), Convert.ToInt32(singerSearch), Convert.ToInt32(authorSearch), Convert.ToInt32(evSearch), Convert.ToInt32(lyricSearch), "+");
            this.IsCatalogShown = true;
        }

        public void LoadAllSong()
        {
            this.IsCatalogShown = true;
            this.mainWindow.MusicState.LoadAllSongs();
        }

        /// <summary>
        /// Passes 1 to SearchAndShowSongsOfLetter.
        /// </summary>
        public void SearchFirstLetter()
        {
            this.mainWindow.MusicState.SearchAndShowSongsOfLetter(1);
        }

        /// <summary>
        /// Maps a letter button's caption to a search. The "see" variants search with an empty
        /// string, the title captions set only the title flag, and the singer captions set only the
        /// singer flag. Any other caption is searched as plain text with every flag off. The
        /// catalogue context menu is re-attached first in case a previous view replaced it.
        /// </summary>
        private void LetterClick(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            this.strSearchLetter = button.Name;
            if (this.ListData.ContextMenu != this.contextMenu)
            {
                this.ListData.ContextMenu = this.contextMenu;
            }
            string text = button.Content.ToString();
            switch (text)
            {
                case "#":
                    this.Search("#", false, false, false, false, false, string.Empty);
                    return;
                case "a/a":
                    this.Search("a/a", false, false, false, false, false, string.Empty);
                    return;
                case "A/A":
                    this.Search("A/A", false, false, false, false, false, string.Empty);
                    return;
                case "see":
                case "See":
                case "SEE":
                case "AESO":
                    this.Search("", false, false, false, false, false, string.Empty);
                    return;
                case "Title":
                case "TITLE":
                case "titel":
                    this.Search("Title", false, true, false, false, false, string.Empty);
                    return;
                case "Singer":
                case "SINGER":
                case "zpěvačka":
                    this.Search("Singer", false, false, true, false, false, string.Empty);
                    return;
            }
            this.Search(text, false, false, false, false, false, string.Empty);
        }

        /// <summary>
        /// The extra STA thread only posts PrintCatalogNow back to this window's dispatcher, so the
        /// printing work itself runs on the UI thread.
        /// </summary>
        public void PrintCatalog()
        {
            Thread thread = new Thread(new ThreadStart(this.StartPrint));
            thread.Name = "LoadReservedList";
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// The second parameter acts as an exclusive end index, not a count. PrintCatalogNow passes
        /// 64 and 128 for its second page, and rows stop early at the end of songCollectionList. A
        /// header row is added before every song whose index is a multiple of 32, so a 64-song page
        /// carries two headers. The three columns are fixed at 30, 470 and 470 units.
        /// </summary>
        private Table CreateTable(int start, int count)
        {
            Table table = new Table();
            TableColumn tableColumn = new TableColumn();
            tableColumn.Width = new GridLength(30.0);
            TableColumn tableColumn2 = new TableColumn();
            tableColumn2.Width = new GridLength(470.0);
            TableColumn tableColumn3 = new TableColumn();
            tableColumn3.Width = new GridLength(470.0);
            table.Columns.Add(tableColumn);
            table.Columns.Add(tableColumn2);
            table.Columns.Add(tableColumn3);
            table.RowGroups.Add(new TableRowGroup());
            int num = start;
            while (num < count && num < this.mainWindow.MusicState.songCollectionList.Count)
            {
                NotifySong notifySong = this.mainWindow.MusicState.songCollectionList[num];
                TableRow tableRow = new TableRow();
                if (num % 32 == 0)
                {
                    TableRow tableRow2 = new TableRow();
                    tableRow2.Background = Brushes.AliceBlue;
                    TableCell tableCell = new TableCell(new Paragraph(new Run("NR.")));
                    TableCell tableCell2 = new TableCell(new Paragraph(new Run("Titel")));
                    TableCell tableCell3 = new TableCell(new Paragraph(new Run("Interpret")));
                    tableCell.FontSize = 15.0;
                    tableCell.FontStyle = FontStyles.Oblique;
                    tableCell.BorderBrush = Brushes.Black;
                    tableCell.BorderThickness = new Thickness(0.0, 0.0, 0.0, 2.0);
                    tableCell2.FontSize = 15.0;
                    tableCell2.FontStyle = FontStyles.Oblique;
                    tableCell2.BorderBrush = Brushes.Black;
                    tableCell2.BorderThickness = new Thickness(0.0, 0.0, 0.0, 2.0);
                    tableCell3.FontSize = 15.0;
                    tableCell3.FontStyle = FontStyles.Oblique;
                    tableCell3.BorderBrush = Brushes.Black;
                    tableCell3.BorderThickness = new Thickness(0.0, 0.0, 0.0, 2.0);
                    tableRow2.Cells.Add(tableCell);
                    tableRow2.Cells.Add(tableCell2);
                    tableRow2.Cells.Add(tableCell3);
                    table.RowGroups[0].Rows.Add(tableRow2);
                }
                // Titles and singers are normalised by FormatSongInformation and then cut to 50
                // characters. The cut version is what the font-size steps below measure.
                string text = this.FormatSongInformation(notifySong.SongTitle);
                if (text.Length > 50)
                {
                    text = text.Substring(0, 50);
                }
                string text2 = this.FormatSongInformation(notifySong.SongSinger);
                if (text2.Length > 50)
                {
                    text2 = text2.Substring(0, 50);
                }
                TableCell tableCell4 = new TableCell(new Paragraph(new Run(notifySong.SongNumber.ToString())));
                TableCell tableCell5 = new TableCell(new Paragraph(new Run(text)));
                TableCell tableCell6 = new TableCell(new Paragraph(new Run(text2)));
                tableCell4.FontSize = 10.0;
                tableCell4.FontStyle = FontStyles.Normal;
                tableCell4.BorderBrush = Brushes.Black;
                tableCell4.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
                tableCell5.FontSize = 10.0;
                tableCell5.FontStyle = FontStyles.Italic;
                tableCell5.BorderBrush = Brushes.Black;
                tableCell5.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
                tableCell6.FontSize = 10.0;
                tableCell6.FontStyle = FontStyles.Italic;
                tableCell6.BorderBrush = Brushes.Black;
                tableCell6.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
                // The title font starts at 10. A 35-character title gets 8, and any title longer
                // than 36 characters gets 7.
                if (text.Length > 33)
                {
                    tableCell5.FontSize = 8.0;
                }
                if (text.Length > 36)
                {
                    tableCell5.FontSize = 7.0;
                }
                else if (text.Length > 39)
                {
                    tableCell5.FontSize = 6.0;
                }
                else if (text.Length > 42)
                {
                    tableCell5.FontSize = 5.0;
                }
                // The singer font steps from 10 to 9 above 33 characters, to 8 above 36, and to 7
                // above 39. For example, a 45-character singer name prints at size 7.
                if (text2.Length > 33)
                {
                    tableCell6.FontSize = 9.0;
                }
                if (text2.Length > 36)
                {
                    tableCell6.FontSize = 8.0;
                }
                if (text2.Length > 39)
                {
                    tableCell6.FontSize = 7.0;
                }
                else if (text2.Length > 42)
                {
                    tableCell6.FontSize = 6.0;
                }
                tableRow.Cells.Add(tableCell4);
                tableRow.Cells.Add(tableCell5);
                tableRow.Cells.Add(tableCell6);
                table.RowGroups[0].Rows.Add(tableRow);
                num++;
            }
            return table;
        }

        /// <summary>
        /// Title-cases a string and squeezes its spaces. A letter after a space (or at the start)
        /// is uppercased, a letter after a non-space is lowercased, a space after a non-space is
        /// kept, and a space after a space is dropped. For example, "  hELLO   wORLD " becomes
        /// "Hello World ". The buffer has Length + 1 slots, so it cannot overflow, and Remove(num)
        /// strips the unused slots. An empty input yields an empty string, while a null input
        /// throws.
        /// </summary>
        private string FormatSongInformation(string str)
        {
            char[] array = new char[str.Length + 1];
            char c = ' ';
            int num = 0;
            for (int i = 0; i < str.Length; i++)
            {
                if (c == ' ')
                {
                    if (str[i] != ' ')
                    {
                        int num2 = num;
                        num = num2 + 1;
                        array[num2] = char.ToUpper(str[i]);
                    }
                }
                else
                {
                    int num2 = num;
                    num = num2 + 1;
                    array[num2] = char.ToLower(str[i]);
                }
                c = str[i];
            }
            return new string(array).Remove(num);
        }

        /// <summary>
        /// Queued so that the list rebuild in state runs after the calling input handler has
        /// finished. The next four Show methods follow the same pattern.
        /// </summary>
        public void ShowFavoriteList()
        {
            base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
            {
                this.state.ShowFavoriteList();
            }));
        }

        public void ShowHistory()
        {
            base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
            {
                this.state.ShowHistory();
            }));
        }

        public void ShowNewSongs()
        {
            base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
            {
                this.state.ShowNewSongs();
            }));
        }

        public void ShowTopSongs()
        {
            base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
            {
                this.state.ShowTopSongs();
            }));
        }

        public void ShowRandomSongs()
        {
            base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
            {
                this.state.ShowRandomSongs();
            }));
        }

        /// <summary>
        /// The folder dialog is modal and runs on the calling thread. The scan is queued only on
        /// OK, and the empty search that follows reloads the catalogue view so the scanned songs
        /// appear.
        /// </summary>
        public void ScanFolder()
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            System.Windows.Forms.DialogResult dialogResult = folderBrowserDialog.ShowDialog();
            string selectedPath = folderBrowserDialog.SelectedPath;
            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
                {
                    this.mainWindow.MusicState.ScanFolder(selectedPath, this.mainWindow.yo, this.mainWindow.Settings.ScanPattern);
                    this.Search("", false, false, false, false, false, string.Empty);
                }));
            }
        }

        public void OpenSettings()
        {
            this.mainWindow.ShowSettings();
        }

        /// <summary>
        /// Invoke waits for the save to finish, so the confirmation appears only after it
        /// completes. An exception thrown by SaveCatalog comes back through Invoke and is shown
        /// instead.
        /// </summary>
        public void SaveCatalog()
        {
            try
            {
                base.Dispatcher.Invoke(new Action(delegate
                {
                    this.mainWindow.MusicState.SaveCatalog();
                }));
                MessageBox.Show("The song catalog has been saved.");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void ListData_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.ChangeDataGridColumnWidth();
        }

        /// <summary>
        /// Marking the event handled stops the grid's built-in sort, so MusicState reorders the
        /// list itself. The arrow flips: anything other than Ascending, including no direction yet,
        /// becomes Ascending. A second click on the header sorted last calls ReverseSongs rather
        /// than SortSongs.
        /// </summary>
        private void ListData_Sorting(object sender, DataGridSortingEventArgs e)
        {
            e.Handled = true;
            DataGridColumn column = e.Column;
            ListSortDirection direction = (column.SortDirection != ListSortDirection.Ascending) ? ListSortDirection.Ascending : ListSortDirection.Descending;
            column.SortDirection = direction;
            base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
            {
                if (this.lastSortColumn == column.Header.ToString())
                {
                    this.mainWindow.MusicState.ReverseSongs();
                    return;
                }
                this.lastSortColumn = e.Column.Header.ToString();
                this.mainWindow.MusicState.SortSongs(direction, column);
            }));
        }

        /// <summary>
        /// Cancels the grid's own sort and only flips the arrow. It writes the same lastSortColumn
        /// field as the catalogue grid, so a catalogue header with the same text will then reverse
        /// instead of sort.
        /// </summary>
        private void ReservedData_Sorting(object sender, DataGridSortingEventArgs e)
        {
            e.Handled = true;
            DataGridColumn column = e.Column;
            ListSortDirection direction = (column.SortDirection != ListSortDirection.Ascending) ? ListSortDirection.Ascending : ListSortDirection.Descending;
            column.SortDirection = direction;
            this.lastSortColumn = e.Column.Header.ToString();
        }

        /// <summary>
        /// Acts only when the double click falls inside a row container, so clicks on headers or
        /// empty space do nothing. In MIDI mode the selection is reserved. Otherwise the selected
        /// song plays at once. Focus then returns to the player window, and the event is always
        /// marked handled.
        /// </summary>
        private void ListData_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.ListData.SelectedItem != null)
            {
                DependencyObject source = (DependencyObject)e.OriginalSource;
                if (ItemsControl.ContainerFromElement(this.ListData, source) != null)
                {
                    try
                    {
                        if (this.mainWindow.PlaybackInfo.MediaType == "MIDI")
                        {
                            this.AddSelectedToReserved();
                        }
                        else
                        {
                            NotifySong notifySong = (NotifySong)this.ListData.SelectedItem;
                            this.mainWindow.CurrentSong = notifySong;
                            this.mainWindow.PlaySong(notifySong);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }
                    this.mainWindow.Focus();
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Raising IsEditing here keeps the press and release of a double click from being taken as
        /// a drag. The edit-ending handler clears it again.
        /// </summary>
        private void ReservedData_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.IsEditing = true;
        }

        /// <summary>
        /// The menu item's Name chooses the action on the selected reserved song. Each action that
        /// changes order edits reservedList and then calls RefreshReservedList(true). ClearList
        /// also empties reservedSongList directly.
        /// </summary>
        private void ReservedContextMenu_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;
            NotifySong notifySong = (NotifySong)this.ReservedData.SelectedItem;
            var reservedList = this.mainWindow.MusicState.reservedList;
            switch (menuItem.Name)
            {
                case "ClearList":
                    reservedList.Clear();
                    this.mainWindow.MusicState.reservedSongList.Clear();
                    this.mainWindow.RefreshReservedList(true);
                    break;
                case "PlayReserved":
                    // In MIDI mode the running song is stopped before the reserved song starts. In
                    // other modes PlaySong is called directly.
                    this.mainWindow.IsPlayingFromReserved = true;
                    if (this.mainWindow.PlaybackInfo.MediaType == "MIDI")
                    {
                        this.mainWindow.StopSong();
                    }
                    this.mainWindow.CurrentSong = notifySong;
                    this.mainWindow.PlaySong(notifySong);
                    break;
                case "SentToTop":
                    reservedList.Remove(notifySong);
                    reservedList.Insert(0, notifySong);
                    this.mainWindow.RefreshReservedList(true);
                    break;
                case "MoveUp":
                {
                    // Swaps the song with its predecessor: with A,B,C and C selected, the order
                    // becomes A,C,B. A song already first, or not found (index -1), leaves the
                    // list as it is.
                    int index = reservedList.IndexOf(notifySong);
                    if (index > 0)
                    {
                        int previous = index - 1;
                        NotifySong previousSong = reservedList[previous];
                        reservedList[previous] = notifySong;
                        reservedList[index] = previousSong;
                        this.mainWindow.RefreshReservedList(true);
                    }
                    break;
                }
                case "MoveDown":
                {
                    // Swaps the song with its successor. The bounds test skips a song that is
                    // missing (index -1) or already last.
                    int index = reservedList.IndexOf(notifySong);
                    if (index >= 0 && index < reservedList.Count - 1)
                    {
                        int next = index + 1;
                        NotifySong nextSong = reservedList[next];
                        reservedList[next] = notifySong;
                        reservedList[index] = nextSong;
                        this.mainWindow.RefreshReservedList(true);
                    }
                    break;
                }
                case "SentToBottom":
                    reservedList.Remove(notifySong);
                    reservedList.Add(notifySong);
                    this.mainWindow.RefreshReservedList(true);
                    break;
                case "RemoveSong":
                    reservedList.Remove(notifySong);
                    this.mainWindow.RefreshReservedList(true);
                    break;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Shows the text form of the element the context menu was opened on.
        /// </summary>
        private void Hide_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem menuItem = (MenuItem)sender;
                ContextMenu contextMenu = (ContextMenu)menuItem.Parent;
                MessageBox.Show(contextMenu.PlacementTarget.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Follows the same rule as a double click: reserve in MIDI mode, otherwise play the
        /// selected song now. It has no row hit-test, so it acts on whatever is selected.
        /// </summary>
        private void Play_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.mainWindow.PlaybackInfo.MediaType == "MIDI")
                {
                    this.AddSelectedToReserved();
                }
                else
                {
                    NotifySong notifySong = (NotifySong)this.ListData.SelectedItem;
                    this.mainWindow.CurrentSong = notifySong;
                    this.mainWindow.PlaySong(notifySong);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            this.mainWindow.Focus();
        }

        /// <summary>
        /// The try block covers only the queueing. Exceptions thrown later by AddSelectedNow
        /// surface from the dispatcher, not from this catch.
        /// </summary>
        private void AddSelectedToReserved()
        {
            try
            {
                base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(this.AddSelectedNow));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void AddReseredList(object sender, RoutedEventArgs e)
        {
            this.AddSelectedToReserved();
        }

        /// <summary>
        /// Queues InsertSelectedNow, which puts the selection at the front of the reserved list
        /// instead of the end.
        /// </summary>
        private void InsertReseredList(object sender, RoutedEventArgs e)
        {
            try
            {
                base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(this.InsertSelectedNow));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Each selected song is added to the favourites by its SongNumber, one call per song.
        /// </summary>
        private void AddFavoriesList(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (object obj in this.ListData.SelectedItems)
                {
                    NotifySong notifySong = (NotifySong)obj;
                    this.state.AddFavorite(notifySong.SongNumber);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Song numbers are collected before anything is removed, so the selection being enumerated
        /// does not change mid-loop. The removal runs synchronously through Invoke, and
        /// IsCatalogShown picks the target: the catalogue or the favourites.
        /// </summary>
        private void Delete_Songs(object sender, RoutedEventArgs e)
        {
            List<int> songNumbers = new List<int>();
            try
            {
                foreach (object obj in this.ListData.SelectedItems)
                {
                    NotifySong notifySong = (NotifySong)obj;
                    songNumbers.Add(notifySong.SongNumber);
                }
                if (this.IsCatalogShown)
                {
                    base.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                    {
                        this.mainWindow.MusicState.RemoveSongs(songNumbers);
                    }));
                }
                else
                {
                    base.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                    {
                        this.state.RemoveFavorites(songNumbers);
                    }));
                }
                songNumbers.Clear();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// For each selected song, it finds the first entry in MusicState.songList with the same
        /// SongNumber and swaps its title and singer. This edits the songList entry rather than the
        /// grid item, and the cost is selected count times list length.
        /// </summary>
        private void SwapTitleSinger_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (object obj in this.ListData.SelectedItems)
                {
                    NotifySong selected = (NotifySong)obj;
                    for (int i = 0; i < this.mainWindow.MusicState.songList.Count; i++)
                    {
                        NotifySong notifySong = this.mainWindow.MusicState.songList[i];
                        if (notifySong.SongNumber == selected.SongNumber)
                        {
                            string singer = notifySong.SongSinger;
                            notifySong.SongSinger = notifySong.SongTitle;
                            notifySong.SongTitle = singer;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Same lookup by SongNumber in songList as the title/singer swap, but it exchanges
        /// SongAuthor and Producer.
        /// </summary>
        private void SwapAuthorProducer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (object obj in this.ListData.SelectedItems)
                {
                    NotifySong selected = (NotifySong)obj;
                    for (int i = 0; i < this.mainWindow.MusicState.songList.Count; i++)
                    {
                        NotifySong notifySong = this.mainWindow.MusicState.songList[i];
                        if (notifySong.SongNumber == selected.SongNumber)
                        {
                            string author = notifySong.SongAuthor;
                            notifySong.SongAuthor = notifySong.Producer;
                            notifySong.Producer = author;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Same lookup by SongNumber, exchanging SongAuthor and SongSinger.
        /// </summary>
        private void SwapAuthorSinger_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (object obj in this.ListData.SelectedItems)
                {
                    NotifySong selected = (NotifySong)obj;
                    for (int i = 0; i < this.mainWindow.MusicState.songList.Count; i++)
                    {
                        NotifySong notifySong = this.mainWindow.MusicState.songList[i];
                        if (notifySong.SongNumber == selected.SongNumber)
                        {
                            string author = notifySong.SongAuthor;
                            notifySong.SongAuthor = notifySong.SongSinger;
                            notifySong.SongSinger = author;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Songs of type .kar are refused. Any other type is handed to explorer.exe with the path
        /// in quotes, so paths containing spaces stay one argument.
        /// </summary>
        private void PlayWithExternalPlayer(object sender, RoutedEventArgs e)
        {
            NotifySong notifySong = (NotifySong)this.ListData.SelectedItem;
            if (notifySong.Type != ".kar")
            {
                Process.Start("explorer.exe", "\"" + notifySong.SongPath + "\"");
                return;
            }
            MessageBox.Show("This file type can not be opened outside the player.");
        }

        /// <summary>
        /// Opens the song's folder, taken from FileInfo.DirectoryName, in explorer.exe, with the
        /// same .kar refusal as the external-player action.
        /// </summary>
        private void GotoFileLocation(object sender, RoutedEventArgs e)
        {
            NotifySong notifySong = (NotifySong)this.ListData.SelectedItem;
            if (notifySong.Type != ".kar")
            {
                FileInfo fileInfo = new FileInfo(notifySong.SongPath);
                Process.Start("explorer.exe", "\"" + fileInfo.DirectoryName + "\"");
                return;
            }
            MessageBox.Show("This file type can not be opened outside the player.");
        }

        /// <summary>
        /// The new size is stored before the columns are rescaled. ActualWidth already equals the
        /// new size during SizeChanged, so the scale in ChangeDataGridColumnWidth is about 1. For
        /// example, a width of 1000.6 stores 1000 and gives a scale of 1.0006.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.mainWindow.Settings.SongListWidth = (int)e.NewSize.Width;
            this.mainWindow.Settings.SongListHeight = (int)e.NewSize.Height;
            this.ChangeDataGridColumnWidth();
        }

        /// <summary>
        /// Maximise and restore store the size the window has at that moment, then rescale the
        /// columns against it.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            this.mainWindow.Settings.SongListWidth = (int)base.ActualWidth;
            this.mainWindow.Settings.SongListHeight = (int)base.ActualHeight;
            this.ChangeDataGridColumnWidth();
        }

        /// <summary>
        /// SourceInitialized runs before Loaded. The score text is therefore built and placed
        /// before InitializeWindow puts the same instance into viewboxScore again.
        /// </summary>
        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            this.scoreText = new OutlinedText();
            this.scoreText.Foreground = Brushes.Blue;
            this.scoreText.Border = Brushes.Cyan;
            this.scoreText.FontSize = 40.0;
            this.scoreText.FontStyle = FontStyles.Normal;
            this.scoreText.FontWeight = FontWeights.Black;
            this.scoreText.Text = "0";
            this.viewboxScore.Child = this.scoreText;
        }

        /// <summary>
        /// Queued so InitializeWindow runs after the Loaded event has finished and the controls
        /// have their first layout.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(this.InitializeWindow));
        }

        /// <summary>
        /// Detaches the player events attached in InitializeWindow, so a closed catalogue no longer
        /// receives background or aspect-ratio changes. It then saves the column widths and window
        /// size.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            this.mainWindow.BackGroundChanged -= this.mainWindow_BackGroundChanged;
            this.mainWindow.AspectRatioChanged -= this.mainWindow_AspectRatioChanged;
            if (this.smallVideoPlayer != null)
            {
                // the player's one small player: free it for the catalogue's next opening
                this.gridVideo.Children.Remove(this.smallVideoPlayer);
            }
            this.SaveColumnWidths();
            this.mainWindow.Settings.SongListHeight = (int)base.ActualHeight;
            this.mainWindow.Settings.SongListWidth = (int)base.ActualWidth;
            this.timerTemp.Stop();
        }

        /// <summary>
        /// Does what Window_Closed saves and also stops the timer, but keeps the event handlers and
        /// the small player attached.
        /// </summary>
        public void SaveWidthConfiguration()
        {
            this.SaveColumnWidths();
            this.mainWindow.Settings.SongListHeight = (int)base.ActualHeight;
            this.mainWindow.Settings.SongListWidth = (int)base.ActualWidth;
            this.timerTemp.Stop();
        }

        /// <summary>
        /// Stores the pixel widths of the title, singer, author, producer and language columns.
        /// They are saved together with the window size, so at that same size the next
        /// ChangeDataGridColumnWidth scales them by 1.
        /// </summary>
        private void SaveColumnWidths()
        {
            CultureInfo cultureInfo = new CultureInfo("en-US");
            foreach (DataGridColumn dataGridColumn in this.ListData.Columns)
            {
                string text = dataGridColumn.Header.ToString().ToLower(cultureInfo);
                switch (text)
                {
                    case "title":
                    case "title2":
                    case "title3":
                    case "title4":
                        this.mainWindow.Settings.TitleWide = (int)dataGridColumn.Width.Value;
                        break;
                    case "singer":
                    case "singer2":
                    case "singer3":
                    case "singer4":
                        this.mainWindow.Settings.SingerWidth = (int)dataGridColumn.Width.Value;
                        break;
                    case "author":
                    case "author2":
                    case "author3":
                    case "author4":
                        this.mainWindow.Settings.AuthorWidth = (int)dataGridColumn.Width.Value;
                        break;
                    case "producer":
                        this.mainWindow.Settings.ProducerWidth = (int)dataGridColumn.Width.Value;
                        break;
                    case "language":
                        this.mainWindow.Settings.LyricWide = (int)dataGridColumn.Width.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Flips the player's AutoVolume flag on each click.
        /// </summary>
        private void AutoVolume_Click(object sender, RoutedEventArgs e)
        {
            if (this.mainWindow.AutoVolume)
            {
                this.mainWindow.AutoVolume = false;
                return;
            }
            this.mainWindow.AutoVolume = true;
        }

        /// <summary>
        /// Applies only while the video player is Running. Slider values of exactly 0, 1 or 2
        /// select that audio channel, and any other value, such as 1.5, is ignored.
        /// </summary>
        private void ChannelSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
            {
                if (this.mainWindow.VideoPlayer.m_state == PlayState.Running)
                {
                    if (e.NewValue == 0.0)
                    {
                        this.mainWindow.VideoPlayer.AudioChannel = 0;
                        return;
                    }
                    if (e.NewValue == 1.0)
                    {
                        this.mainWindow.VideoPlayer.AudioChannel = 1;
                        return;
                    }
                    if (e.NewValue == 2.0)
                    {
                        this.mainWindow.VideoPlayer.AudioChannel = 2;
                    }
                }
            }));
        }

        /// <summary>
        /// Sets the position button's tooltip and time label for the media type. MIDI gets the song
        /// wording and also disables the previous and next buttons, while VIDEO, AUDIO and every
        /// other type get the video wording. Only the stop button re-enables next in this window.
        /// </summary>
        public void UpdateVideoPanel()
        {
            if (this.mainWindow.PlaybackInfo.MediaType == "VIDEO")
            {
                this.ToolLocation.ToolTip = "Video Position";
                this.SongLocation.Text = "Video Time";
                this.ToolLocation.UpdateLayout();
            }
            if (this.mainWindow.PlaybackInfo.MediaType == "MIDI")
            {
                this.ToolLocation.ToolTip = "Song Position";
                this.SongLocation.Text = "Song Time";
                this.previousButton.IsEnabled = (this.nextButton.IsEnabled = false);
                return;
            }
            if (this.mainWindow.PlaybackInfo.MediaType == "AUDIO")
            {
                this.ToolLocation.ToolTip = "Video Position";
                this.SongLocation.Text = "Video Time";
                return;
            }
            if (this.mainWindow.PlaybackInfo.MediaType != "MIDI")
            {
                this.ToolLocation.ToolTip = "Video Position";
                this.SongLocation.Text = "Video Time";
            }
        }

        public void UpdateMuteButton()
        {
        }

        /// <summary>
        /// Shows the recording switch: a red recorder button and the start tooltip when
        /// EnableAudioRecord is 1, a gray button otherwise.
        /// </summary>
        public void UpdateSpeed()
        {
            if (this.mainWindow.Settings.EnableAudioRecord == 1)
            {
                this.recorder.ToolTip = "Record Mics Start (Hotkey F8)";
                this.recorder.Foreground = Brushes.Red;
                return;
            }
            this.recorder.ToolTip = "Record Template (Hotkey F8)";
            this.recorder.Foreground = Brushes.Gray;
        }

        /// <summary>
        /// The tooltip describes what F7 would do next, based on whether the player window is
        /// maximised.
        /// </summary>
        public void UpdateFullScreenToolTip()
        {
            if (this.mainWindow.WindowState == WindowState.Maximized)
            {
                this.reduceButton.ToolTip = "Back To Medium Size (Hotkey F7)";
                return;
            }
            this.reduceButton.ToolTip = "Full Screen (Hotkey F7)";
        }

        /// <summary>
        /// Changes the tooltip only in MIDI mode. A Favorite value of 1 on the current song offers
        /// removal, and any other value offers adding.
        /// </summary>
        public void UpdateFavoriteToolTip()
        {
            if (this.mainWindow.PlaybackInfo.MediaType == "MIDI")
            {
                if (this.mainWindow.CurrentSong.Favorite == 1)
                {
                    this.addFavoriteSong.ToolTip = "Remove Current Song from Favorite list";
                    return;
                }
                this.addFavoriteSong.ToolTip = "Add Current Song to Favorite list";
            }
        }

        /// <summary>
        /// In MIDI mode, the button's tooltip shows the player's current audio channel name.
        /// </summary>
        public void UpdateAudioChannelToolTip()
        {
            if (this.mainWindow.PlaybackInfo.MediaType == "MIDI")
            {
                this.audioChannelButton.ToolTip = this.mainWindow.AudioChannelName;
            }
        }

        /// <summary>
        /// A single handler for the toolbar, which dispatches on the clicked button's Name. An
        /// unknown name does nothing. Closing and restarting are queued so the click handler
        /// finishes first.
        /// </summary>
        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            switch (button.Name)
            {
                case "closeButton":
                    base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(this.CloseWindow));
                    return;
                case "karaokeModeButton":
                case "videoModeButton":
                    this.mainWindow.SwitchPlayerMode();
                    this.UpdateVideoPanel();
                    return;
                case "stopButton":
                    this.mainWindow.StopSong();
                    this.nextButton.IsEnabled = true;
                    return;
                // Toggles EnableAudioRecord between 0 and 1, then UpdateSpeed repaints the
                // recorder button to match.
                case "recorder":
                    if (this.mainWindow.Settings.EnableAudioRecord == 1)
                    {
                        this.mainWindow.Settings.EnableAudioRecord = 0;
                    }
                    else
                    {
                        this.mainWindow.Settings.EnableAudioRecord = 1;
                    }
                    this.UpdateSpeed();
                    return;
                case "playButton":
                    this.mainWindow.PlayPause();
                    return;
                case "ToolLocation":
                    base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(this.RestartSong));
                    return;
                // Favourites can only be toggled for MIDI playback, and the tooltip is refreshed
                // right after.
                case "addFavoriteSong":
                    if (this.mainWindow.PlaybackInfo.MediaType != "MIDI")
                    {
                        return;
                    }
                    this.mainWindow.AddCurrentToFavorites();
                    this.UpdateFavoriteToolTip();
                    return;
                // IsMuted picks the action. Mute stores the volume before zeroing it, and Unmute
                // restores that stored value.
                case "soundButtons":
                    if (!this.mainWindow.IsMuted)
                    {
                        base.Dispatcher.Thread.IsBackground = true;
                        base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(this.Mute));
                        return;
                    }
                    base.Dispatcher.Thread.IsBackground = true;
                    base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(this.Unmute));
                    return;
                case "audioChannelButton":
                    this.mainWindow.ToggleSoundChannel();
                    this.UpdateAudioChannelToolTip();
                    return;
                case "reduceButton":
                    this.mainWindow.ToggleWindowState();
                    this.UpdateFullScreenToolTip();
                    return;
                case "equalizerButton":
                    this.mainWindow.ShowEqualizer();
                    return;
                case "monitorButton":
                    this.ChooseWebcam();
                    return;
                case "previousButton":
                    this.mainWindow.PreviousSong();
                    return;
                case "nextButton":
                    this.mainWindow.NextSong();
                    return;
                case "randomSongsButton":
                    this.ShowRandomSongs();
                    return;
                case "printButton":
                    this.PrintCatalog();
                    return;
                case "scanFolderButton":
                    this.ScanFolder();
                    return;
                case "settingsButton":
                    this.OpenSettings();
                    return;
                case "saveCatalogButton":
                    this.SaveCatalog();
                    return;
                case "allSongsButton":
                    this.LoadAllSong();
                    return;
                case "letterSongsButton":
                    this.SearchFirstLetter();
                    return;
                case "favoriteListButton":
                    this.ShowFavoriteList();
                    return;
                case "newSongsButton":
                    this.ShowNewSongs();
                    return;
                case "historyButton":
                    this.ShowHistory();
                    return;
                case "topSongsButton":
                    this.ShowTopSongs();
                    return;
            }
        }

        private void ToggleAudio_Click(object sender, RoutedEventArgs e)
        {
            this.mainWindow.ToggleSoundChannel();
        }

        private void ToggleFullScreen_Click(object sender, RoutedEventArgs e)
        {
            this.mainWindow.ToggleWindowState();
        }

        private void ToggleColumn_Click(object sender, RoutedEventArgs e)
        {
            this.gridViewColumnVisibilityContextMenu.IsOpen = true;
        }

        /// <summary>
        /// The menu header, lowercased, is matched as a substring against each column header. A
        /// "Singer" item therefore toggles singer through singer4 and any other header containing
        /// that word. Visible and Hidden swap, while a Collapsed column is left alone and its
        /// setting is not saved. The Show setting is chosen by the menu text, not by the column
        /// header.
        /// </summary>
        private void ShowHideColumn_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;
            string text = menuItem.Header.ToString().ToLower();
            foreach (DataGridColumn dataGridColumn in this.ListData.Columns)
            {
                if (!dataGridColumn.Header.ToString().ToLower().Contains(text))
                {
                    continue;
                }
                if (dataGridColumn.Visibility == Visibility.Visible)
                {
                    dataGridColumn.Visibility = Visibility.Hidden;
                }
                else if (dataGridColumn.Visibility == Visibility.Hidden)
                {
                    dataGridColumn.Visibility = Visibility.Visible;
                }
                int shown = -1;
                if (dataGridColumn.Visibility == Visibility.Visible)
                {
                    shown = 1;
                }
                else if (dataGridColumn.Visibility == Visibility.Hidden)
                {
                    shown = 0;
                }
                if (shown < 0)
                {
                    continue;
                }
                switch (text)
                {
                    case "e/v":
                        this.mainWindow.Settings.ShowEV = shown;
                        break;
                    case "type":
                        this.mainWindow.Settings.ShowType = shown;
                        break;
                    case "tone":
                        this.mainWindow.Settings.ShowTone = shown;
                        break;
                    case "tempo":
                        this.mainWindow.Settings.ShowTempo = shown;
                        break;
                    case "class":
                        this.mainWindow.Settings.ShowClass = shown;
                        break;
                    case "title":
                    case "title2":
                    case "title3":
                    case "title4":
                        this.mainWindow.Settings.ShowTitle = shown;
                        break;
                    case "singer":
                    case "singer2":
                    case "singer3":
                    case "singer4":
                        this.mainWindow.Settings.ShowSinger = shown;
                        break;
                    case "author":
                    case "author2":
                    case "author3":
                    case "author4":
                        this.mainWindow.Settings.ShowAuthor = shown;
                        break;
                    case "producer":
                        this.mainWindow.Settings.ShowProducer = shown;
                        break;
                    case "language":
                    case "language2":
                    case "language3":
                    case "language4":
                        this.mainWindow.Settings.ShowLyric = shown;
                        break;
                }
            }
            this.ChangeDataGridColumnWidth();
        }

        /// <summary>
        /// Only the language, author, title, class and index columns may be edited, and every other
        /// edit is cancelled. UpdateLanguage rewrites all of these headers together, so the
        /// comparisons stay valid after a language switch.
        /// </summary>
        private void ListData_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            if (e.Column.Header.ToString() != this.DisplayLanguage.Header.ToString())
            {
                if (e.Column.Header.ToString() != this.DisplayAuthor.Header.ToString())
                {
                    if (e.Column.Header.ToString() != this.DisplayTitle.Header.ToString())
                    {
                        if (e.Column.Header.ToString() != this.DisplayClass.Header.ToString())
                        {
                            if (e.Column.Header.ToString() != this.IndexShow.Header.ToString())
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                    }
                }
            }
            this.IsEditing = true;
        }

        /// <summary>
        /// The header is compared with each language's header constant, uppercased with en-US
        /// rules, which is the same form UpdateLanguage writes. The new value goes to the songList
        /// entry found by IndexOf of the selected song.
        /// </summary>
        private void ListData_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            CultureInfo cultureInfo = new CultureInfo("en-US");
            string header = e.Column.Header.ToString();
            if (header == XLanguage.LanguageHeaderAr.ToUpper(cultureInfo) || header == XLanguage.LanguageHeaderTw.ToUpper(cultureInfo) || header == XLanguage.LanguageHeaderEn.ToUpper(cultureInfo) || header == XLanguage.LanguageHeaderCn.ToUpper(cultureInfo))
            {
                NotifySong notifySong = (NotifySong)this.ListData.SelectedItem;
                TextBox textBox = (TextBox)e.EditingElement;
                int index = this.mainWindow.MusicState.songList.IndexOf(notifySong);
                this.mainWindow.MusicState.songList[index].Language = textBox.Text;
            }
            else if (header == XLanguage.AuthorHeaderAr.ToUpper(cultureInfo) || header == XLanguage.AuthorHeaderEn.ToUpper(cultureInfo) || header == XLanguage.AuthorHeaderTw.ToUpper(cultureInfo) || header == XLanguage.AuthorHeaderCn.ToUpper(cultureInfo))
            {
                NotifySong notifySong2 = (NotifySong)this.ListData.SelectedItem;
                TextBox textBox2 = (TextBox)e.EditingElement;
                int index2 = this.mainWindow.MusicState.songList.IndexOf(notifySong2);
                this.mainWindow.MusicState.songList[index2].SongAuthor = textBox2.Text;
            }
            else if (header == XLanguage.TitleHeaderAr.ToUpper(cultureInfo) || header == XLanguage.TitleHeaderEn.ToUpper(cultureInfo) || header == XLanguage.TitleHeaderTw.ToUpper(cultureInfo) || header == XLanguage.TitleHeaderCn.ToUpper(cultureInfo))
            {
                NotifySong notifySong3 = (NotifySong)this.ListData.SelectedItem;
                TextBox textBox3 = (TextBox)e.EditingElement;
                int index3 = this.mainWindow.MusicState.songList.IndexOf(notifySong3);
                this.mainWindow.MusicState.songList[index3].SongTitle = textBox3.Text;
            }
            else if (header == this.DisplayClass.Header.ToString())
            {
                NotifySong notifySong4 = (NotifySong)this.ListData.SelectedItem;
                TextBox textBox4 = (TextBox)e.EditingElement;
                int index4 = this.mainWindow.MusicState.songList.IndexOf(notifySong4);
                this.mainWindow.MusicState.songList[index4].Classified = textBox4.Text;
            }
            else if (header == this.IndexShow.Header.ToString())
            {
                NotifySong notifySong5 = (NotifySong)this.ListData.SelectedItem;
                TextBox textBox5 = (TextBox)e.EditingElement;
                int index5 = this.mainWindow.MusicState.songList.IndexOf(notifySong5);
                // An entry that is not an integer keeps the old value. For example, "12a" leaves
                // SongNum unchanged, while "12" sets it to 12.
                this.mainWindow.MusicState.songList[index5].SongNum = int.TryParse(textBox5.Text, out int number) ? number : notifySong5.SongNum;
            }
            this.IsEditing = false;
        }

        /// <summary>
        /// Only the requester column is written back. The header is compared with RequestedByHeader
        /// for the current language, uppercased, and the edited text goes to the matching
        /// reservedList entry.
        /// </summary>
        private void ReservedData_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (e.Column.Header.ToString() == XLanguage.RequestedByHeader(this.mainWindow.Settings.Language).ToUpper())
            {
                NotifySong notifySong = (NotifySong)this.ReservedData.SelectedItem;
                TextBox textBox = (TextBox)e.EditingElement;
                int index = this.mainWindow.MusicState.reservedList.IndexOf(notifySong);
                this.mainWindow.MusicState.reservedList[index].Requester = textBox.Text;
            }
            this.IsEditing = false;
        }

        /// <summary>
        /// Does nothing unless the small video is enabled. The worker thread only calls back into
        /// this dispatcher with Invoke, so the Monitor window is created on the UI thread. Its
        /// number is the count of windows the owner already owns plus one: with 2 owned windows,
        /// the title is "Monitor 3".
        /// </summary>
        public void ChooseWebcam()
        {
            // The owner is whichever window comes first in Application.Windows.
            Window owner = Application.Current.Windows[0];
            if (this.mainWindow.Settings.EnableSmallVideo)
            {
                Thread thread = new Thread(delegate()
                {
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                    {
                        Monitor monitor = new Monitor();
                        monitor.Title = "Monitor " + (owner.OwnedWindows.Count + 1).ToString();
                        monitor.Owner = owner;
                        monitor.Show();
                    }));
                });
                thread.Name = "LoadReservedList";
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
        }

        /// <summary>
        /// Passes the click and its arguments straight on to the player window's VideoLocation.
        /// </summary>
        private void LocationSetting_Click(object sender, RoutedEventArgs e)
        {
            this.mainWindow.VideoLocation(sender, e);
        }

        /// <summary>
        /// The language setting selects a set of XLanguage members by suffix: fr-FR uses the Ar
        /// set, en-US uses En, de-DE uses Tw and vi-VN uses Cn. A null or unlisted value leaves
        /// every label as it is. Headers of ListData columns 0, 6, 7, 8 and 10 are rewritten in
        /// uppercase with en-US rules, which the edit handlers rely on when matching headers.
        /// </summary>
        internal void UpdateLanguage()
        {
            CultureInfo cultureInfo = new CultureInfo("en-US");
            string language = this.mainWindow.Settings.Language;
            if (language == null)
            {
                return;
            }
            if (language == "fr-FR")
            {
                this.AddReservedSong.Header = XLanguage.AddReservedAr;
                this.InsertReservedSong.Header = XLanguage.InsertReservedAr;
                this.AddToFavorites.Header = XLanguage.AddFavoritesAr;
                this.FileLocation.Header = XLanguage.FileLocationAr;
                this.ExternalPlayer.Header = XLanguage.ExternalPlayerAr;
                this.SentToTop.Header = XLanguage.SendToTopAr;
                this.Play.Header = (this.PlayReserved.Header = XLanguage.PlayAr);
                this.MoveUp.Header = XLanguage.MoveUpAr;
                this.MoveDown.Header = XLanguage.MoveDownAr;
                this.SentToBottom.Header = XLanguage.SendToBottomAr;
                this.ReproduceList.Header = XLanguage.ReproduceListAr;
                this.RemoveFavorite.Header = (this.RemoveSong.Header = XLanguage.RemoveAr);
                this.ClearList.Header = XLanguage.ClearListAr;
                this.IndexShow.Header = (this.ListData.Columns[0].Header = XLanguage.NumberHeaderAr.ToUpper(cultureInfo));
                this.DisplayTitle.Header = (this.ListData.Columns[6].Header = (this.titleLabel.Text = XLanguage.TitleHeaderAr.ToUpper(cultureInfo)));
                this.DisplaySinger.Header = (this.ListData.Columns[7].Header = XLanguage.SingerHeaderAr.ToUpper(cultureInfo));
                this.DisplayAuthor.Header = (this.ListData.Columns[8].Header = XLanguage.AuthorHeaderAr.ToUpper(cultureInfo));
                this.DisplayLanguage.Header = (this.ListData.Columns[10].Header = (this.languageLabel.Text = XLanguage.LanguageHeaderAr.ToUpper(cultureInfo)));
                this.sortByTitle.Content = XLanguage.TitleButtonAr;
                this.sortBySinger.Content = XLanguage.SingerButtonAr;
                this.sortByAuthor.Content = XLanguage.AuthorButtonAr;
                return;
            }
            if (language == "en-US")
            {
                this.AddReservedSong.Header = XLanguage.AddReservedEn;
                this.InsertReservedSong.Header = XLanguage.InsertReservedEn;
                this.AddToFavorites.Header = XLanguage.AddFavoritesEn;
                this.FileLocation.Header = XLanguage.FileLocationEn;
                this.ExternalPlayer.Header = XLanguage.ExternalPlayerEn;
                this.SentToTop.Header = XLanguage.SendToTopEn;
                this.Play.Header = (this.PlayReserved.Header = XLanguage.PlayEn);
                this.MoveUp.Header = XLanguage.MoveUpEn;
                this.MoveDown.Header = XLanguage.MoveDownEn;
                this.SentToBottom.Header = XLanguage.SendToBottomEn;
                this.ReproduceList.Header = XLanguage.ReproduceListEn;
                this.RemoveFavorite.Header = (this.RemoveSong.Header = XLanguage.RemoveEn);
                this.ClearList.Header = XLanguage.ClearListEn;
                this.IndexShow.Header = (this.ListData.Columns[0].Header = XLanguage.NumberHeaderEn.ToUpper(cultureInfo));
                this.DisplayTitle.Header = (this.ListData.Columns[6].Header = (this.titleLabel.Text = XLanguage.TitleHeaderEn.ToUpper(cultureInfo)));
                this.DisplaySinger.Header = (this.ListData.Columns[7].Header = XLanguage.SingerHeaderEn.ToUpper(cultureInfo));
                this.DisplayAuthor.Header = (this.ListData.Columns[8].Header = XLanguage.AuthorHeaderEn.ToUpper(cultureInfo));
                this.DisplayLanguage.Header = (this.ListData.Columns[10].Header = (this.languageLabel.Text = XLanguage.LanguageHeaderEn.ToUpper(cultureInfo)));
                this.sortByTitle.Content = XLanguage.TitleButtonEn;
                this.sortBySinger.Content = XLanguage.SingerButtonEn;
                this.sortByAuthor.Content = XLanguage.AuthorButtonEn;
                return;
            }
            if (language == "de-DE")
            {
                this.AddReservedSong.Header = XLanguage.AddReservedTw;
                this.InsertReservedSong.Header = XLanguage.InsertReservedTw;
                this.AddToFavorites.Header = XLanguage.AddFavoritesTw;
                this.FileLocation.Header = XLanguage.FileLocationTw;
                this.ExternalPlayer.Header = XLanguage.ExternalPlayerTw;
                this.SentToTop.Header = XLanguage.SendToTopTw;
                this.Play.Header = (this.PlayReserved.Header = XLanguage.PlayTw);
                this.MoveUp.Header = XLanguage.MoveUpTw;
                this.MoveDown.Header = XLanguage.MoveDownTw;
                this.SentToBottom.Header = XLanguage.SendToBottomTw;
                this.ReproduceList.Header = XLanguage.ReproduceListTw;
                this.RemoveFavorite.Header = (this.RemoveSong.Header = XLanguage.RemoveTw);
                this.ClearList.Header = XLanguage.ClearListTw;
                this.IndexShow.Header = (this.ListData.Columns[0].Header = XLanguage.NumberHeaderTw.ToUpper(cultureInfo));
                this.DisplayTitle.Header = (this.ListData.Columns[6].Header = (this.titleLabel.Text = XLanguage.TitleHeaderTw.ToUpper(cultureInfo)));
                this.DisplaySinger.Header = (this.ListData.Columns[7].Header = XLanguage.SingerHeaderTw.ToUpper(cultureInfo));
                this.DisplayAuthor.Header = (this.ListData.Columns[8].Header = XLanguage.AuthorHeaderTw.ToUpper(cultureInfo));
                this.DisplayLanguage.Header = (this.ListData.Columns[10].Header = (this.languageLabel.Text = XLanguage.LanguageHeaderTw.ToUpper(cultureInfo)));
                this.sortByTitle.Content = XLanguage.TitleButtonTw;
                this.sortBySinger.Content = XLanguage.SingerButtonTw;
                this.sortByAuthor.Content = XLanguage.AuthorButtonTw;
                return;
            }
            if (language == "vi-VN")
            {
                this.AddReservedSong.Header = XLanguage.AddReservedCn;
                this.InsertReservedSong.Header = XLanguage.InsertReservedCn;
                this.AddToFavorites.Header = XLanguage.AddFavoritesCn;
                this.FileLocation.Header = XLanguage.FileLocationCn;
                this.ExternalPlayer.Header = XLanguage.ExternalPlayerCn;
                this.SentToTop.Header = XLanguage.SendToTopCn;
                this.Play.Header = (this.PlayReserved.Header = XLanguage.PlayCn);
                this.MoveUp.Header = XLanguage.MoveUpCn;
                this.MoveDown.Header = XLanguage.MoveDownCn;
                this.SentToBottom.Header = XLanguage.SendToBottomCn;
                this.ReproduceList.Header = XLanguage.ReproduceListCn;
                this.RemoveFavorite.Header = (this.RemoveSong.Header = XLanguage.RemoveCn);
                this.ClearList.Header = XLanguage.ClearListCn;
                this.IndexShow.Header = (this.ListData.Columns[0].Header = XLanguage.NumberHeaderCn.ToUpper(cultureInfo));
                this.DisplayTitle.Header = (this.ListData.Columns[6].Header = (this.titleLabel.Text = XLanguage.TitleHeaderCn.ToUpper(cultureInfo)));
                this.DisplaySinger.Header = (this.ListData.Columns[7].Header = XLanguage.SingerHeaderCn.ToUpper(cultureInfo));
                this.DisplayAuthor.Header = (this.ListData.Columns[8].Header = XLanguage.AuthorHeaderCn.ToUpper(cultureInfo));
                this.DisplayLanguage.Header = (this.ListData.Columns[10].Header = (this.languageLabel.Text = XLanguage.LanguageHeaderCn.ToUpper(cultureInfo)));
                this.sortByTitle.Content = XLanguage.TitleButtonCn;
                this.sortBySinger.Content = XLanguage.SingerButtonCn;
                this.sortByAuthor.Content = XLanguage.AuthorButtonCn;
            }
        }

        /// <summary>
        /// Hides or shows the player window; nothing is closed.
        /// </summary>
        private void CloseMainVideo_Click(object sender, RoutedEventArgs e)
        {
            if (this.mainWindow != null)
            {
                if (this.mainWindow.Visibility == Visibility.Visible)
                {
                    this.mainWindow.Visibility = Visibility.Hidden;
                    return;
                }
                this.mainWindow.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Paints the rows just added to the selection with the selected brush. Rows without a
        /// generated container, for example rows scrolled out of view, are skipped.
        /// </summary>
        private void ListData_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                for (int i = 0; i < e.AddedItems.Count; i++)
                {
                    DataGridRow dataGridRow = (DataGridRow)this.ListData.ItemContainerGenerator.ContainerFromItem(e.AddedItems[i]);
                    if (dataGridRow != null)
                    {
                        dataGridRow.Background = this.colorSelected;
                    }
                }
            }
        }

        /// <summary>
        /// Runs before the click changes the selection. Every row still painted with the selected
        /// brush gets its zebra colour back by index parity: index 3 receives the odd colour, index
        /// 4 the even colour.
        /// </summary>
        private void ListData_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            for (int i = 0; i < this.ListData.Items.Count; i++)
            {
                DataGridRow dataGridRow = (DataGridRow)this.ListData.ItemContainerGenerator.ContainerFromItem(this.ListData.Items[i]);
                if (dataGridRow != null && dataGridRow.Background == this.colorSelected)
                {
                    if (i % 2 == 0)
                    {
                        dataGridRow.Background = this.colorEvenRow;
                    }
                    else
                    {
                        dataGridRow.Background = this.colorOddRow;
                    }
                }
            }
        }

        /// <summary>
        /// Builds header and row styles in code and applies them to both grids. The alternation
        /// triggers react only when a grid's AlternationCount is at least 2. The IsSelected trigger
        /// is added last, so it takes precedence over them. Every child of buttonPanel must be a
        /// Button, or the cast throws.
        /// </summary>
        public void UpdateColors()
        {
            this.mainGrid.Background = this.colorWindowBackground;
            base.Background = Brushes.Transparent;
            DropShadowEffect dropShadowEffect = new DropShadowEffect();
            dropShadowEffect.Color = ColorHelper.ToColor(this.mainWindow.Settings.SongCatalogButtonTextColor);
            dropShadowEffect.Direction = 315.0;
            dropShadowEffect.BlurRadius = 1.0;
            dropShadowEffect.ShadowDepth = 0.0;
            dropShadowEffect.Opacity = 1.0;
            Style style = new Style();
            style.TargetType = typeof(DataGridColumnHeader);
            style.Setters.Add(new Setter(Control.BackgroundProperty, new SolidColorBrush(ColorHelper.ToColor(this.mainWindow.Settings.SongCatalogRowHeaderBackgroundColor))));
            style.Setters.Add(new Setter(Control.ForegroundProperty, new SolidColorBrush(ColorHelper.ToColor(this.mainWindow.Settings.SongCatalogRowHeaderTextColor))));
            Style style2 = new Style();
            style2.TargetType = typeof(DataGridRow);
            Trigger trigger = new Trigger();
            trigger.Property = ItemsControl.AlternationIndexProperty;
            trigger.Value = 0;
            trigger.Setters.Add(new Setter(Control.BackgroundProperty, this.colorEvenRow));
            Trigger trigger2 = new Trigger();
            trigger2.Property = ItemsControl.AlternationIndexProperty;
            trigger2.Value = 1;
            trigger2.Setters.Add(new Setter(Control.BackgroundProperty, this.colorOddRow));
            Trigger trigger3 = new Trigger();
            trigger3.Property = DataGridRow.IsSelectedProperty;
            trigger3.Value = true;
            trigger3.Setters.Add(new Setter(Control.BackgroundProperty, this.colorSelected));
            style2.Triggers.Add(trigger);
            style2.Triggers.Add(trigger2);
            style2.Triggers.Add(trigger3);
            this.ListData.ColumnHeaderStyle = style;
            this.ListData.RowStyle = style2;
            this.ReservedData.ColumnHeaderStyle = style;
            this.ReservedData.RowStyle = style2;
            foreach (object obj in this.buttonPanel.Children)
            {
                Button button = (Button)obj;
                button.Foreground = this.colorButtonText;
                button.Background = this.lgBrush;
                button.Effect = dropShadowEffect;
            }
        }

        /// <summary>
        /// Loads the skin's colour dictionary, adds the current brushes under the global keys, and
        /// puts it in slot 0 of the application's merged dictionaries. The skin change therefore
        /// reaches every window that reads those keys from application resources. That slot must
        /// already exist.
        /// </summary>
        public void UpdateColorsIfSongCatalog()
        {
            ResourceDictionary resourceDictionary = new ResourceDictionary();
            resourceDictionary.Source = new Uri("/Resource/Skins/Skin0/Colors.xaml", UriKind.Relative);
            resourceDictionary.BeginInit();
            resourceDictionary.Add("ForegroundEvenRowGlobal", this.colorEvenRow);
            resourceDictionary.Add("ForegroundOddRowGlobal", this.colorOddRow);
            resourceDictionary.Add("ForegroundShowingSongGlobal", Brushes.Yellow);
            resourceDictionary.Add("SelectedRowColorGlobal", this.colorSelected);
            resourceDictionary.Add("ForegroundButtonTextGlobal", this.colorButtonText);
            resourceDictionary.Add("ForegroundMediaButtonTextGlobal", this.colorButtonText);
            resourceDictionary.EndInit();
            Application.Current.Resources.MergedDictionaries[0] = resourceDictionary;
        }

        /// <summary>
        /// Clears the code-built row style and the grid background set by UpdateColors.
        /// </summary>
        public void ResetGrid()
        {
            this.ListData.RowStyle = null;
            this.mainGrid.Background = null;
        }

        private void tb_GotFocus(object sender, RoutedEventArgs e)
        {
            this.mainWindow.IsSearchBoxFocused = true;
        }

        /// <summary>
        /// The clicked image's tooltip text becomes the search string, with every search flag at 0.
        /// </summary>
        private void Singer_MouseClick(object sender, MouseButtonEventArgs e)
        {
            Image image = (Image)sender;
            base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
            {
                this.mainWindow.MusicState.DoSearch(image.ToolTip.ToString(), 0, 0, 0, 0, 0, "en-US");
            }));
        }

        private void AddRequester_Click(object sender, RoutedEventArgs e)
        {
            this.AddRequestItemToContextMenu(this.Requester.Text);
        }

        private void Requester_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.AddRequestItemToContextMenu(this.Requester.Text);
            }
        }

        /// <summary>
        /// Each call adds a new menu item, even when one with the same text already exists.
        /// </summary>
        private void AddRequestItemToContextMenu(string str)
        {
            MenuItem value = new MenuItem
            {
                Header = str
            };
            value.Click += this.item_Click;
            this.RequestMenu.Items.Add(value);
        }

        /// <summary>
        /// The clicked item's header becomes the Requester of the selected reserved song. Nothing
        /// happens when no song is selected.
        /// </summary>
        private void item_Click(object sender, RoutedEventArgs e)
        {
            NotifySong notifySong = (NotifySong)this.ReservedData.SelectedItem;
            if (notifySong != null)
            {
                notifySong.Requester = ((MenuItem)sender).Header.ToString();
            }
        }

        /// <summary>
        /// Passes the requester box's text to the player's SendMessageText.
        /// </summary>
        private void SentSMG_Click(object sender, RoutedEventArgs e)
        {
            this.mainWindow.SendMessageText(this.Requester.Text);
        }

        /// <summary>
        /// An empty box does nothing. Each check box must be true or false, because Value on an
        /// unset nullable throws. The selected language item must be a ComboBoxItem.
        /// </summary>
        private void ExecuteSearchNow()
        {
            if (this.textBox.Text.Length == 0)
            {
                return;
            }
            this.Search(this.textBox.Text, this.checkBoxEv.IsChecked.Value, this.checkBoxTitle.IsChecked.Value, this.checkBoxSinger.IsChecked.Value, this.checkBoxAuthor.IsChecked.Value, this.checkBoxAll.IsChecked.Value, ((ComboBoxItem)this.comboBoxSearchLanguage.SelectedItem).Content.ToString());
        }

        /// <summary>
        /// Runs on the print thread created by PrintCatalog and only posts the real work to the UI
        /// dispatcher.
        /// </summary>
        private void StartPrint()
        {
            base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(this.PrintCatalogNow));
        }

        /// <summary>
        /// Makes Count / 64 + 1 pages. With 130 songs, that is 3 tables covering 0–63, 64–127 and
        /// 128–129. Parallel.For only posts one table-building job per page and returns after all
        /// are posted. The assembly job below is therefore queued behind them and finds every slot
        /// filled.
        /// </summary>
        private void PrintCatalogNow()
        {
            int pageCount = this.mainWindow.MusicState.songCollectionList.Count / 64 + 1;
            FlowDocument document = new FlowDocument();
            Table[] tables = new Table[pageCount];
            try
            {
                Parallel.For(0, pageCount, delegate(int page)
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
                    {
                        tables[page] = this.CreateTable(page * 64, (page + 1) * 64);
                    }));
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
            {
                for (int i = 0; i < pageCount; i++)
                {
                    document.Blocks.Add(tables[i]);
                }
            }));
            base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
            {
                DocumentPaginator paginator = ((IDocumentPaginatorSource)document).DocumentPaginator;
                PrintDocumentImageableArea imageableArea = null;
                // This call shows the print dialog. A null writer means no printer was chosen, and
                // printing stops there.
                XpsDocumentWriter writer = PrintQueue.CreateXpsDocumentWriter(ref imageableArea);
                if (writer == null)
                {
                    return;
                }
                document.ColumnWidth = 800.0;
                // The paginator wrapper gets a page size of 816 by 1056 and a margin of 48 by 48.
                paginator = new PaginatorWrapper(paginator, new Size(816.0, 1056.0), new Size(48.0, 48.0));
                writer.Write(paginator);
            }));
        }

        /// <summary>
        /// Stamps each selected song with the active player and appends it to reservedList. The
        /// song counter shows the player's SongQueue count formatted with "N0", so 1234 shows as
        /// "1,234" under en-US.
        /// </summary>
        private void AddSelectedNow()
        {
            foreach (object obj in this.ListData.SelectedItems)
            {
                NotifySong notifySong = (NotifySong)obj;
                notifySong.PlayerCount = this.mainWindow.ActivePlayer;
                this.mainWindow.MusicState.reservedList.Add(notifySong);
            }
            this.state.SpawnRefreshReservedThreadIfEnabled();
            OutlinedText songCountText = this.mainWindow.SongCountText;
            int count = this.mainWindow.SongQueue.Count;
            songCountText.Text = count.ToString("N0");
            this.mainWindow.RefreshReservedList(true);
        }

        /// <summary>
        /// Inserting each song at position 0 reverses the selection's order. If X then Y are
        /// selected, the queue starts Y, X.
        /// </summary>
        private void InsertSelectedNow()
        {
            foreach (object obj in this.ListData.SelectedItems)
            {
                NotifySong notifySong = (NotifySong)obj;
                notifySong.PlayerCount = this.mainWindow.ActivePlayer;
                this.mainWindow.MusicState.reservedList.Insert(0, notifySong);
            }
            OutlinedText songCountText = this.mainWindow.SongCountText;
            int count = this.mainWindow.SongQueue.Count;
            songCountText.Text = count.ToString("N0");
            this.state.SpawnRefreshReservedThreadIfEnabled();
            this.mainWindow.RefreshReservedList(true);
        }

        /// <summary>
        /// Runs once after Loaded. The empty search fills the catalogue grid first. The small
        /// player then joins gridVideo spanning 16 rows with Z-index 1, and the starting background
        /// mirrors the current background mode. The background and aspect handlers are attached
        /// only after this setup.
        /// </summary>
        private void InitializeWindow()
        {
            this.viewboxScore.Child = this.scoreText;
            this.mainWindow.MusicState.DoSearch("", 0, 0, 0, 0, 0, string.Empty);
            this.ListData.Width = base.Width - 4.0;
            this.ListData.Height = base.Height - 23.0;
            this.VolumeSlider.Value = (double)this.mainWindow.Settings.Volume;
            this.gridVideo.ContextMenu = this.mainWindow.MainContextMenu;
            this.UpdateLanguage();
            if (this.mainWindow.Settings.EnableSmallVideo)
            {
                this.smallVideoPlayer = this.mainWindow.VideoPlayer.SmallPlayer;
                this.gridVideo.Children.Add(this.smallVideoPlayer);
                // Grid.SetRowSpan makes the small player span 16 rows of gridVideo, and
                // Panel.SetZIndex of 1 draws it above siblings left at the default 0.
                Grid.SetRowSpan(this.smallVideoPlayer, 16);
                Panel.SetZIndex(this.smallVideoPlayer, 1);
            }
            switch (this.mainWindow.MainGridBackGround)
            {
                case BackGround.Webcam:
                case BackGround.SmallVideo:
                    if (this.mainWindow.Settings.EnableSmallVideo)
                    {
                        this.smallVideoPlayer.Visibility = Visibility.Hidden;
                        this.gridVideo.Background = Brushes.Black;
                    }
                    break;
                case BackGround.Image:
                    if (this.mainWindow.Settings.EnableSmallVideo)
                    {
                        this.smallVideoPlayer.Visibility = Visibility.Visible;
                    }
                    if (this.mainWindow.BackgroundImageBrush != null)
                    {
                        this.imageBrushBack.ImageSource = this.mainWindow.BackgroundImageBrush.ImageSource;
                    }
                    // In the Image mode the grid takes imageBrushBack even when the player has no
                    // image brush to copy.
                    this.gridVideo.Background = this.imageBrushBack;
                    break;
                case BackGround.Video:
                    if (this.mainWindow.Settings.EnableSmallVideo)
                    {
                        this.smallVideoPlayer.Visibility = Visibility.Visible;
                    }
                    this.brush.Visual = (Visual)this.mainWindow.BackgroundVideo;
                    this.gridVideo.Background = this.brush;
                    break;
            }
            this.imageBrushService = new ImageBrush();
            this.imageBrushService.ImageSource = this.mainWindow.ServiceImage;
            this.imageBrushService.Stretch = Stretch.UniformToFill;
            this.imageBrushScore = new ImageBrush();
            this.imageBrushScore.ImageSource = this.mainWindow.ScoreImage;
            this.headerPanel.Background = this.imageBrushScore;
            this.mainWindow.BackGroundChanged += this.mainWindow_BackGroundChanged;
            this.mainWindow.AspectRatioChanged += this.mainWindow_AspectRatioChanged;
            this.borderDetail.Background = this.imageBrushService;
            this.UpdateColorsIfSongCatalog();
            this.ChangeDataGridColumnWidth();
            this.timerTemp.Start();
        }

        private void CloseWindow()
        {
            base.Close();
        }

        private void RestartSong()
        {
            string fileType = this.mainWindow.CurrentSong.Type;
            if (fileType == ".kar" || fileType == ".mid" || fileType == ".cdg")
            {
                this.mainWindow.LyricUpdated = true;
                this.mainWindow.LyricRedraw = true;
                this.mainWindow.ResetLyrics = true;
                this.mainWindow.LyricLineIndex = 0;
            }
            this.mainWindow.VideoPlayer.Position = 0L;
        }

        private void Mute()
        {
            // The volume is stored before it is zeroed, so Unmute can restore the level the user
            // had.
            this.mainWindow.SavedVolume = this.mainWindow.VideoPlayer.Volume;
            this.mainWindow.VideoPlayer.Volume = 0.0;
            this.mainWindow.IsMuted = true;
            this.UpdateMuteButton();
        }

        private void Unmute()
        {
            this.mainWindow.VideoPlayer.Volume = this.mainWindow.SavedVolume;
            this.mainWindow.IsMuted = false;
            this.UpdateMuteButton();
        }
    }
}
