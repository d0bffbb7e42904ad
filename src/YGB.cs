namespace A;

internal sealed class YGB
{
    internal static long AB(LyricWord a)
    {
        return a.Time;
    }
}
