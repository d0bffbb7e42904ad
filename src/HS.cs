namespace A;
using HidLibrary;

internal sealed class HS
{
    internal static HidDeviceData.ReadStatus AB(HidReport a)
    {
        return a.ReadStatus;
    }
}
