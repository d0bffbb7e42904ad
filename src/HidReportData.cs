namespace A;
using HidLibrary;

internal sealed class HidReportData
{
    internal static byte[] Of(HidReport report)
    {
        return report.Data;
    }
}
