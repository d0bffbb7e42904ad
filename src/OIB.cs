namespace A;

internal sealed class OIB
{
    internal static void AB(NL a, string b)
    {
        a.SingerIcon = b;
    }
}
