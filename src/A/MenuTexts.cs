namespace A;

// The texts the menu commands (PlayerWindow.MenuCommands.cs) show or compare: the playing states of yj (PlaybackInfo.PlayingState),
// the Name prefixes of the screen, webcam and resolution items (the handlers read the item's number from the
// Name's last character), messages.
internal sealed class MenuTexts
{
    internal static readonly string Playing = VO.AB(14203);
    internal const string Paused = "Paused";
    internal const string ScreenItemPrefix = "Screen";
    internal const string PrimaryScreen = "Primary screen";
    internal const string SecondaryScreen = "Secondary screen";
    internal const string WebcamItemPrefix = "Webcam";
    internal const string ResolutionItemPrefix = "Resolution";
    internal const string NoWebcamFound = "No webcam found.";
    internal const string BackgroundFilter = "Backgrounds (*.jpg;*.png;*.bmp;*.gif;*.mpg;*.avi;*.mp4;*.wmv;*.mkv;*.dat)|*.jpg;*.png;*.bmp;*.gif;*.mpg;*.avi;*.mp4;*.wmv;*.mkv;*.dat|All files (*.*)|*.*";
    internal const string LoginFailedThreeTimes = "Login failed three times: MelveDex closes.";
    internal const string SwappedTrack = "Swapped track: ";
    internal const string NormalTrack = "Normal track: ";
    // ends a folder path (recording folder), and a webcam name stored in yp.BackGroundFile (no file path ends so)
    internal const string Backslash = "\\";
}
