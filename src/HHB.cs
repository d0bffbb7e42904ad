namespace A;

internal sealed class HHB
{
    internal static int AB(NL a)
    {
        return a.BPM;
    }
}
