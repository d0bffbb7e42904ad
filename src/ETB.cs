namespace A;
using HidLibrary;

internal sealed class ETB
{
    internal static HidDevice AB;
}
