using System;
using System.Drawing;
using System.Windows.Forms;

namespace 画像認識テスト
{
    /// <summary>
    /// The part OverlayOCR and OverlayExpInfo share. With overlay true it is a borderless, topmost
    /// form whose black background is keyed out; with false, a plain window the user drags.
    /// </summary>
    public class Overlay : Form
    {
        protected Label _Label = new Label();

        public Overlay(bool overlay)
        {
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(240, 110);
            _Label.Dock = DockStyle.Fill;
            _Label.Font = new Font(FontFamily.GenericMonospace, 11, FontStyle.Bold);
            Controls.Add(_Label);
            if (overlay)
            {
                FormBorderStyle = FormBorderStyle.None;
                TopMost = true;
                ShowInTaskbar = false;
                BackColor = TransparencyKey = Color.Black;
                ForeColor = Color.White;
            }
        }

        public void SetPosition(int x, int y)
        {
            Location = new Point(x, y);
        }

        public void dispose()
        {
            Close();
            Dispose();
        }

        /// <summary>
        /// Callers on the capture or test threads are handed to the form's own thread.
        /// </summary>
        protected void OnFormThread(Action action)
        {
            if (InvokeRequired) Invoke(action); else action();
        }
    }
}
