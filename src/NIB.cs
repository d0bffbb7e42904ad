namespace A;

internal sealed class NIB
{
    internal static void AB(NL a, string b)
    {
        a.Classified = b;
    }
}
