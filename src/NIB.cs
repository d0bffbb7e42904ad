namespace A;

internal sealed class NIB
{
    internal static void AB(SongInfo a, string b)
    {
        a.Classified = b;
    }
}
