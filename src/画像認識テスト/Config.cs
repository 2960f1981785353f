/*
 * Keeps two overlay positions in static fields and persists them to a text file, one bracketed
 * section per overlay holding posx and posy lines. SaveConfig writes both sections by calling
 * ToString on new instances, which only read the static fields. LoadConfig parses the same layout
 * back into those fields.
 */
using System.IO;
using System.Text;

namespace 画像認識テスト
{
    internal class Config
    {
        public class OverlayOCRConfig
        {
            public static int posx = 300;
            public static int posy = 50;

            public override string ToString()
            {
                var sb = new StringBuilder();
                sb.AppendLine("[OverlayOCRConfig]");
                sb.AppendLine("posx=" + posx);
                sb.AppendLine("posy=" + posy);
                return sb.ToString();
            }
        }

        public class OverlayEXPConfig
        {
            public static int posx = 100;
            public static int posy = 200;

            public override string ToString()
            {
                var sb = new StringBuilder();
                sb.AppendLine("[OverlayEXPConfig]");
                sb.AppendLine("posx=" + posx);
                sb.AppendLine("posy=" + posy);
                return sb.ToString();
            }
        }

        /// <summary>
        /// A relative path, so it resolves against the process's current directory.
        /// </summary>
        private const string ConfigFilePath = @".\config.dat";

        /// <summary>
        /// Reads the places back; a missing file or key leaves the place as it is.
        /// </summary>
        public static void LoadConfig()
        {
            if (!File.Exists(ConfigFilePath)) return;

            string section = "";
            foreach (var line in File.ReadAllLines(ConfigFilePath))
            {
                var pair = line.Split('=');
                int value;
                // Header lines set the section that the following key lines belong to.
                if (line.StartsWith("["))
                {
                    section = line.Trim();
                }
                else if (pair.Length == 2 && int.TryParse(pair[1], out value))
                {
                    // The key is the section plus the trimmed name, so "posx= 120" under
                    // "[OverlayEXPConfig]" sets OverlayEXPConfig.posx to 120. Unknown combinations
                    // match no case.
                    switch (section + pair[0].Trim())
                    {
                        case "[OverlayOCRConfig]posx": OverlayOCRConfig.posx = value; break;
                        case "[OverlayOCRConfig]posy": OverlayOCRConfig.posy = value; break;
                        case "[OverlayEXPConfig]posx": OverlayEXPConfig.posx = value; break;
                        case "[OverlayEXPConfig]posy": OverlayEXPConfig.posy = value; break;
                    }
                }
            }
        }

        public static void SaveConfig()
        {
            // Replaces the whole file, so any other content in it is lost.
            File.WriteAllText(ConfigFilePath, new OverlayOCRConfig().ToString() + new OverlayEXPConfig().ToString());
        }
    }
}
