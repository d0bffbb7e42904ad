namespace A;
using MelveDex.EVRPlayer;

internal sealed class SetAutoVolume
{
    internal static void Run(VIPplayer a, bool b)
    {
        a.AutoVolume = b;
    }
}
