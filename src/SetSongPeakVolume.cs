namespace A;

internal sealed class SetSongPeakVolume
{
    internal static void Run(NL song, float value)
    {
        song.PeakVolume = value;
    }
}
