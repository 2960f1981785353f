/*
 * Checks that Config saves both overlays' positions to config.dat and loads them back, and that
 * loading with no file leaves the positions as they were.
 */
using System.IO;
using Xunit;

namespace 画像認識テスト.Tests
{
    public class ConfigTests
    {
        private const string ConfigFilePath = @".\config.dat";

        [Fact]
        public void SavedPlacesAreLoadedBack()
        {
            Config.OverlayOCRConfig.posx = 11;
            Config.OverlayOCRConfig.posy = 22;
            Config.OverlayEXPConfig.posx = 33;
            Config.OverlayEXPConfig.posy = 44;
            Config.SaveConfig();

            // Zeroing the fields first means the assert can only pass if LoadConfig really
            // restores the saved values.
            Config.OverlayOCRConfig.posx = Config.OverlayOCRConfig.posy = 0;
            Config.OverlayEXPConfig.posx = Config.OverlayEXPConfig.posy = 0;
            Config.LoadConfig();
            File.Delete(ConfigFilePath);

            Assert.Equal(new[] { 11, 22, 33, 44 }, new[] { Config.OverlayOCRConfig.posx, Config.OverlayOCRConfig.posy, Config.OverlayEXPConfig.posx, Config.OverlayEXPConfig.posy });
        }

        [Fact]
        public void MissingFileKeepsThePlaces()
        {
            // With the file removed, LoadConfig has nothing to read, so the two values set next
            // must stay.
            File.Delete(ConfigFilePath);
            Config.OverlayOCRConfig.posx = 300;
            Config.OverlayEXPConfig.posy = 200;
            Config.LoadConfig();

            Assert.Equal(300, Config.OverlayOCRConfig.posx);
            Assert.Equal(200, Config.OverlayEXPConfig.posy);
        }
    }
}
