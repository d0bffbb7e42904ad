namespace A;

internal sealed class VHB
{
    internal static void AB(NL a, string b)
    {
        a.Tone = b;
    }
}
