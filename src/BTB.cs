namespace A;

internal sealed class BTB
{
    internal static string AB(string a, string b)
    {
        return a + b;
    }
}
