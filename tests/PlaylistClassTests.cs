/*
 * Checks that PlaylistClass turns one backend reply line into a playlist. The reply holds a quoted
 * URL, then '@', then a quoted name, then '@', then a bracketed list of four-field song entries.
 * It also checks that a reply missing its parts makes the constructor throw.
 */
using System;
using GUI_FrontEnd_Ver1.Accessories_Classes;
using Xunit;

namespace GUI_FrontEnd_Ver1.Tests
{
    public class PlaylistClassTests
    {
        [Fact]
        public void Backend_reply_parses_into_the_playlist_the_pages_show()
        {
            // One line as the backend writes it on DebugPY and History_ply.dat keeps it.
            var playlist = new PlaylistClass(
                "'https://open.example/playlist/7'@'happy'@[['Miedo', 'Carolina Gaitán - La Gaita', 'https://img.example/a.jpg', 'https://clip.example/a.mp3'], " +
                "[\"Don't Stop\", 'Fleetwood Mac', 'https://img.example/b.jpg', 'None'], ['Payphone', 'Maroon 5', 'file:///C:/covers/c.jpg', 'None']]");

            Assert.Equal("happy", playlist.playlist_Name);
            Assert.Equal("https://open.example/playlist/7", playlist.playlist_url);
            // Three songs, one for each inner bracketed list.
            Assert.Equal(3, playlist.songs.Length);
            Assert.Equal("Miedo", playlist.songs[0].name);
            Assert.Equal("Carolina Gaitán - La Gaita", playlist.songs[0].artist);
            Assert.Equal("https://img.example/a.jpg", playlist.songs[0].picture_url);
            Assert.Equal("https://clip.example/a.mp3", playlist.songs[0].preview_url);
            // The double-quoted name must keep its apostrophe, so a single quote inside it cannot
            // end the field.
            Assert.Equal("Don't Stop", playlist.songs[1].name);
            // The literal text None stays as it is, not null or empty.
            Assert.Equal("None", playlist.songs[1].preview_url);
            Assert.Equal("Payphone", playlist.songs[2].name);
            Assert.Equal("Maroon 5", playlist.songs[2].artist);
            // A file URL passes through unchanged as the picture.
            Assert.Equal("file:///C:/covers/c.jpg", playlist.songs[2].picture_url);
        }

        [Theory]
        [InlineData("")] // an empty reply: no URL or name
        [InlineData("'None'@'sad'@[['Song', 'Artist']]")] // a song without its picture and preview
        public void Reply_it_cannot_take_throws(string reply)
        {
            // Any exception type passes, so this fixes only that parsing fails, not which error it
            // raises.
            Assert.ThrowsAny<Exception>(() => new PlaylistClass(reply));
        }
    }
}
