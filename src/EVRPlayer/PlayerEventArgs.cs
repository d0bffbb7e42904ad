using System;

namespace MelveDex.EVRPlayer
{
    public delegate void PlayerEventHandler(object sender, PlayerEventArgs e);

    /// <summary>
    /// Sent by the player when its state changes (PlayStarted)
    /// </summary>
    public class PlayerEventArgs : EventArgs
    {
        public VIPplayer.PlayerState newState;
    }
}
