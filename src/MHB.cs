namespace A;

internal sealed class MHB
{
    internal static void AB(NL a, float b)
    {
        a.PeakVolume = b;
    }
}
