namespace A;

internal sealed class NewStringArray
{
    internal static string[] Create(int a)
    {
        return new string[a];
    }
}
