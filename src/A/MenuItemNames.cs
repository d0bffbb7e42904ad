namespace A;

// The names the menu commands' switches (PlayerWindow.MenuCommands.cs) compare MenuItem.Name with: an item's Name is its x:Name in PlayerWindow.xaml (the field
// name) or the Name the code gives it. The *Str scan patterns are the MusicState naming modes stored in yp.ScanPattern.
internal sealed class MenuItemNames
{
    internal const string Letter = "aeb";
    // CreatePlayer ticks aec for PreservePicture (Full's case) and aed for NonLinearStretch (Pillar's case)
    internal const string Pillar = "aed";
    internal const string Full = "aec";
    internal const string Left = "aek";
    internal const string Right = "ael";
    // the audio decoder items Loaded adds when FC() finds the decoder
    internal const string Auto = "FLACv2";
    internal const string H264 = "LSDecoder";
    internal const string H265 = "lavsplitter_source";
    internal const string ProgressiveScan = "acj";
    internal const string ProgressiveTopLine = "ack";
    internal const string ProgressiveBottomLine = "acl";
    internal const string ProgressiveOddLines = "acm";
    internal const string ProgressiveEvenLines = "acn";
    internal const string InterlacedScan = "aco";
    internal const string InterlacedTopLine = "acp";
    internal const string InterlacedBottomLine = "acq";
    internal const string InterlacedOddLines = "acr";
    internal const string InterlacedEvenLines = "acs";
    internal const string FieldedScan = "act";
    internal const string FieldedTopLine = "acu";
    internal const string FieldedBottomLine = "FieldedBottomLine";
    internal const string FieldedOddLines = "FieldedOddLines";
    internal const string FieldedEvenLines = "FieldedEvenLines";
    internal const int ProgressiveScanStr = 1;
    internal const int ProgressiveTopLineStr = 2;
    internal const int ProgressiveBottomLineStr = 3;
    internal const int ProgressiveOddLinesStr = 4;
    internal const int ProgressiveEvenLinesStr = 5;
    internal const int InterlacedScanStr = 6;
    internal const int InterlacedTopLineStr = 7;
    internal const int InterlacedBottomLineStr = 8;
    internal const int InterlacedOddLinesStr = 9;
    internal const int InterlacedEvenLinesStr = 10;
    internal const int FieldedScanStr = 11;
    internal const int FieldedTopLineStr = 0;
    internal const int FieldedBottomLineStr = 12;
    internal const int FieldedOddLinesStr = 13;
    internal const int FieldedEvenLinesStr = 14;
}
