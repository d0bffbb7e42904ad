namespace MelveDex.EVRPlayer
{
    /// <summary>
    /// The playback path the player uses for a song: the app's own audio output (MediaPlay) or the graph's (MediaFoundation)
    /// </summary>
    public enum Player
    {
        MediaPlay,
        MediaFoundation
    }
}
