namespace A;

internal sealed class EAC
{
    internal static string AB(string a, string b, string c, string d)
    {
        return a + b + c + d;
    }
}
