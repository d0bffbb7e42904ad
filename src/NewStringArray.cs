namespace A;

internal sealed class NewStringArray
{
    internal static string[] Create(int length)
    {
        return new string[length];
    }
}
