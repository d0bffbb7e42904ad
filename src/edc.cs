namespace A;

// The texts CCG shows or compares: the playing states of yj (PlaybackInfo.PlayingState), the Name prefixes of the screen,
// webcam and resolution items (the handlers read the item's number from the Name's last character), messages.
internal sealed class edc
{
    internal static readonly string Xe = VO.AB(14203);
    internal const string bam = "Paused";
    internal const string bac = "Screen";
    internal const string bad = "Primary screen";
    internal const string baf = "Secondary screen";
    internal const string bah = "Webcam";
    internal const string bby = "Resolution";
    internal const string bbe = "No webcam found.";
    internal const string bbu = "Backgrounds (*.jpg;*.png;*.bmp;*.gif;*.mpg;*.avi;*.mp4;*.wmv;*.mkv;*.dat)|*.jpg;*.png;*.bmp;*.gif;*.mpg;*.avi;*.mp4;*.wmv;*.mkv;*.dat|All files (*.*)|*.*";
    internal const string bbv = "Login failed three times: MelveDex closes.";
    internal const string bbw = "Swapped track: ";
    internal const string bbx = "Normal track: ";
    // ends a folder path (recording folder), and a webcam name stored in yp.BackGroundFile (no file path ends so)
    internal const string Ke = "\\";
}
