namespace A;
using System;
using MelveDex.EVRPlayer;
using NAudio.Wave;

internal sealed class RemoveMicVolumeHandler
{
    internal static void Run(VIPplayer player, EventHandler<VolumeEventArgs> handler)
    {
        player.Mic1VolumeChanged -= handler;
    }
}
