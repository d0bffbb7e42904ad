namespace A;

internal sealed class FAC
{
    internal static NL AB(object a)
    {
        return (NL)a;
    }
}
