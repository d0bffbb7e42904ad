namespace A;

internal sealed class XTB
{
    internal static char[] AB(int a)
    {
        return new char[a];
    }
}
