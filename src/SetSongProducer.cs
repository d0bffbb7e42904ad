namespace A;

internal sealed class SetSongProducer
{
    internal static void Run(SongInfo song, string value)
    {
        song.Producer = value;
    }
}
