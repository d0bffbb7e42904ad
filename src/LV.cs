namespace A;
using NAudio.CoreAudioApi;

internal sealed class LV
{
    internal static MMDeviceCollection AB(MMDeviceEnumerator a, DataFlow b, DeviceState c)
    {
        return a.EnumerateAudioEndPoints(b, c);
    }
}
