namespace A;
using HidLibrary;

internal sealed class GS
{
    internal static byte[] AB(HidReport a)
    {
        return a.Data;
    }
}
