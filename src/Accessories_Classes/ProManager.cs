/*
 * A static hub the pages share: it appends timestamped lines to log files, holds the single camera
 * in use, swaps the main window's frame content, and runs startup and shutdown. Main_Window must
 * be set before Starter runs, because Starter creates the main menu page once and shows it; later
 * Move_ToMainMenu calls reuse that same instance. Bug_Reporter writes each entry to the bug log
 * and also, tagged as a bug, to the general log.
 */
using GUI_FrontEnd_Ver1.WPFPages;

using AForge.Video.DirectShow;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace GUI_FrontEnd_Ver1.Accessories_Classes
{
    class ProManager
    {
        private static readonly string Logs_file_name = "Logs.dat";
        private static readonly string Bugs_file_name = "Bugs_logs.dat";
        public static string History_file_Name { get; private set; }

        //save the running Camera incase some odd behave
        public static VideoCaptureDevice LocalWebCam { get; private set; } = null;
        // runs function change camera using this proManager camera instead of local
        public static void changeCamera(VideoCaptureDevice newCamera)
        {
            // The old camera is stopped and waited for before its reference is replaced; passing
            // null only releases the current one.
            if (LocalWebCam != null && LocalWebCam.IsRunning)
            {
                LocalWebCam.Stop();
                LocalWebCam.WaitForStop();
            }
            LocalWebCam = newCamera;
        }

        //save the main manu
        private static object main_Menu_handler = null;
        public static MainWindow Main_Window { private get; set; } = null;


        //functions:
        public static void Move_ToMainMenu()
        {
            ChangeContent(main_Menu_handler);
        }

        public static void Bug_Reporter(string data)
        {
            DateTime time = DateTime.Now;

            // Each call opens the file for append, creating it if it is missing, and closes it
            // again. A line holds the date as dd/MM/yyyy and the time as HH:mm:ss inside brackets,
            // then " - " and the text.
            using (StreamWriter sw = System.IO.File.AppendText(Bugs_file_name))
            {
                sw.WriteLine(
                    "[" + String.Format("{0:dd/MM/yyyy}", time) + " " + String.Format("{0:HH:mm:ss}] - ", time) + data
                    );
            }
            using (StreamWriter sw = System.IO.File.AppendText(Logs_file_name))
            {
                sw.WriteLine(
                    "[" + String.Format("{0:dd/MM/yyyy}", time) + " " + String.Format("{0:HH:mm:ss}] [=== Bug ===] - ", time) + data
                    );
            }
        }
        public static void Log_Reporter(string data)
        {
            DateTime time = DateTime.Now;
            using (StreamWriter sw = File.AppendText(Logs_file_name))
            {
                sw.WriteLine(
                    "[" + String.Format("{0:dd/MM/yyyy}", time) + " " + String.Format("{0:HH:mm:ss}] - ", time) + data
                    );
            }
        }

        //change the content of the main window
        public static void ChangeContent(object newContent)
        {
            // Throws NullReferenceException if Main_Window has not been set yet.
            Main_Window.MainUser_Frame.Content = newContent;
            Log_Reporter("Content Changed");
        }

        public static void Starter()
        {
            // !! here are all the commands to run at the program start
            Log_Reporter("\n=============== New Run ===============\n=======================================");
            Bug_Reporter("\n=============== New Run ===============\n=======================================");

            History_file_Name = "History_ply.dat";
            Log_Reporter("Starter Function Activeted!");
            
            // Temp is created here and removed, along with Screenshot, by FinishAll.
            Directory.CreateDirectory("Temp");

            // runs the main menu as a singlton function
            main_Menu_handler = new Main_Menu();
            
            //changing to main manu on page -1
            Move_ToMainMenu();
        }

        //changing the preview song
        public static void Change_menu_preview_song(Song New_song)
        {
            Log_Reporter("Changing Preview song to " + New_song?.ToString());
            Main_Window.Change_preview_song(New_song);
        }

        //runs on the end of Gui -> runs as a singelton at Window_CLosed 
        public static void FinishAll()
        {
            Log_Reporter("Starting finisher Function");
            // Passing null stops the running camera and waits for it before the folders are
            // deleted.
            changeCamera(null);
            Directory.CreateDirectory("Temp");
            Directory.CreateDirectory("Screenshot");
            // Both folders are created just above, so each Delete finds its target. If deleting
            // Temp fails, Screenshot is left in place and the error is only logged.
            try
            {
                Directory.Delete("Temp", true);
                Directory.Delete("Screenshot", true);
            }
            catch (Exception e)
            {
                Bug_Reporter("At deleting temp Folder: " + e.Message);
            }
            Log_Reporter("Shuting down the Gui");
            System.Windows.Application.Current.Shutdown();
        }
    }
}
