namespace A;

internal sealed class CloseHidDevice
{
    internal static void Run(RB device)
    {
        device.CloseDevice();
    }
}
