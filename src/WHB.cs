namespace A;

internal sealed class WHB
{
    internal static void AB(NL a, int b)
    {
        a.BPM = b;
    }
}
