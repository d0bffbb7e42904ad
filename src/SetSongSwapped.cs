namespace A;

internal sealed class SetSongSwapped
{
    internal static void Run(NL a, bool b)
    {
        a.Swapped = b;
    }
}
