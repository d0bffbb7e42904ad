namespace A;

internal sealed class SetMarqueeText
{
    internal static void Run(PlayerWindow window, string value)
    {
        window.myMSG = value;
    }
}
