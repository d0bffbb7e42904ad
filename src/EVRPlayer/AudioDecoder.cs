namespace MelveDex.EVRPlayer;

// The audio decoder / processing choice of the player (Config key "pitchshift#State"); None is 0.
public enum AudioDecoder
{
    None,
    VST,
    AudioUnit,
    Auto,
    H264,
    H265,
    ACM,
    DMO,
    MEDIAFOUNDATION,
    FFDShow,
    LAV,
    MediaPortal
}
