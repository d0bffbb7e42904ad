namespace A;

internal sealed class PNB
{
    internal static void AB(NL a, string b)
    {
        a.Producer = b;
    }
}
