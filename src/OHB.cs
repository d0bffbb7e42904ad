namespace A;

internal sealed class OHB
{
    internal static string AB(NL a)
    {
        return a.Author;
    }
}
