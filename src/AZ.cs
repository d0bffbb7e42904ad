namespace A;
using MelveDex.EVRPlayer;

internal sealed class AZ
{
    internal static void CB(VIPplayer a)
    {
        a.StartRecord();
    }
}
