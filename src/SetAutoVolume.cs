namespace A;
using MelveDex.EVRPlayer;

internal sealed class SetAutoVolume
{
    internal static void Run(VIPplayer player, bool enabled)
    {
        player.AutoVolume = enabled;
    }
}
