namespace A;

internal sealed class EHB
{
    internal static bool AB(NL a)
    {
        return a.Swapped;
    }
}
