namespace A;
using HidLibrary;

internal sealed class NoHidDevice
{
    internal static HidDevice Value;
}
