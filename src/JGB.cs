namespace A;

internal sealed class JGB
{
    internal static string AB(PlaybackInfo a)
    {
        return a.PlayingState;
    }
}
