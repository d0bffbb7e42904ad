namespace A;

internal sealed class HidReportData
{
    internal static byte[] Of(VB a)
    {
        return a.Data;
    }
}
