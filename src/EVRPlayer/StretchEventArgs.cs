using System;
using System.Windows.Media;

namespace MelveDex.EVRPlayer
{
    public delegate void StretchEventHandler(object sender, StretchEventArgs e);

    /// <summary>
    /// Sent by the player window when the video aspect ratio setting changes
    /// </summary>
    public class StretchEventArgs : EventArgs
    {
        public Stretch stretch;
    }
}
