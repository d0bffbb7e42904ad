namespace A;

internal sealed class QSB
{
    internal static int AB(byte[] a)
    {
        return a.Length;
    }
}
