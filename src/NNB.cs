namespace A;

internal sealed class NNB
{
    internal static void AB(NL a, string b)
    {
        a.SongPath = b;
    }
}
