namespace A;

internal sealed class EX
{
    internal static float AB(NL a)
    {
        return a.PeakVolume;
    }
}
