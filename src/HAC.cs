namespace A;

internal sealed class HAC
{
    internal static LyricWord AB(object a)
    {
        return (LyricWord)a;
    }
}
