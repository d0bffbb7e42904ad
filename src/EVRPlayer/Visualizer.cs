namespace MelveDex.EVRPlayer
{
    internal static class Visualizer
    {
        /// <summary>
        /// Extra gain of one track on top of its volume (the player's volume curve)
        /// </summary>
        internal static void Multiply(AudioGrabberCallback callback, float factor)
        {
            callback.Multiplier = factor;
        }
    }
}
