namespace A;

internal sealed class VGB
{
    internal static void AB(PlaybackInfo a, string b)
    {
        a.PlayingState = b;
    }
}
