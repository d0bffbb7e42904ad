namespace A;

internal sealed class RIB
{
    internal static void AB(NL a, string b)
    {
        a.Singer = b;
    }
}
