/*
 * Builds a new playlist from one webcam snapshot. When the page loads, it starts the first video
 * input device, waits up to five seconds for Cam_NewFrame to store a frame, stops the camera and
 * runs Create_New_Playlist_Prograss. That method saves the frame as a JPEG and starts a Python
 * script. It sends the image path over one named pipe and reads the reply line over another,
 * parses the reply into a PlaylistClass, records the raw reply in the history file and shows the
 * playlist page. Any failure along the way logs a bug and returns to the main menu.
 */
using AForge.Video;
using AForge.Video.DirectShow;
using GUI_FrontEnd_Ver1.Accessories_Classes;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Controls;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;

namespace GUI_FrontEnd_Ver1.WPFPages
{
    /// <summary>
    /// Interaction logic for New_PlaylistPage.xaml
    /// </summary>
    public partial class New_PlaylistPage : Page
    {
        private const string screenshot_name = "FrameSaved";
        //* variables for camera:
        private VideoCaptureDevice LocalWebCam;
        public FilterInfoCollection LoaclWebCamsCollection;
        /// <summary>
        /// Holds the latest cloned frame, written on the camera thread and read on the UI thread;
        /// it stays null until the first frame arrives.
        /// </summary>
        Bitmap frameHolder;

        //camera event that stoars the frame each time (runs in another Thrad)
        private void Cam_NewFrame(object sender, NewFrameEventArgs eventArgs)
        {
            // The event's frame is only valid during the handler, so it is cloned. Each new frame
            // replaces the previous one, which is then disposed.
            try
            {
                Bitmap previous = frameHolder;
                // save the frame in a temp bitmap
                frameHolder = (Bitmap)eventArgs.Frame.Clone();
                previous?.Dispose();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.ToString(), "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        //checks if there is a camera connected
        private void LoadCamera_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                LoaclWebCamsCollection = new FilterInfoCollection(FilterCategory.VideoInputDevice);
                // Index 0 throws when no device exists, and the catch below turns that into a
                // return to the main menu.
                LocalWebCam = new VideoCaptureDevice(LoaclWebCamsCollection[0].MonikerString);
                ProManager.changeCamera(LocalWebCam);
                Run_Camera();
            }
            catch (Exception ex)
            {
                ProManager.Bug_Reporter("Bug in camera installition: " + ex.Message);
                MessageBox.Show("Error == no camera found == Error");
                ProManager.Move_ToMainMenu();
                return; //no camera found error
            }
            if (LocalWebCam == null)
            {
                MessageBox.Show("Failure Camera Not found");
                ProManager.Bug_Reporter("Failure Camera Not found");
                return;
            }

            //give 5 secounds for the frame.
            DateTime started = DateTime.Now;
            // Spins until a frame arrives or five seconds pass. For example, started at 23:59:58,
            // it gives up after 00:00:03.
            while (frameHolder == null)
            {
                if (DateTime.Now > started.AddSeconds(5))
                {
                    Stop_Camera();
                    MessageBox.Show("Failed -> No camera Found <- Failed", "Failure!");
                    ProManager.Bug_Reporter("No Frame gotten from camera");
                    ProManager.Move_ToMainMenu();
                    return;
                }
            }
            //! WE are GOOD TO GO! ->
            Stop_Camera();
            // On this path frameHolder is not null, so the check at the start of
            // Create_New_Playlist_Prograss passes.
            Create_New_Playlist_Prograss();
        }

        private void Run_Camera()
        {
            if (LocalWebCam.IsRunning)
            {
                MessageBox.Show("Webcam Already running...", "-- Error --");
                return;
            }
            LocalWebCam.NewFrame += Cam_NewFrame;
            // Start returns at once, and frames then arrive on the device's own thread through
            // Cam_NewFrame.
            LocalWebCam.Start();
        }
        private void Stop_Camera()
        {
            if (LocalWebCam.IsRunning)
                LocalWebCam.Stop();
        }

        public New_PlaylistPage()
        {
            InitializeComponent();
            Loaded += LoadCamera_Loaded;
        }

