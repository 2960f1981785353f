/*
 * Puts an OCR reading or any message into the shared label, painting it red for an error and in
 * the form's own foreground colour otherwise.
 */
using System.Drawing;

namespace 画像認識テスト
{
    /// <summary>
    /// Shows the last reading, in red while the reads fail.
    /// </summary>
    public class OverlayOCR : Overlay
    {
        public OverlayOCR(bool overlay) : base(overlay) { }

        public void SetOCRResult(OCRReslt ocrReslt)
        {
            SetMessage(ocrReslt.ToString(), false);
        }

        public void SetError(bool error)
        {
            OnFormThread(() => _Label.ForeColor = error ? Color.Red : ForeColor);
        }

        public void SetMessage(string message, bool error)
        {
            OnFormThread(() =>
            {
                _Label.Text = message;
                // This call already runs on the form thread, so its own OnFormThread runs the
                // action directly.
                SetError(error);
            });
        }
    }
}
