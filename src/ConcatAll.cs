namespace A;

internal sealed class ConcatAll
{
    internal static string Of(string[] a)
    {
        return string.Concat(a);
    }
}
