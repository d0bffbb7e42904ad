// Stand-in for HidLibrary's HidDeviceData: here only its ReadStatus, the outcome of one read.
namespace HidLibrary;

internal sealed class HidDeviceData
{
    internal enum ReadStatus
    {
        Success,
        NotConnected,
        ReadError
    }
}
