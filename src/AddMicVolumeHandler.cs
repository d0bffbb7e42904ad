namespace A;
using System;
using MelveDex.EVRPlayer;
using NAudio.Wave;

internal sealed class AddMicVolumeHandler
{
    internal static void Run(VIPplayer a, EventHandler<VolumeEventArgs> b)
    {
        a.Mic1VolumeChanged += b;
    }
}
