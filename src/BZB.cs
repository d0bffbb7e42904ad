namespace A;

internal sealed class BZB
{
    internal static string AB(string[] a)
    {
        return string.Concat(a);
    }
}
