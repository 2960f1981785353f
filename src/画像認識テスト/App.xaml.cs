/*
 * At startup, loads the saved settings first, then shows the main window modally, 30 pixels from
 * the primary screen's top and right edges.
 */
using Microsoft.Win32;
using System.Windows;

namespace 画像認識テスト
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Config.LoadConfig();
            var window = new MainWindow();

            window.Top = 30;
            window.Left = SystemParameters.PrimaryScreenWidth - window.Width - 30;
            window.ShowDialog();
        }
    }
}
