namespace A;

internal sealed class PHB
{
    internal static string AB(NL a)
    {
        return a.Singer;
    }
}
