namespace MelveDex.EVRPlayer
{
    public delegate void PlayerEventHandler(object sender, PlayerEventArgs e);

    // PlayStarted: the state the player has just reached
    public class PlayerEventArgs : System.EventArgs
    {
        public VIPplayer.PlayerState newState;
    }
}
