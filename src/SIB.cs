namespace A;

internal sealed class SIB
{
    internal static string AB(NL a)
    {
        return a.Classified;
    }
}
