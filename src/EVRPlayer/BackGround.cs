namespace MelveDex
{
    /// <summary>
    /// What the player window shows behind the lyrics (also sent with BackGroundChanged; Language asks the listeners to
    /// reload their texts). Webcam and WebCam are two spellings the code uses for the same value.
    /// </summary>
    public enum BackGround
    {
        Image,
        Video,
        Queue,
        Playlist,
        SmallVideo,
        Language,
        Webcam,
        WebCam = Webcam
    }
}
