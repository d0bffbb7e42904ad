namespace A;
using HidLibrary;

internal sealed class CloseHidDevice
{
    internal static void Run(HidDevice device)
    {
        device.CloseDevice();
    }
}
