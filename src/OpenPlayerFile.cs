namespace A;
using MelveDex.EVRPlayer;

internal sealed class OpenPlayerFile
{
    internal static int Run(VIPplayer a)
    {
        return a.OpenFile();
    }
}
