/*
 * Shows up to five saved playlists as tiles and opens the one clicked. When the page loads,
 * load_History reads lines from ProManager.History_file_Name into the five-slot playlists array.
 * It stops at the first blank line or the first line not starting with a single quote.
 * show_playlists then fills the tiles in order until it meets an empty slot. Each tile uses its
 * first song's picture and name. Clicking tile n calls OpenPlaylist(n-1), which swaps the content
 * for a PlaylistShow of that slot; the new-playlist button asks for confirmation before switching
 * pages.
 */
using GUI_FrontEnd_Ver1.Accessories_Classes;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.IO;
using GUI_FrontEnd_Ver1.WPFPages;

namespace GUI_FrontEnd_Ver1.WPFPages
{
    /// <summary>
    /// Interaction logic for Main_Menu.xaml
    /// </summary>
    public partial class Main_Menu : Page
    {
        /// <summary>
        /// Slots are filled from index 0 upward, so a null marks the end of the loaded entries.
        /// </summary>
        PlaylistClass[] playlists;

        /// <summary>
        /// Puts one hard-coded playlist line in slot 0. It starts with a single quote, as
        /// load_History requires of history lines, and it uses 'None' for songs without a preview,
        /// the value Change_preview_song checks.
        /// </summary>
        public void Debug_tester()
        {
            playlists[0] = new PlaylistClass("'https://open.spotify.com/playlist/60h5tdT6wMZTEyHqjBpv7z'@'happy'@[['Miedo', 'Carolina Gaitán - La Gaita', 'https://i.scdn.co/image/ab67616d0000b273e8db7e536ea9fca856deaccc', 'https://p.scdn.co/mp3-preview/829f66c311ddfb86474251ba61728731c3f8604c?cid=YOUR_SPOTIFY_CLIENT_ID'], ['This Is Me', 'DCappella', 'https://i.scdn.co/image/ab67616d0000b2732dfb1bdaf927cf0bbfe98220', 'None'], ['Good Time', 'Owl City', 'https://i.scdn.co/image/ab67616d0000b273cf5459850259268f98b07f7a', 'None'], ['We Are Monster High', 'Monster High', 'https://i.scdn.co/image/ab67616d0000b273972081b04e730fa7095f85ba', 'https://p.scdn.co/mp3-preview/05fe540d1800f76f915ce1c35ecd3595654e8c48?cid=YOUR_SPOTIFY_CLIENT_ID'], ['Keep the Beat', 'Lin-Manuel Miranda', 'https://i.scdn.co/image/ab67616d0000b2735161c380bfea9322a4ef067f', 'https://p.scdn.co/mp3-preview/9595c1dfc0d808be54becefcd8d168bffcde5484?cid=YOUR_SPOTIFY_CLIENT_ID'], ['Payphone', 'Maroon 5', 'https://i.scdn.co/image/ab67616d0000b273fc8633e22a7dba6aab817bff', 'None'], ['Maneater', 'Nelly Furtado', 'https://i.scdn.co/image/ab67616d0000b273a6f439c8957170652f9410e2', 'None'], ['Do What You Gotta Do', 'Annapantsu', 'https://i.scdn.co/image/ab67616d0000b273755b89c79ac409037b25bc82', 'https://p.scdn.co/mp3-preview/6436cb5e837a2d47f78c51193c88bc037c767fbe?cid=YOUR_SPOTIFY_CLIENT_ID'], ['Oh Na Na', 'Camila Cabello', 'https://i.scdn.co/image/ab67616d0000b273769bf4e2c1a6d53b2d442d43', 'https://p.scdn.co/mp3-preview/e350725963807fc87e95a3523bafdc1466cfbd7b?cid=YOUR_SPOTIFY_CLIENT_ID'], ['Determinate - From \"Lemonade Mouth\"', 'Adam Hicks', 'https://i.scdn.co/image/ab67616d0000b273d9a239d0a67fc31a9b9fff59', 'None']]");
        }

