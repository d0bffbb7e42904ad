using MediaFoundation.EVR;

namespace MelveDex.EVRPlayer
{
    /// <summary>
    /// Calls on the EVR video display; before the display exists they answer E_POINTER like the native call
    /// </summary>
    internal static class NativeMethodsEVR
    {
        const int E_POINTER = unchecked((int)0x80004003);

        public static int GetAspectRatioMode(IMFVideoDisplayControl display, out MFVideoAspectRatioMode mode)
        {
            if (display == null)
            {
                mode = MFVideoAspectRatioMode.None;
                return E_POINTER;
            }
            return display.GetAspectRatioMode(out mode);
        }

        public static int SetAspectRatioMode(IMFVideoDisplayControl display, MFVideoAspectRatioMode mode)
        {
            return display == null ? E_POINTER : display.SetAspectRatioMode(mode);
        }

        public static int SetFullscreen(IMFVideoDisplayControl display, bool fullscreen)
        {
            return display == null ? E_POINTER : display.SetFullscreen(fullscreen);
        }
    }
}
