namespace A;

internal sealed class IMB
{
    internal static string AB(NL a)
    {
        return a.Producer;
    }
}
