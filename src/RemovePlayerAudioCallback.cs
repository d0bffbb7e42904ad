namespace A;
using MelveDex.EVRPlayer;

internal sealed class RemovePlayerAudioCallback
{
    internal static void Run(VIPplayer player)
    {
        player.RemoveAudiocallback();
    }
}
