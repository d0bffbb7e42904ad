namespace A;
using System;
using MelveDex.EVRPlayer;
using NAudio.Wave;

internal sealed class CIB
{
    internal static void AB(VIPplayer a, EventHandler<VolumeEventArgs> b)
    {
        a.LineInVolumeChanged += b;
    }
}
