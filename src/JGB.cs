namespace A;

internal sealed class JGB
{
    internal static string AB(LL a)
    {
        return a.PlayingState;
    }
}
