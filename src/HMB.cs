namespace A;

internal sealed class HMB
{
    internal static int AB(NL a)
    {
        return a.Favorite;
    }
}
