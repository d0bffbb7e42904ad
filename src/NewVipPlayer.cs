namespace A;
using MelveDex.EVRPlayer;

internal sealed class NewVipPlayer
{
    internal static VIPplayer Create()
    {
        return new VIPplayer();
    }
}
