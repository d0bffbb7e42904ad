namespace A;

internal sealed class SetMarqueeText
{
    internal static void Run(BG window, string value)
    {
        window.myMSG = value;
    }
}
