namespace A;
using NAudio.CoreAudioApi;

internal sealed class AV
{
    internal static string AB(MMDevice a)
    {
        return a.DeviceFriendlyName;
    }
}
