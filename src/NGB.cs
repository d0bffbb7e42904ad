namespace A;

internal sealed class NGB
{
    internal static string AB(NL a)
    {
        return a.Type;
    }
}
