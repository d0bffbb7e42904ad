namespace A;

internal sealed class VGB
{
    internal static void AB(LL a, string b)
    {
        a.PlayingState = b;
    }
}
