using AForge.Video;
using AForge.Video.DirectShow;
using GUI_FrontEnd_Ver1.Accessories_Classes;
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Threading;

namespace GUI_FrontEnd_Ver1.WPFPages
{
    /// <summary>
    /// Interaction logic for TestPage.xaml
    /// </summary>
    public partial class DebugPage : Page
    {
        //! THIS FILE IS USED FOR TESTING PURPOUSE ONLY NOT A PART OF THE PRODUCTION !

        //* variables for camera:
        private VideoCaptureDevice LocalWebCam;
        public FilterInfoCollection LoaclWebCamsCollection;

        //* camera event that stoars the frame each time (runs in another Thrad)
        private void Cam_NewFrame(object sender, NewFrameEventArgs eventArgs)
        {
            try
            {
                // save the current frame
                Bitmap frame = (Bitmap)eventArgs.Frame.Clone();
                // Converted through an in-memory BMP into a BitmapImage. Freeze lets an image made
                // on the camera thread be used on the UI thread.
                MemoryStream ms = new MemoryStream();
                BitmapImage bi = new BitmapImage();
                frame.Save(ms, ImageFormat.Bmp);
                frame.Dispose();
                ms.Seek(0, SeekOrigin.Begin);
                bi.BeginInit();
                bi.StreamSource = ms;
                bi.EndInit();
                bi.Freeze();
                
                // save the new frame to the image layer
                this.Dispatcher.BeginInvoke(new ThreadStart(delegate { 
                    // Set through the dispatcher because controls may only be touched on the UI
                    // thread.
                    frameHolder.Source = bi; 
                }));
                
            }catch (Exception exc)
            {
                MessageBox.Show(exc.ToString(), "Error",MessageBoxButton.OK,MessageBoxImage.Error);
            }
        }

        public DebugPage()
        {
            InitializeComponent();
            Loaded += DebugPage_Loaded;
        }

        //* Runs when page is loaded, runs the video collection
        private void DebugPage_Loaded(object sender, RoutedEventArgs e)
        {
            LoaclWebCamsCollection = new FilterInfoCollection(FilterCategory.VideoInputDevice);
            // Index 0 throws when no video device is present. There is no catch here, so the
            // exception reaches the Loaded event.
            LocalWebCam = new VideoCaptureDevice(LoaclWebCamsCollection[0].MonikerString);
            ProManager.changeCamera(LocalWebCam);
            Run_Camera();
        }

        //* The script that runs the webcam (nod effecting grafic thead).
        private void Run_Camera()
        {
            if (LocalWebCam.IsRunning)
            {
                MessageBox.Show("Webcam Already running...", "-- Error --");
                return;
            }
            LocalWebCam.NewFrame += Cam_NewFrame;
            LocalWebCam.Start();
        }

        //* same as before but closes it!
        private void Stop_Camera()
        {
            if (LocalWebCam.IsRunning)
                LocalWebCam.Stop();
        }

        //* runs on each camera stop button click
        private void Stop_Camera_button(object sender, RoutedEventArgs e)
        {
            Stop_Camera();
        }


        //* runs on save_button clicked, saving the screenshot
        private void save_button_Click(object sender, RoutedEventArgs e)
        {
            bool oldState = false;
            // Source stays null until the first frame has been shown.
            if (frameHolder.Source != null)
            {
                // giving the correct playlist nam
                oldState = LocalWebCam.IsRunning;
                // The text box contents become the file name exactly as typed.
                string filepath = "Screenshot/" + Screenshotname.Text + ".jpg";
                // ** saving the screenshot
                if (oldState)
                {
                    Stop_Camera();
                }

                // save the sreenshot
                JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                // The camera is paused while encoding, and restarted afterward only if it had been
                // running.
                encoder.Frames.Add(BitmapFrame.Create((BitmapSource)frameHolder.Source));

                // save the screenshot
                Directory.CreateDirectory("Screenshot");
                // FileMode.Create replaces any existing file of the same name.
                using (var filestream = new FileStream(filepath, FileMode.Create))
                {
                    encoder.Save(filestream);
                }
                if (oldState)
                {
                    Run_Camera();
                }

                MessageBox.Show("ScreenShot Saved in " + filepath, "ScreenShot Saved");
            }
            else
            {
                MessageBox.Show("No Camera Found", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void SendToPython_button_Click(object sender, RoutedEventArgs e)
        {
            if (LocalWebCam.IsRunning) //! turn off camera to prevent bugs
                Stop_Camera();
            /*
             * send picture and resieve json msg!
             */
            /*
             * send picture ->
             */
            // frame pipe server
            PipeServer server = new PipeServer("DebugCS");
            // Same exchange as New_PlaylistPage: the path goes out on DebugCS, that pipe is
            // closed, then the reply is read from DebugPY.
            server.Start_Server();

            // Sends the full path of a file named from the text box, so a save with the same name
            // must come first.
            server.SendMessage(Path.GetFullPath("Screenshot/" + Screenshotname.Text + ".jpg")); //path for the input image to python
            server.Disconnect_pipe(true);

            PipeClient pythonPipe = new PipeClient("DebugPY");
            pythonPipe.connect_toServer();

            /*
             * make/expect reply <-
             */
            string receved = pythonPipe.ReceiveMessage();
            MessageBox.Show(receved, "Msg Gotten");
            // A reply that PlaylistClass cannot parse throws here, with no catch.
            ProManager.ChangeContent(new PlaylistShow(new PlaylistClass(receved)));
        }

    }
}
