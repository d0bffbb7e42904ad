using System;
using DirectShowLib;

namespace MelveDex.EVRPlayer
{
    /// <summary>
    /// Receiver of the graph's events (the player window): VIPplayer.HandleGraphEvent hands it each event of the queue
    /// </summary>
    public interface GraphEventCallback
    {
        void OnGraphEvent(EventCode eventCode, IntPtr param1, IntPtr param2);
    }
}
