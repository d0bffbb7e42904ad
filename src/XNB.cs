namespace A;

internal sealed class XNB
{
    internal static string AB(NL a)
    {
        return a.SingerIcon;
    }
}
