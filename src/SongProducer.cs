namespace A;

internal sealed class SongProducer
{
    internal static string Of(NL a)
    {
        return a.Producer;
    }
}
