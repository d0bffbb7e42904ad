namespace A;

internal sealed class WNB
{
    internal static void AB(NL a, bool b)
    {
        a.Swapped = b;
    }
}