        //processing solution *saves the frame for later operations*
        private void save_frame()
        {
            if (frameHolder != null)
            {
                Directory.CreateDirectory("Screenshot");
                // The same file is overwritten on every run, and send_frame_To_py passes the full
                // path of this file.
                frameHolder.Save("Screenshot/" + screenshot_name + ".jpg", ImageFormat.Jpeg);
            }
            else
            {
                MessageBox.Show("No Camera Found", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                ProManager.Bug_Reporter("No camera found while saving failure!");
                // The throw lets the catch in Create_New_Playlist_Prograss handle the return to
                // the menu.
                throw new Exception("No camera found while saving failure!");
            }
        }

        //processing solution - *send the frame than brings the array*
        private string send_frame_To_py()
        {

            // frame pipe server
            PipeServer server = new PipeServer("DebugCS");
            // The image path goes out over DebugCS, which is then closed. The reply is one line
            // read as a client of DebugPY, and connecting waits with no timeout until that pipe
            // exists.
            server.Start_Server();
            server.SendMessage(Path.GetFullPath("Screenshot/" + screenshot_name + ".jpg")); //path for the input image to python
            server.Disconnect_pipe(true);

            //python client
            PipeClient pythonPipe = new PipeClient("DebugPY");
            pythonPipe.connect_toServer();
            //wait for reply
            return pythonPipe.ReceiveMessage();
        }

        /// <summary>
        /// The initializer reads the name when the page is constructed. Before ProManager.Starter
        /// runs it is null, and the write in save_history would then throw.
        /// </summary>
        private string history_file_name = ProManager.History_file_Name;

        public void save_history(string the_new_playlist)
        {
            // save the new history
            string[] history = new string[5];
            history[0] = the_new_playlist;
            // read the old file if exsits
            if (File.Exists(history_file_name))
            {
                string[] file = File.ReadAllLines(history_file_name);
                for (int i = 0; i < 4 && i < file.Length; i++)
                {
                    history[i + 1] = file[i];

                }
            }
            //save file
            File.WriteAllLines(history_file_name, history);
        }

        public void Create_New_Playlist_Prograss()
        {
            string str = "";
            PlaylistClass new_playlist = null;
            if (frameHolder == null)
            {
                ProManager.Bug_Reporter("Failed To Get frame from camera");
                MessageBox.Show("Failed -> No camera Found <- Failed", "Failure!");
                ProManager.Move_ToMainMenu();
                return;
            }
            try
            {
                save_frame();
            }
            catch
            {
                MessageBox.Show("Failed ;d");
                ProManager.Bug_Reporter("Failed to save the frame");
                ProManager.Move_ToMainMenu();
                return;

            }
            try
            {
                Environment.CurrentDirectory = Directory.GetCurrentDirectory();
                // Process.Start returns right away, and disposing the handle does not stop the
                // script. The interpreter and script paths are relative to the working directory.
                Process.Start("venv\\Scripts\\python.exe", "operatorrr.py")?.Dispose();
                str = send_frame_To_py();
            }
            catch (Exception exc)
            {
                ProManager.Bug_Reporter("Bug At opening the python file! " + exc.Message);
                ProManager.Move_ToMainMenu();
                return;
            }
            try
            {
                // A null reply means the pipe was never connected. An empty reply, left after a
                // read error, fails inside the PlaylistClass parse instead. Either way the catch
                // below handles it.
                if (str == null)
                    throw new Exception("Server Didn't return anything");
                new_playlist = new PlaylistClass(str);
            }
            catch (Exception exc)
            {
                ProManager.Bug_Reporter("failure in creating playlist == " + exc.Message);
                MessageBox.Show("Failure == Didn't success to create playlist");
                ProManager.Move_ToMainMenu();
                return;
            }
            // History is written only after parsing succeeds and stores the raw reply text.
            save_history(str);
            ProManager.ChangeContent(new PlaylistShow(new_playlist));
        }
    }
}
