using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace A
{
    internal sealed class PlaybackInfo : INotifyPropertyChanged
    {
        #region 字段,构造函数
        string playingState;
        public PlaybackInfo()
        {
            playingState = string.Empty;
        }
        #endregion

        #region 属性
        public string PlayingState
        {
            get
            {
                return playingState;
            }
            set
            {
                playingState = value;
                OnPropertyChanged("PlayingState");
            }
        }
        // the name the menu commands (PlayerWindow.MenuCommands.cs) read the state under
        public string Source
        {
            get
            {
                return playingState;
            }
        }
        // the name the player window's readable code (src/A/PlayerWindow.PlaybackControl.cs lblStatus) uses
        public string Text { get { return PlayingState; } set { PlayingState = value; } }
        // the player's song (A.PlayerWindow.yi): its type (SongInfo.Type) is the kind of the song playing
        internal System.Func<SongInfo> Song;
        // the catalogue window's name for a song playing now (VO 14203, set when playback starts): "MIDI" for the MIDI/KAR types, "AUDIO" for the audio ones, else "VIDEO"
        public string MediaType { get { return playingState != VO.AB(14203) ? playingState : MediaKind(Song == null || Song() == null ? string.Empty : Song().Type); } }
        private static string MediaKind(string type)
        {
            type = (type ?? string.Empty).ToLowerInvariant();
            return type == ".kar" || type == ".mid" ? "MIDI" : System.Array.IndexOf(new[] { ".mp3", ".wav", ".wma", ".ogg", ".aif", ".m4a", ".aac", "online" }, type) >= 0 ? "AUDIO" : "VIDEO";
        }
        #endregion

        #region INotifyPropertyChanged接口

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
