/*
 * Parses one text line into a playlist URL, a playlist name and an array of Song objects. The
 * constructor splits the line on "@", "[[", "]]" and "], [" into the URL, the name and one chunk
 * per song. create_song splits each chunk on ", " into four quoted fields and strips the first and
 * last character of each.
 */
using GUI_FrontEnd_Ver1.Accessories_Classes;
using System;

namespace GUI_FrontEnd_Ver1.Accessories_Classes
{
    public class PlaylistClass
    {
        public Song[] songs { get; }
        public string playlist_Name { get; }
        public string playlist_url { get; }

        private Song create_song(string song_array)
        {
            string[] ar_splitter = song_array.Split(new string[]{", "},StringSplitOptions.RemoveEmptyEntries);
            // The field order is name, artist, picture URL, preview URL. For example, the chunk
            // 'Hey', 'Band', 'pic', 'prev' splits into four parts, and Substring(1, Length-2)
            // drops the quotes, giving name Hey and preview prev. A chunk with fewer than four
            // parts throws.
            return new Song()
            {
                name = ar_splitter[0].Substring(1, ar_splitter[0].Length-2),
                artist = ar_splitter[1].Substring(1, ar_splitter[1].Length - 2),
                preview_url = ar_splitter[3].Substring(1, ar_splitter[3].Length - 2),
                picture_url = ar_splitter[2].Substring(1, ar_splitter[2].Length - 2)
            };
        }

        public PlaylistClass(string playlist_array)
        {
            try
            {
                string[] the_big_array = playlist_array.Split(
                    new string[] {"@", "[[", "]]", "], ["},StringSplitOptions.RemoveEmptyEntries);
                // getting the playlist name
                playlist_Name = the_big_array[1].Substring(1, the_big_array[1].Length-2);
                // gettnig the playlist url
                playlist_url = the_big_array[0].Substring(1,the_big_array[0].Length-2);

                // Every piece after the first two becomes a song, so input with only a URL and a
                // name gives an empty array, and fewer than two pieces throws when the name is
                // read.
                songs = new Song[the_big_array.Length - 2];
                // congfigre each song
                for (int i = 2; i < the_big_array.Length; i++)
                {
                    songs[i-2] = create_song(the_big_array[i]);
                }
            }
            catch (Exception e)
            {
                throw e;//fail to building the playlist
            }
        }

        public override string ToString()
        {
            string str="";
            for (int i = 0; i < songs.Length; i++)
            {
                str += "Song[" + i.ToString() + "]: " + songs[i].ToString() +"\n";
            }
            return str;

        }
    }
}
