using System;

namespace MelveDex.EVRPlayer
{
    public delegate void NoteEventHandler(object sender, NoteEventArgs e);

    /// <summary>
    /// Sent when the detected note changes; the listener reads the note from the player (MicNote, Music1Note)
    /// </summary>
    public class NoteEventArgs : EventArgs
    {
    }
}
