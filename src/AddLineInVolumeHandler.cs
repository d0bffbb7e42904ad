namespace A;
using System;
using MelveDex.EVRPlayer;
using NAudio.Wave;

internal sealed class AddLineInVolumeHandler
{
    internal static void Run(VIPplayer player, EventHandler<VolumeEventArgs> handler)
    {
        player.LineInVolumeChanged += handler;
    }
}
