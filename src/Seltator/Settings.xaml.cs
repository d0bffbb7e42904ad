/*
 * A draggable dialog that edits four folder locations and a port number stored on the main
 * window's settings object. Window_Loaded copies the current values into private fields and text
 * boxes. Each folder button replaces one field, adds a trailing backslash, and sets both the
 * shared changed flag and that folder's own flag. Save writes back only the flagged folders and
 * calls the matching loader on mainwin.xz for claps, video and images. It then parses the port,
 * persists through SaveConfig and clears every flag, so OK after Apply skips a second save when
 * the port text is unchanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Forms;
using MainWindow = A.PlayerWindow;
using OpenFile = A.FileBrowser;

namespace Seltator
{
    /// <summary>
    /// Interaction logic for Settings.xaml
    /// </summary>
    internal sealed partial class SettingsWindow : Window
    {
        /// <summary>
        /// Set by any folder pick and cleared by Save. Port edits never set it, so OK also compares
        /// the port text to decide whether saving is needed.
        /// </summary>
        private bool changed = false;

        /// <summary>
        /// Per-folder flags let Save skip reloading folders the user did not pick, so choosing one
        /// new path triggers only that folder's loader.
        /// </summary>
        private bool imagepathchanged = false;
        private bool clapspathchanged = false;
        private bool recordingpathchanged = false;
        private bool videopathchanged = false; 
        public SettingsWindow()
        {
            InitializeComponent();
            // The cast requires the application's main window to be a PlayerWindow; any other type
            // throws InvalidCastException when this dialog is constructed.
            this.mainwin = (MainWindow)System.Windows.Application.Current.MainWindow;
        }

        public string musicpath = string.Empty;
        private string imagepath;
        private string clapspath;
        private string recordingpath;
        private string videopath;
        
        MainWindow mainwin ;
       
       
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // The comparison is by string, so typing 08080 when 8080 is stored counts as a change
            // and triggers Save, which parses it back to 8080.
            if (!changed && porttext.Text == mainwin.settings.WssPort.ToString())
            {
                this.Close();
                return;
            }
            Save();
            this.Close();
        }

        private void Apply_Click(object sender, RoutedEventArgs e)
        {
            Save();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void Save()
        {
            if (clapspathchanged)
            {
                mainwin.settings.ClapsLocation = clapspath;
                mainwin.xz.LoadClaps(clapspath);
            }
            if(videopathchanged)
            {
                mainwin.settings.BackGroundVideoLocation = videopath;
                mainwin.xz.LoadBackgroundFiles(videopath);
            }
            if (imagepathchanged)
            {
                mainwin.settings.BackGroundImageLocation = imagepath;
                mainwin.xz.LoadBackgroundImages(imagepath);
            }
            if (recordingpathchanged)
            {
                mainwin.settings.RecordingLocation = recordingpath;
            }
            // An unparseable port keeps the stored value and restores its text, so typing abc
            // reverts the box to the saved port while the config is still written.
            if (int.TryParse(porttext.Text, out int port))
                mainwin.settings.WssPort = port;
            else
                porttext.Text = mainwin.settings.WssPort.ToString();
            mainwin.settings.SaveConfig(mainwin.yo);

            changed = false;
            
            // Flags are cleared only after SaveConfig returns, so if saving throws they stay set
            // and a later Apply repeats the loads.
            clapspathchanged = recordingpathchanged = imagepathchanged = videopathchanged = false;
        }

        private void clapsbutton_Click(object sender, RoutedEventArgs e)
        {
            OpenFile of = new OpenFile();
            if (of.ShowFolderDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            clapspath = of.GetSelectedFolder();
            // A pick of C:\Media becomes C:\Media\, while a root such as D:\ already ends in a
            // backslash and is left alone.
            if (clapspath[clapspath.Length-1] != '\\')
            {
                clapspath = clapspath+ ("\\");
            }
            clapstext.Text = clapspath;
            changed = true;
            clapspathchanged = true;
        }

        private void imagesbutton_Click(object sender, RoutedEventArgs e)
        {
            OpenFile of = new OpenFile();
            if (of.ShowFolderDialog() != System.Windows.Forms.DialogResult.OK)
                return;
             // Same trailing-backslash handling as the claps folder, so stored paths end in a
             // backslash whether or not the dialog returns one.
             imagepath = of.GetSelectedFolder();
             if (imagepath[imagepath.Length - 1] != '\\')
             {
                 imagepath = imagepath + ("\\");
             }
            
            imagestext.Text = imagepath;
            changed = true;
            imagepathchanged = true;
        }

        private void recordbutton_Click(object sender, RoutedEventArgs e)
        {
            OpenFile of = new OpenFile();
            if (of.ShowFolderDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            recordingpath = of.GetSelectedFolder();
            if (recordingpath[recordingpath.Length - 1] != '\\')
            {
                recordingpath = recordingpath + ("\\");
            }

            rectext.Text = recordingpath;
            changed = true;
            recordingpathchanged = true;
        }

        private void videobutton_Click(object sender, RoutedEventArgs e)
        {
            OpenFile of = new OpenFile();
            if (of.ShowFolderDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            videopath = of.GetSelectedFolder();
            if (videopath[videopath.Length - 1] != '\\')
            {
                videopath = videopath + ("\\");
            }

            videotext.Text = videopath;
            changed = true;
            videopathchanged = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Save writes these fields rather than the text boxes, so seeding them here keeps
            // unpicked folders equal to their stored values.
            this.imagepath = mainwin.settings.BackGroundImageLocation;
            this.videopath = mainwin.settings.BackGroundVideoLocation;
            this.recordingpath = mainwin.settings.RecordingLocation;
            this.clapspath = mainwin.settings.ClapsLocation;
            
            this.porttext.Text = mainwin.settings.WssPort.ToString();

            this.imagestext.Text = imagepath;
            this.videotext.Text = videopath;
            this.rectext.Text = recordingpath;
            this.clapstext.Text = clapspath;
        }
    }
}
