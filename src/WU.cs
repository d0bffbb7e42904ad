namespace A;

internal sealed class WU
{
    internal static string AB(NL a)
    {
        return a.Tone;
    }
}
