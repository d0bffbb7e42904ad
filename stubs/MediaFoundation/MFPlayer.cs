// Stand-in for MediaFoundation.MFPlayer of MediaFoundation.NET: the MFPlay event types the program names.
namespace MediaFoundation.MFPlayer
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential)]
    public class MFP_PLAY_EVENT
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    public class MFP_PAUSE_EVENT
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    public class MFP_STOP_EVENT
    {
    }
}
