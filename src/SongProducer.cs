namespace A;

internal sealed class SongProducer
{
    internal static string Of(NL song)
    {
        return song.Producer;
    }
}
