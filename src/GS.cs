namespace A;

internal sealed class GS
{
    internal static byte[] AB(VB a)
    {
        return a.Data;
    }
}
