using System.Text;

namespace 画像認識テスト
{
    internal class Config
    {
        /// <summary>
        /// Positions are static, so every instance shares them.
        /// </summary>
        public class OverlayOCRConfig
        {
            public static int posx = 300;
            public static int posy = 50;

            /// <summary>
            /// Writes only the section header, not posx or posy.
            /// </summary>
            public override string ToString()
            {
                var sb = new StringBuilder();
                sb.AppendLine("[OverlayOCRConfig]");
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
                return sb.ToString();
            }
        }

        /// <summary>
        /// A relative path resolves against the process working directory, not the executable's
        /// folder.
        /// </summary>
        private const string ConfigFilePath = @".\config.dat";

        public static void LoadConfig()
        {

        }

        public static void SaveConfig()
        {

        }
    }
}
