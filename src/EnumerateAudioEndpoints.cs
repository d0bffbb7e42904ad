namespace A;
using NAudio.CoreAudioApi;

internal sealed class EnumerateAudioEndpoints
{
    internal static MMDeviceCollection Run(MMDeviceEnumerator enumerator, DataFlow dataFlow, DeviceState state)
    {
        return enumerator.EnumerateAudioEndPoints(dataFlow, state);
    }
}
