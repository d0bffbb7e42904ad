namespace A;

internal sealed class UHB
{
    internal static void AB(BG a, string b)
    {
        a.myMSG = b;
    }
}
