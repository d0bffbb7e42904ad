using System;

namespace NAudio.Wave
{
    /// <summary>
    /// Level of an input (microphone, line-in) measured by the player, 0 to 1; the code names it in NAudio.Wave
    /// </summary>
    public class VolumeEventArgs : EventArgs
    {
        public float Left;
    }
}
