namespace A;

internal sealed class HidReportStatus
{
    internal static VB.ReadStatus Of(VB a)
    {
        return a.Status;
    }
}
