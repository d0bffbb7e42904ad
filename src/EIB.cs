namespace A;
using MelveDex.EVRPlayer;

internal sealed class EIB
{
    internal static VIPplayer AB()
    {
        return new VIPplayer();
    }
}
