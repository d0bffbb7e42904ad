namespace A;

internal sealed class ConcatAll
{
    internal static string Of(string[] parts)
    {
        return string.Concat(parts);
    }
}
