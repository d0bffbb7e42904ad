namespace A;

internal sealed class GHB
{
    internal static string AB(NL a)
    {
        return a.Language;
    }
}
