namespace A;
using HidLibrary;

internal sealed class HidReportStatus
{
    internal static HidDeviceData.ReadStatus Of(HidReport report)
    {
        return report.ReadStatus;
    }
}
