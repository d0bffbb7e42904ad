namespace A;

internal sealed class MarqueeText
{
    internal static string Of(BG window)
    {
        return window.myMSG;
    }
}
