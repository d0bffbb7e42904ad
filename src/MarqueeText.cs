namespace A;

internal sealed class MarqueeText
{
    internal static string Of(PlayerWindow window)
    {
        return window.myMSG;
    }
}
