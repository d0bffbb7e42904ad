namespace A;

internal sealed class SetMarqueeText
{
    internal static void Run(BG a, string b)
    {
        a.myMSG = b;
    }
}
