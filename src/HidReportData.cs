namespace A;

internal sealed class HidReportData
{
    internal static byte[] Of(VB report)
    {
        return report.Data;
    }
}
