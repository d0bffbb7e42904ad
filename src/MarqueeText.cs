namespace A;

internal sealed class MarqueeText
{
    internal static string Of(BG a)
    {
        return a.myMSG;
    }
}
