using System;

namespace MelveDex.EVRPlayer
{
    public delegate void GridBackGroundEventHandler(object sender, GridBackGroundEventArgs e);

    /// <summary>
    /// Sent by the player window when its background changes (or, with Mic1Left, the microphone level)
    /// </summary>
    public class GridBackGroundEventArgs : EventArgs
    {
        public BackGround bg;

        public float Mic1Left;

        public GridBackGroundEventArgs()
        {
        }

        public GridBackGroundEventArgs(BackGround background)
        {
            bg = background;
        }

        public BackGround gridBackground
        {
            get
            {
                return bg;
            }
            set
            {
                bg = value;
            }
        }
    }
}
