/*
 * Defines the settings record, whose ToString gives a four-line summary, and a static holder that
 * exposes one shared settings instance and checks whether Config.json exists.
 */
using System.Diagnostics.Eventing.Reader;
using System.IO;

namespace GUI_FrontEnd_Ver1.Accessories_Classes
{
    public class config_settings
    {
        public string def_camera { get; set; }
        public int songs_in_playlist { get; set; }
        public string name { get; set; }
        public double Version { get; set; }
        public override string ToString()
        {
            return $"Defualt camera {def_camera}\nSongs limit: {songs_in_playlist}\nUsername: {name}\nVersion{Version}";
        }
    }

    public static class Config_class
    {
        public static config_settings settings;
        public static bool Load_configClass()
        {
            // The relative name resolves against the process working directory, and the result
            // only reports whether the file is there.
            if (!File.Exists("Config.json"))
                return false;
            return true;
        }
    }
}
