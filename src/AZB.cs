namespace A;

internal sealed class AZB
{
    internal static string[] AB(int a)
    {
        return new string[a];
    }
}
