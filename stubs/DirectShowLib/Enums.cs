// Stand-in for the DirectShow enumerations of DirectShowLib (values as in the DirectShow headers).
namespace DirectShowLib
{
    using System;

    public enum PinDirection
    {
        Input,
        Output
    }

    public enum PinConnectedStatus
    {
        Unconnected
    }

    public enum MPEG2Program
    {
        ElementaryStream = 1
    }

    public enum FilterState
    {
        Stopped,
        Paused,
        Running
    }

    public enum EventCode
    {
        Complete = 0x01
    }

    [Flags]
    public enum AMSeekingSeekingFlags
    {
        NoPositioning = 0x00,
        AbsolutePositioning = 0x01
    }

    [Flags]
    public enum AMSeekingSeekingCapabilities
    {
        CanSeekAbsolute = 0x001
    }

    [Flags]
    public enum AMStreamSelectInfoFlags
    {
        Enabled = 0x01
    }

    [Flags]
    public enum AMStreamSelectEnableFlags
    {
        Enable = 0x01
    }
}
