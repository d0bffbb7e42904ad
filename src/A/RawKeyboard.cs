namespace A;
using System;
using System.Runtime.InteropServices;
using System.Windows.Input;

// Reads the keyboard through raw input for one window: the window asks for the keyboard's raw input (also
// while another window of the program has the focus) and ReadKey turns each WM_INPUT message into the key that
// went down (Key.None for a key that went up or for input of another device).
internal sealed class RawKeyboard
{
    [StructLayout(LayoutKind.Sequential)]
    private struct RAWINPUTDEVICE
    {
        public ushort UsagePage;
        public ushort Usage;
        public int Flags;
        public IntPtr Target;
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct RAWINPUTHEADER
    {
        public int Type;
        public int Size;
        public IntPtr Device;
        public IntPtr WParam;
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct RAWKEYBOARD
    {
        public ushort MakeCode;
        public ushort Flags;
        public ushort Reserved;
        public ushort VKey;
        public uint Message;
        public uint ExtraInformation;
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct RAWINPUT
    {
        public RAWINPUTHEADER Header;
        public RAWKEYBOARD Keyboard;
    }

    private const int RIDEV_INPUTSINK = 0x100;
    private const int RID_INPUT = 0x10000003;
    private const int RIM_TYPEKEYBOARD = 1;
    private const int RI_KEY_BREAK = 1;

    [DllImport("user32.dll")]
    private static extern bool RegisterRawInputDevices(RAWINPUTDEVICE[] devices, int count, int size);

    [DllImport("user32.dll")]
    private static extern int GetRawInputData(IntPtr rawInput, int command, out RAWINPUT data, ref int size, int headerSize);

    internal RawKeyboard(IntPtr hwnd)
    {
        RAWINPUTDEVICE[] devices = new RAWINPUTDEVICE[1];
        devices[0].UsagePage = 1;
        devices[0].Usage = 6;
        devices[0].Flags = RIDEV_INPUTSINK;
        devices[0].Target = hwnd;
        RegisterRawInputDevices(devices, 1, Marshal.SizeOf(typeof(RAWINPUTDEVICE)));
    }

    internal Key ReadKey(IntPtr lParam)
    {
        RAWINPUT input;
        int size = Marshal.SizeOf(typeof(RAWINPUT));
        if (GetRawInputData(lParam, RID_INPUT, out input, ref size, Marshal.SizeOf(typeof(RAWINPUTHEADER))) <= 0
            || input.Header.Type != RIM_TYPEKEYBOARD || (input.Keyboard.Flags & RI_KEY_BREAK) != 0)
        {
            return Key.None;
        }
        return KeyInterop.KeyFromVirtualKey(input.Keyboard.VKey);
    }
}
