namespace A;

internal sealed class HS
{
    internal static VB.ReadStatus AB(VB a)
    {
        return a.Status;
    }
}
