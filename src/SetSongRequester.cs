namespace A;

internal sealed class SetSongRequester
{
    internal static void Run(NL a, string b)
    {
        a.Requester = b;
    }
}
