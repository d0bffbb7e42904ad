namespace A;

internal sealed class SetSongProducer
{
    internal static void Run(NL a, string b)
    {
        a.Producer = b;
    }
}
