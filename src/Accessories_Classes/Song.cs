/*
 * A plain data holder for one track's name, artist, cover picture URL and preview URL, with a
 * multi-line ToString used in logs and playlist listings.
 */
namespace GUI_FrontEnd_Ver1.Accessories_Classes
{
    public class Song
    {
        public string name { get; set; }
        public string artist { get; set; }
        public string picture_url { get; set; }
        public string preview_url { get; set; }
        public override string ToString()
        {
            return $"\nName: {name}\nArtist: {artist}\nPicture: {picture_url}\nPreview: {preview_url}\n";
        }
    }
}
