/*
 * A test window that feeds simulated EXP values to an overlay. Start creates the overlay. Send
 * starts a background loop that reads the text boxes on the UI thread, advances the EXP value,
 * writes it back and passes it to the overlay. Stop and Kill end the loop by setting _RoundFin,
 * and Kill also disposes the overlay. Loops are chained with ContinueWith, so loops started by
 * Send run one after another, and Riza and Town subtract fixed amounts from the shown EXP.
 */
using OpenCvSharp.Internal;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;

namespace 画像認識テスト
{
    /// <summary>
    /// EXPInfoTester.xaml の相互作用ロジック
    /// </summary>
    public partial class EXPInfoTester : Window
    {
        OverlayExpInfo _expinfo;
        /// <summary>
        /// True means no loop should run. The loop checks it once per pass.
        /// </summary>
        bool _RoundFin = true;
        Stopwatch _CalcTime = new Stopwatch();
        Task RoudTask;
        public EXPInfoTester()
        {
            InitializeComponent();
            Start_Click(null, null);
        }

        private void Start_Click(object sender, RoutedEventArgs e)
        {
            if (_expinfo == null )
            {
                _expinfo = new OverlayExpInfo(true);
                _expinfo.Show();
            }
        }

        private void Stop_Click(object sender, RoutedEventArgs e)
        {
            if (_expinfo != null)
            {
                _expinfo.Stop();
                _RoundFin = true;
            }
        }

        private void Kill_Click(object sender, RoutedEventArgs e)
        {
            if (_expinfo != null)
            {
                _RoundFin = true;
                int sleepcnt = 0;
                // Waits up to 100 × 20 ms = 2 s for the loop to reset the stopwatch before
                // disposing.
                while(_CalcTime.ElapsedMilliseconds !=0 && sleepcnt++ < 100)
                {
                    System.Threading.Thread.Sleep(20);
                }
                _expinfo.dispose();
                _expinfo = null;
            }
        }

        private void Send_Click(object sender, RoutedEventArgs e)
        {
            if(_RoundFin && _expinfo != null)
            {
                // The flag is cleared here, so a second Send finds the loop running. A new loop
                // starts once the previous one has ended.
                _RoundFin = false;
                RoudTask = (RoudTask ?? Task.CompletedTask).ContinueWith(_ => roud());
            }
        }

        public void roud()
        {
            var rand = new Random();
            _CalcTime.Restart();
            while (!_RoundFin)
            {
                int timer = 100;
                double exp = 0.0;
                try
                {
                    Application.Current.Dispatcher.Invoke(() => 
                    {
                        int same = 0;
                        int sametime = 0;

                        int.TryParse(Same.Text, out same);
                        int.TryParse(SameDelay.Text, out sametime);
                        double.TryParse(EXP.Text, out exp);

                        // Whole seconds are divided by SameDelay with integer division, so the
                        // factor moves in steps between 0 and 1. For example, 5500 ms with
                        // SameDelay 2 gives (sin(2) + 1) / 2 ≈ 0.95.
                        var sameprocess = Math.Abs((Math.Sin(_CalcTime.ElapsedMilliseconds / 1000 / sametime) + 1) / 2);
                        // Same acts as a percentage chance of skipping the increase, scaled by
                        // that factor. Same 50 with factor 0.95 skips about 47.5% of passes.
                        if (rand.NextDouble() * 100 > same * sameprocess)
                        {
                            double randmax = 0f;
                            double.TryParse(Rand.Text, out randmax);
                            exp += rand.NextDouble() * randmax;
                        }

                        // Wraps at 100, so 99.5 plus 1.0 becomes 0.5.
                        exp %= 100;
                        EXP.Text = exp.ToString("0.0000");

                        // A Delay that does not parse sets timer to 0, not 100.
                        int.TryParse(Delay.Text, out timer);

                    });
                    // Runs on the loop's thread with the value computed inside the Invoke.
                    _expinfo.PutExp(exp);
                }
                catch (Exception)
                {
                }
                // A negative Delay counts as 0.
                System.Threading.Thread.Sleep(Math.Max(timer, 0));
            }
            // A zero reading tells Kill that the loop has ended.
            _CalcTime.Reset();
        }

        private void Riza_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                double exp = 0.0;
                double.TryParse(EXP.Text, out exp);
                exp -= 0.3;
                EXP.Text = exp.ToString("0.0000");
            });
        }

        private void Town_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                double exp = 0.0;
                double.TryParse(EXP.Text, out exp);
                exp -= 3.0;
                EXP.Text = exp.ToString("0.0000");
            });
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing the window stops any loop and disposes the overlay.
            Kill_Click(null, null);
        }
    }
}
