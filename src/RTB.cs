namespace A;

internal sealed class RTB
{
    internal static bool AB(string a, string b)
    {
        return a == b;
    }
}
