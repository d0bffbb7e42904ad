namespace A;

internal sealed class HAC
{
    internal static KK AB(object a)
    {
        return (KK)a;
    }
}
