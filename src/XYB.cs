namespace A;

internal sealed class XYB
{
    internal static string AB(object a, object b)
    {
        return string.Concat(a, b);
    }
}
