using GUI_FrontEnd_Ver1.Accessories_Classes;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GUI_FrontEnd_Ver1.WPFPages
{
    /// <summary>
    /// Interaction logic for PlaylistShow.xaml
    /// </summary>
    public partial class PlaylistShow : Page
    {
        private string playlist_url;
        public PlaylistShow()
        {
            InitializeComponent();
        }

        //° constructor for new playlist generator
        public PlaylistShow(PlaylistClass playlist) : this()
        {
            for (int i = 0; i < playlist.songs.Length; i++)
            {
                listViewr.Items.Add(playlist.songs[i]);
            }
            if (!playlist.playlist_url.Contains("https://"))
                Play_on_spotify_border.Visibility = Visibility.Hidden;
            playlist_url = playlist.playlist_url;
            Playlist_namebox.Text = playlist.playlist_Name;
        }

        //° preview song activate
        private void listViewr_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The cast holds because only Song objects are added to the list.
            if (listViewr.SelectedItem != null)
                ProManager.Change_menu_preview_song((Song)listViewr.SelectedItem);
        }

        private void Back_to_Menu_Button_Click(object sender, RoutedEventArgs e)
        {
            ProManager.Move_ToMainMenu();
        }

        private void PlayOnSpotify_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only an absolute URI with the https scheme is passed to Process.Start.
            if (Uri.TryCreate(playlist_url, UriKind.Absolute, out Uri uri) && uri.Scheme == Uri.UriSchemeHttps)
                Process.Start(uri.AbsoluteUri);
        }
    }
}
