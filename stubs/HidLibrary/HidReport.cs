// Stand-in for HidLibrary's HidReport: the status of one read and the bytes of the input report,
// the report id first.
namespace HidLibrary;

internal sealed class HidReport
{
    internal HidReport(HidDeviceData.ReadStatus status, byte[] data)
    {
        ReadStatus = status;
        Data = data;
    }

    internal HidDeviceData.ReadStatus ReadStatus { get; }

    internal byte[] Data { get; }
}
