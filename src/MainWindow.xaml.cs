/*
 * Previews one song at a time in the app's main window. Change_preview_song caches the clip under
 * Temp, plays it through the shared MediaPlayer, and shows the cover art and text. A one-second
 * DispatcherTimer copies the player's position into the slider and time label while mediaRunning
 * is set. Media_Ended and PlayPausePreview flip that flag and the button glyph. The constructor
 * registers the window with ProManager and loads the config; if loading fails it writes an empty
 * Config.json and calls the exit handler. ProManager.Starter runs last in either case.
 */
using GUI_FrontEnd_Ver1.Accessories_Classes;
using GUI_FrontEnd_Ver1.WPFPages;
using System;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace GUI_FrontEnd_Ver1
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// One player is shared by the preview, the ticker and the play/pause handler.
        /// </summary>
        MediaPlayer mediaPlayer = new MediaPlayer();
        /// <summary>
        /// The glyph shows the player's state: PauseIcon while a clip runs, PlayingIcon while it is
        /// stopped.
        /// </summary>
        const string PauseIcon = "⬛";
        const string PlayingIcon = "▶";
        Song curr_previewSong;
        DispatcherTimer timer;
        /// <summary>
        /// Set only after a clip has been opened and started; the ticker reads the player only
        /// while it is true.
        /// </summary>
        private bool mediaRunning = false;

        public MainWindow()
        {
            InitializeComponent();
            // Stored on ProManager before Starter runs at the end of the constructor.
            ProManager.Main_Window = this;
            // timer
            timer = new DispatcherTimer();
            // One-second ticks set how often the slider and the mm:ss label move.
            timer.Interval = TimeSpan.FromSeconds(1);
            timer.Tick += ticker_preview;
            timer.Start();
            // Media_Ended rewinds the clip and resets the flag and glyph when playback finishes.
            mediaPlayer.MediaEnded += Media_Ended;
            // check config file
            if (!Config_class.Load_configClass())
            {
                // The stream File.Create returns is closed so the new empty file is not left locked.
                File.Create("Config.json").Dispose();
                // The exit handler is called directly here, stopping the player and calling
                // ProManager.FinishAll; the constructor still goes on to ProManager.Starter
                // afterwards.
                MessageBox.Show("Config File Created Reopen it please");
                this.ExitButton_Click(this, new RoutedEventArgs());
            }

            ProManager.Starter();
        }

        /// <summary>
        /// Also called by the constructor with a blank RoutedEventArgs when the config fails to
        /// load.
        /// </summary>
        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            mediaPlayer.Stop();
            ProManager.FinishAll();
        }

        private void MinimizeButton_Click(object sender, RoutedEventArgs e) => WindowState = WindowState.Minimized;

        /// <summary>
        /// Stops the old clip first. Unless preview_url is "None", it reuses or downloads
        /// Temp/&lt;name&gt;&lt;hash&gt;.mp3 and plays it; a failure there hides the play button
        /// and shows No_preview. Cover art and text are set in every case, and image errors are
        /// only reported.
        /// </summary>
        public void Change_preview_song(Song New_song)
        {
            // stoping previous
            curr_previewSong = New_song;
            var clipFileName = curr_previewSong.name;
            mediaPlayer.Stop();

            //adjusting song names file names
            if (clipFileName.Length > 11)
            {
                // Example: "Hello Goodbye World" (19 chars) is cut to "Hello Goodb", and the 8 hex
                // digits of the URL hash are appended next; names of 11 chars or fewer are kept
                // whole.
                clipFileName = clipFileName.Substring(0, 11);
            }
            // Names can share their start, so the preview address tells the cached clips apart.
            clipFileName += curr_previewSong.preview_url.GetHashCode().ToString("X8");

            //music part
            if (curr_previewSong.preview_url != "None")
            {
                try
                {
                    WebClient client = new WebClient();
                    // A clip already in the cache is reused, so the same cache name is downloaded
                    // only while its file is absent.
                    if (!File.Exists("Temp/" + clipFileName + ".mp3"))
                    {
                        client.DownloadFile(new Uri(curr_previewSong.preview_url), "Temp/" + clipFileName + ".mp3");
                    }
                    client.Dispose();
                    mediaPlayer.Open(new Uri(@"file://" + Path.GetFullPath(@"Temp/" + clipFileName + ".mp3")));
                    mediaPlayer.Play();
                    PlayButtonPreview.Visibility = Visibility.Visible;
                    No_preview.Visibility = Visibility.Hidden;
                    // Set after Play, so the next tick starts reading the position.
                    mediaRunning = true;
                }
                catch (Exception e1)
                {
                    ProManager.Bug_Reporter("Error in download preview song = " + e1.Message);
                    PlayButtonPreview.Visibility = Visibility.Hidden;
                    mediaRunning = false;
                    No_preview.Visibility = Visibility.Visible;
                }
            }
            else
            {
                PlayButtonPreview.Visibility = Visibility.Hidden;
                mediaRunning = false;
                No_preview.Visibility = Visibility.Visible;
            }

            //image part
            try
            {
                BitmapImage bmp = new BitmapImage();
                bmp.BeginInit();
                // UriKind.Absolute makes a relative or malformed picture_url throw here; the catch
                // then leaves the previous song's art on screen.
                bmp.UriSource = new Uri(curr_previewSong.picture_url, UriKind.Absolute);
                bmp.EndInit();
                big_preview_image.Source = bmp;
            }
            catch (Exception e1)
            {
                ProManager.Bug_Reporter("Error in showing image preview = " + e1.Message);
            }

            //text parts
            preview_artist.Text = curr_previewSong.artist;
            preview_Song_name.Text = curr_previewSong.name;
        }

        /// <summary>
        /// Runs every second on the UI thread. While mediaRunning is set it syncs the slider and
        /// label; otherwise it only resets the glyph to PlayingIcon.
        /// </summary>
        private void ticker_preview(object sender, EventArgs e)
        {
            if (mediaRunning)
            {
                var updated = false;
                try
                {
                    // NaturalDuration throws until the media has opened, so the first ticks after
                    // opening fall into the catch; updated stays false and the icon is left alone.
                    preview_slider.Maximum = mediaPlayer.NaturalDuration.TimeSpan.TotalSeconds;
                    preview_slider.Value = mediaPlayer.Position.TotalSeconds;
                    // Example: 12.4 s into a 30 s clip, the label reads "00:12 / 00:30"; the colon
                    // is escaped because TimeSpan formats treat it as a literal only when escaped.
                    Preview_Time.Text = string.Format("{0} / {1}", mediaPlayer.Position.ToString(@"mm\:ss"), mediaPlayer.NaturalDuration.TimeSpan.ToString(@"mm\:ss"));
                    updated = true;
                }
                catch (Exception e1)
                {
                    // The full exception is logged on every failing tick, including the ticks that
                    // run before the media opens.
                    ProManager.Bug_Reporter("Bug while at ticker_Preview == " + e1.ToString());
                }
                if (updated)
                {
                    // An exact match with the duration marks the end; otherwise Media_Ended clears
                    // mediaRunning when the clip ends.
                    if (mediaPlayer.Position == mediaPlayer.NaturalDuration.TimeSpan)
                    {
                        mediaRunning = false;
                    }
                    else
                    {
                        PlayButtonPreview.Text = PauseIcon;
                    }
                }
            }
            else
            {
                PlayButtonPreview.Text = PlayingIcon;
            }
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is only valid while the left button is down, hence the check.
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();     
        }

        private void Media_Ended(object sender, EventArgs e)
        {
            // Rewinds so a later Play from PlayPausePreview starts at the beginning.
            mediaPlayer.Position = TimeSpan.Zero;
            mediaRunning = false;
            PlayButtonPreview.Text = PlayingIcon;
        }

        /// <summary>
        /// Does nothing until an opened clip reports audio. Stop, not Pause, is used, so the next
        /// Play restarts the clip from the beginning.
        /// </summary>
        private void PlayPausePreview(object sender, MouseButtonEventArgs e)
        {
            if (mediaPlayer.HasAudio)
            {
                if (!mediaRunning)
                {
                    mediaPlayer.Play();
                    mediaRunning = true;
                    PlayButtonPreview.Text = PauseIcon;
                }
                else
                {
                    mediaPlayer.Stop();
                    mediaRunning = false;
                    PlayButtonPreview.Text = PlayingIcon;
                }
            }
        }
    }
}
