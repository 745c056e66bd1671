// Stand-in for the AForge camera library (AForge.Video.DirectShow): a camera that sends blank
// frames from a thread of its own, at a steady rate, until stopped.
using System.Drawing;
using System.Threading;

namespace AForge.Video.DirectShow
{
    public class VideoCaptureDevice
    {
        private const int FrameWidth = 640;
        private const int FrameHeight = 480;
        private const int FrameIntervalMs = 40;

        private readonly ManualResetEvent stopEvent = new ManualResetEvent(false);
        private Thread thread;

        /// <summary>
        /// The moniker is ignored here, while AForge uses it to pick the device.
        /// </summary>
        public VideoCaptureDevice(string deviceMoniker)
        {
        }

        public event NewFrameEventHandler NewFrame;

        public bool IsRunning => thread != null && thread.IsAlive;

        public void Start()
        {
            if (IsRunning)
                return;
            stopEvent.Reset();
            thread = new Thread(WorkerThread) { IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            stopEvent.Set();
            WaitForStop();
        }

        public void WaitForStop()
        {
            thread?.Join();
        }

        private void WorkerThread()
        {
            do
            {
                // Every frame is a blank 640x480 bitmap, not a captured image.
                using (Bitmap frame = new Bitmap(FrameWidth, FrameHeight))
                {
                    NewFrame?.Invoke(this, new NewFrameEventArgs(frame));
                }
            } while (!stopEvent.WaitOne(FrameIntervalMs));
        }
    }
}
