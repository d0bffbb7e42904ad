namespace A;

internal sealed class LIB
{
    internal static void AB(NL a, string b)
    {
        a.Requester = b;
    }
}
