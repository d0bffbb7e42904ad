namespace MelveDex.EVRPlayer
{
    /// <summary>
    /// The player's level plot (plot2); Multiply sets the extra gain of one track on top of its volume
    /// </summary>
    public class Visualizer
    {
        public bool Recorded;              // a recording is running

        internal static void Multiply(AudioGrabberCallback callback, float factor)
        {
            callback.Multiplier = factor;
        }
    }
}