        /// <summary>
        /// Fills the tiles in slot order and returns at the first null slot, so later tiles keep
        /// the look set in XAML; clearing Effect removes that look from each filled tile. Each
        /// loaded playlist is expected to hold at least one song.
        /// </summary>
        public void show_playlists()
        {
            if (playlists[0] == null)
            {
                return;
            }
            BitmapImage BI = new BitmapImage();
            BI.BeginInit();
            // The first song's picture stands for the whole playlist, and the second text line
            // shows that song's name.
            BI.UriSource = new Uri(playlists[0].songs[0].picture_url, UriKind.Absolute);
            BI.EndInit();

            Playlist_One_Icon.Source = BI;
            Playlist_One_Icon.Effect = null;
            Playlist_One_name.Text = playlists[0].playlist_Name;
            Playlist_One_artist.Text = playlists[0].songs[0].name;
            ProManager.Log_Reporter("Loading playlist 0");

            if (playlists[1] == null)
            {
                return;
            }
            BI = new BitmapImage();
            BI.BeginInit();
            BI.UriSource = new Uri(playlists[1].songs[0].picture_url, UriKind.Absolute);
            BI.EndInit();
            Playlist_Two_Icon.Source = BI;
            Playlist_Two_Icon.Effect = null;
            Playlist_two_name.Text = playlists[1].playlist_Name;
            Playlist_two_artist.Text = playlists[1].songs[0].name;
            ProManager.Log_Reporter("Loading playlist 1");

            if (playlists[2] == null)
            {
                return;
            }
            BI = new BitmapImage();
            BI.BeginInit();
            BI.UriSource = new Uri(playlists[2].songs[0].picture_url, UriKind.Absolute);
            BI.EndInit();
            Playlist_three_Icon.Source = BI;
            Playlist_three_Icon.Effect = null;
            Playlist_three_name.Text = playlists[2].playlist_Name;
            Playlist_three_artist.Text = playlists[2].songs[0].name;
            ProManager.Log_Reporter("Loading playlist 2");

            // Example: with three valid history lines, slots 0–2 are shown and this check on slot
            // 3 ends the method.
            if (playlists[3] == null)
            {
                return;
            }
            BI = new BitmapImage();
            BI.BeginInit();
            BI.UriSource = new Uri(playlists[3].songs[0].picture_url, UriKind.Absolute);
            BI.EndInit();
            Playlist_four_Icon.Source = BI;
            Playlist_four_Icon.Effect = null;
            Playlist_four_name.Text = playlists[3].playlist_Name;
            Playlist_four_artist.Text = playlists[3].songs[0].name;
            ProManager.Log_Reporter("Loading playlist 3");

            if (playlists[4] == null)
            {
                return;
            }
            BI = new BitmapImage();
            BI.BeginInit();
            BI.UriSource = new Uri(playlists[4].songs[0].picture_url, UriKind.Absolute);
            BI.EndInit();
            Playlist_five_Icon.Source = BI;
            Playlist_five_Icon.Effect = null;
            Playlist_five_name.Text = playlists[4].playlist_Name;
            Playlist_five_artist.Text = playlists[4].songs[0].name;
            ProManager.Log_Reporter("Loading playlist 4");
        }

        /// <summary>
        /// Takes an index from 0 to 4 from the five handlers below; an empty slot is logged and
        /// ignored.
        /// </summary>
        public void OpenPlaylist(int index)
        {
            ProManager.Log_Reporter("open Playlist Pressed playlist " + index.ToString() + "Exists: "+ ((playlists[index] == null) ? "No" : "Yes"));
            if (playlists[index] == null)
            {
                return;
            }
            ProManager.ChangeContent(new PlaylistShow(playlists[index]));
        }
        /// <summary>
        /// Tile n maps to slot n-1.
        /// </summary>
        public void OpenPlaylist_1(object sender, MouseButtonEventArgs e) { OpenPlaylist(0); }
        public void OpenPlaylist_2(object sender, MouseButtonEventArgs e) { OpenPlaylist(1); }
        public void OpenPlaylist_3(object sender, MouseButtonEventArgs e) { OpenPlaylist(2); }
        public void OpenPlaylist_4(object sender, MouseButtonEventArgs e) { OpenPlaylist(3); }
        public void OpenPlaylist_5(object sender, MouseButtonEventArgs e) { OpenPlaylist(4); }



        /// <summary>
        /// Runs on each Loaded event. Example: lines "'a…", "'b…", "", "'c…" fill slots 0 and 1;
        /// the blank line ends the loop, so the fourth line is never read. A missing file leaves
        /// every tile empty.
        /// </summary>
        public void load_History(object sender, RoutedEventArgs e)
        {
            string[] lines;
            var path = ProManager.History_file_Name;
            if (File.Exists(path))
            {
                lines = File.ReadAllLines(path);
                for (var i = 0; i < 5 && i < lines.Length; i++)
                {
                    // The empty check runs before lines[i][0], so a blank line ends the loop
                    // instead of throwing.
                    if(lines[i] == null || lines[i] == "" || lines[i][0] !='\'')
                    {
                        break;
                    }
                    playlists[i] = new PlaylistClass(lines[i]);
                }
                show_playlists();
            }
        }

        public Main_Menu()
        {
            InitializeComponent();
            // Hooking the handler before the array exists works because Loaded fires only after
            // the constructor has finished.
            this.Loaded += load_History;
            playlists = new PlaylistClass[5];

            ProManager.Log_Reporter("Main Menu Created");

            ProManager.Log_Reporter("Main Menu showing playlists");

        }

        private void New_playlist_button_Click(object sender, MouseButtonEventArgs e)
        {
            // Only OK navigates; Cancel leaves the menu as it is.
            if (MessageBox.Show("U want to create a new playlist?\n(This may take long time)",
                   "Creating new playlist",
                   MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                ProManager.ChangeContent(new New_PlaylistPage());
            }
        }
    }
}
