namespace A;

internal sealed class Concat4
{
    internal static string Of(string a, string b, string c, string d)
    {
        return a + b + c + d;
    }
}
