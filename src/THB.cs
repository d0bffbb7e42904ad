namespace A;

internal sealed class THB
{
    internal static string AB(BG a)
    {
        return a.myMSG;
    }
}
