namespace A;

internal sealed class SongProducer
{
    internal static string Of(SongInfo song)
    {
        return song.Producer;
    }
}
