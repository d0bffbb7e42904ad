namespace A;

internal sealed class MXB
{
    internal static string AB(string a, string b, string c)
    {
        return a + b + c;
    }
}
