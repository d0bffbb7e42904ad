namespace A;

internal sealed class YVB
{
    internal static bool AB(string a, string b)
    {
        return a != b;
    }
}
