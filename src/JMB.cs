namespace A;

internal sealed class JMB
{
    internal static string AB(NL a)
    {
        return a.Lyric;
    }
}
