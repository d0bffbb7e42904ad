namespace A;

internal sealed class QNB
{
    internal static void AB(NL a, string b)
    {
        a.Author = b;
    }
}
