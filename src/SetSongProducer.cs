namespace A;

internal sealed class SetSongProducer
{
    internal static void Run(NL song, string value)
    {
        song.Producer = value;
    }
}
