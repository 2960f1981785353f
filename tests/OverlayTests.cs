/*
 * Drives both overlays and checks the label text and colour: OCR readings from another thread and
 * on the test thread, and EXP gain summed across a level-up, a drop and a Stop. CollectionBehavior
 * makes every test in the assembly run one after another.
 */
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace 画像認識テスト.Tests
{
    public class OverlayTests
    {
        [Fact]
        public void OCRReadingFromTheCaptureThreadIsShown()
        {
            using (var overlay = new OverlayOCR(true))
            {
                overlay.Show();
                // With this check on, setting the label from the task's thread would throw, so the
                // test shows that SetOCRResult goes through Invoke.
                Control.CheckForIllegalCrossThreadCalls = true;
                var reading = new OCRReslt(new[] { "120/150", "30/45", "7/9", "12.34%" }, 1234);
                // Invoke blocks the task until the form thread runs the action, so the test thread
                // pumps messages with DoEvents; blocking on the task instead would deadlock.
                var capture = Task.Run(() => overlay.SetOCRResult(reading));
                while (!capture.IsCompleted) Application.DoEvents();
                Assert.Null(capture.Exception);

                // Controls[0] is the label that the Overlay constructor adds.
                Assert.Equal(reading.ToString(), overlay.Controls[0].Text);
            }
        }

        [Fact]
        public void OCRErrorColourAndClearedText()
        {
            using (var overlay = new OverlayOCR(true))
            {
                // The form is never shown and has no handle, so InvokeRequired is false and each
                // call runs directly.
                overlay.SetOCRResult(new OCRReslt(new[] { "1/2", "3/4", "5/6", "7.8%" }));
                overlay.SetError(true);
                Assert.Equal(Color.Red, overlay.Controls[0].ForeColor);

                overlay.SetMessage("", false);
                Assert.Equal("", overlay.Controls[0].Text);
                Assert.Equal(overlay.ForeColor, overlay.Controls[0].ForeColor);
            }
        }

        [Fact]
        public void ExpGainCountsLevelUpsAndDrops()
        {
            using (var overlay = new OverlayExpInfo(true))
            {
                // 99.0 to 99.5 gains 0.5; 99.5 to 0.5 falls by 99, more than 50, so it counts as a
                // level-up of 1.0; 0.5 to 0.2 loses 0.3, totalling 1.2.
                overlay.PutExp(99.0);
                overlay.PutExp(99.5);
                overlay.PutExp(0.5);
                overlay.PutExp(0.2);

                Assert.Contains("Gain 1.2000 %", overlay.Controls[0].Text);
            }
        }

        [Fact]
        public void ExpMeasurementStartsAgainAfterStop()
        {
            using (var overlay = new OverlayExpInfo(true))
            {
                overlay.PutExp(10.0);
                overlay.PutExp(12.0);
                overlay.Stop();
                // After Stop this value starts a new measurement, so the gain is 0, the rate is 0
                // and Left shows "-".
                overlay.PutExp(50.0);

                Assert.Contains("Gain 0.0000 %", overlay.Controls[0].Text);
                Assert.Contains("Left -", overlay.Controls[0].Text);
            }
        }
    }
}
