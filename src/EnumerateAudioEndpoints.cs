namespace A;
using NAudio.CoreAudioApi;

internal sealed class EnumerateAudioEndpoints
{
    internal static MMDeviceCollection Run(MMDeviceEnumerator a, DataFlow b, DeviceState c)
    {
        return a.EnumerateAudioEndPoints(b, c);
    }
}
