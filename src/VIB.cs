namespace A;

internal sealed class VIB
{
    internal static void AB(NL a, int b)
    {
        a.Favorite = b;
    }
}
