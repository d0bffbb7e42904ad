// Stand-in for MediaFoundation.EVR of MediaFoundation.NET: the Enhanced Video Renderer interfaces the player
// calls (display control, renderer, presenter, filter configuration) and the aspect-ratio mode, which carries
// both spellings the code uses. The renderer itself is not rebuilt: only the real EVR implements these.
namespace MediaFoundation.EVR
{
    using System;
    using System.Runtime.InteropServices;
    using MediaFoundation.Misc;
    using MediaFoundation.Transform;

    [Guid("a490b1e4-ab84-4d31-a1b2-181e03b1077a")]
    public interface IMFVideoDisplayControl
    {
        int SetVideoPosition(MFVideoNormalizedRect pnrcSource, MFRect prcDest);

        int SetAspectRatioMode(MFVideoAspectRatioMode dwAspectRatioMode);

        int GetAspectRatioMode(out MFVideoAspectRatioMode pdwAspectRatioMode);

        int SetVideoWindow(IntPtr hwndVideo);

        int SetFullscreen(bool fFullscreen);
    }

    public interface IMFVideoRenderer
    {
        int InitializeRenderer(IMFTransform pVideoMixer, IMFVideoPresenter pVideoPresenter);
    }

    public interface IMFVideoPresenter
    {
    }

    public interface IEVRFilterConfig
    {
        int SetNumberOfStreams(int dwMaxStreams);
    }

    // EVR flags (None, PreservePicture, PreservePixel, NonLinearStretch) and the names the settings file uses
    // for them: pan-and-scan keeps square pixels, screen-best fills the screen, custom fit keeps the picture and
    // stretches the rest.
    [Flags]
    public enum MFVideoAspectRatioMode
    {
        None = 0x0,
        PreservePicture = 0x1,
        PreservePixel = 0x2,
        NonLinearStretch = 0x4,
        MFVideoARMode_None = None,
        MFVideoARMode_PreservePicture = PreservePicture,
        MFVideoARMode_PanScan = PreservePixel,
        MFVideoARMode_ScreenBest = NonLinearStretch,
        MFVideoARMode_Custom = PreservePicture | NonLinearStretch
    }
}
