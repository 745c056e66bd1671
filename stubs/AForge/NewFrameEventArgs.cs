// Stand-in for the AForge camera library (AForge.Video): only what the app calls.
using System;
using System.Drawing;

namespace AForge.Video
{
    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);

    public class NewFrameEventArgs : EventArgs
    {
        public NewFrameEventArgs(Bitmap frame)
        {
            Frame = frame;
        }

        /// <summary>
        /// Valid only while the event runs; handlers clone it to keep it.
        /// </summary>
        public Bitmap Frame { get; }
    }
}
