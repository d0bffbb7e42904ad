namespace A;

internal sealed class HidReportStatus
{
    internal static VB.ReadStatus Of(VB report)
    {
        return report.Status;
    }
}
