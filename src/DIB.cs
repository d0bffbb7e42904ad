namespace A;
using System;
using MelveDex.EVRPlayer;
using NAudio.Wave;

internal sealed class DIB
{
    internal static void AB(VIPplayer a, EventHandler<VolumeEventArgs> b)
    {
        a.Mic1VolumeChanged += b;
    }
}
