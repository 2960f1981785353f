/*
 * Captures the primary screen, or reads a dropped image file, and finds a dark panel at least 1.5
 * times wider than it is tall using OpenCV. It then reads the panel's digit, '/', '%' and '.' text
 * with Tesseract and passes accepted results to the OCR and EXP overlays. A background loop
 * started by the constructor sleeps _Timer ms, then runs one capture round under _RoundLock;
 * Stop_Click ends the loop and Start_Click chains a new one. Once a panel is read, its rectangle
 * is kept in _ScreenShotRect, and later rounds capture only that area and go straight to Ocr2. A
 * failure sets Left to -1, so the next round searches the whole screen again through Solve and
 * ocr. Intermediate images are shown through six bindable Image properties filled by
 * setTargetImage.
 */
using OpenCvSharp;
using OpenCvSharp.Extensions;
using OpenCvSharp.WpfExtensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Tesseract;
using Window = System.Windows.Window;
using Rect = OpenCvSharp.Rect;
using Size = OpenCvSharp.Size;
using Point = OpenCvSharp.Point;

namespace 画像認識テスト
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window, INotifyPropertyChanged
    {
        private BitmapSource _Image1;
        private BitmapSource _Image2;
        private BitmapSource _Image3;
        private BitmapSource _Image4;
        private BitmapSource _Image5;
        private BitmapSource _Image6;

        /// <summary>
        /// Each ImageN setter raises PropertyChanged with its own name through CallerMemberName, so
        /// bindings on the window refresh; setTargetImage(int) assigns them on the UI thread.
        /// </summary>
        public BitmapSource Image1 {
            get { return _Image1; }
            set { _Image1 = value; OnPropertyChanged(); }
        }
        public BitmapSource Image2 {
            get { return _Image2; }
            set { _Image2 = value; OnPropertyChanged(); }
        }
        public BitmapSource Image3 {
            get { return _Image3; }
            set { _Image3 = value; OnPropertyChanged(); }
        }
        public BitmapSource Image4 {
            get { return _Image4; }
            set { _Image4 = value; OnPropertyChanged(); }
        }
        public BitmapSource Image5 {
            get { return _Image5; }
            set { _Image5 = value; OnPropertyChanged(); }
        }
        public BitmapSource Image6 {
            get { return _Image6; }
            set { _Image6 = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Current BGR frame: written by scrennShot and readTargetImage, read by Solve and Ocr2,
        /// and drawn on with blue and red candidate rectangles by ocr.
        /// </summary>
        private Mat _srcMat = new Mat();
        
        private string target = "";
        
        /// <summary>
        /// Mask from the latest Solve; the previous mask is disposed when it is replaced.
        /// </summary>
        private Mat _thresholdMat;

        /// <summary>
        /// Restarted before a read in Solve or scrennShot and stopped in every OCR3 call, so the
        /// time in an OCRReslt runs from that restart to the accepting Tesseract pass.
        /// </summary>
        private Stopwatch stopwatch = new Stopwatch();
        /// <summary>
        /// Threshold Ocr2 tries first; it keeps the last value that produced a result and goes back
        /// to 140 after a full sweep fails.
        /// </summary>
        private int _PrevOCRThres = 140;

        /// <summary>
        /// Tesseract data folder under the working directory; OCR3 builds a new engine from it with
        /// language eng on every call.
        /// </summary>
        private readonly string _OCRLangPath = Directory.GetCurrentDirectory()+ "\\OCRData";
        private readonly string _OCRLangStr = "eng";
        /// <summary>
        /// Delay in ms before each capture; roud reads it again on every iteration.
        /// </summary>
        private int _Timer = 300;

        private OverlayOCR _OverlayOCR;
        private OverlayExpInfo _OverlayExpInfo;

        /// <summary>
        /// Last accepted candidate; null means no panel is locked, which also makes Solve blur its
        /// input.
        /// </summary>
        private MatInfo _PrevMat;
        /// <summary>
        /// Panel region in full-capture pixel coordinates; a Left below 0 means the next capture
        /// covers the whole primary screen.
        /// </summary>
        private Rect _ScreenShotRect;

        /// <summary>
        /// Consecutive failed rounds; when it exceeds _OverRayValidErrorCount (40), each further
        /// failure also clears the OCR overlay message.
        /// </summary>
        private int _ErrorCount = 0;
        private int _OverRayValidErrorCount = 40;

        /// <summary>
        /// Success delay, copied from the initial _Timer (300 ms) so the failure delays of 2000 and
        /// 100 ms can be undone.
        /// </summary>
        private int _DefTimer;

        private bool _RoundFin;
        private Task _RoudTask;
        /// <summary>
        /// Serialises loop rounds and dropped-file rounds, since both write _srcMat, _PrevMat,
        /// _ScreenShotRect and _Timer.
        /// </summary>
        private readonly object _RoundLock = new object();

        public MainWindow()
        {
            InitializeComponent();
            EnableDragDrop(this);
            // Lets the XAML bind directly to Image1 through Image6 on this window.
            this.DataContext = this;
            _DefTimer= _Timer;

            _OverlayOCR = new OverlayOCR(true);
            _OverlayOCR.Show();
            _OverlayOCR.SetPosition(Config.OverlayOCRConfig.posx, Config.OverlayOCRConfig.posy);

            _OverlayExpInfo = new OverlayExpInfo(true);
            _OverlayExpInfo.Show();
            _OverlayExpInfo.SetPosition(Config.OverlayEXPConfig.posx, Config.OverlayEXPConfig.posy);

            // The loop runs on a task thread, so every UI update from a round goes through a
            // Dispatcher.
            _RoudTask = Task.Factory.StartNew(() => {
                roud();
            });
        }

        void EnableDragDrop(Control control)
        {
            // Drop先にする
            control.AllowDrop = true;

            // DragEnter, DragOver, Drop のイベントで制御する。
            control.PreviewDragOver += (s, e) =>
            {
                e.Effects = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
                e.Handled = true; // ここで処理を止める
            };
            control.PreviewDrop += (s, e) =>
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    var files = (string[])e.Data.GetData(DataFormats.FileDrop);
                    // Only the first dropped file is used. It is read off the UI thread, between two
                    // capture rounds; a file that is not an image reads as an empty mat and fails.
                    target = files[0];
                    Task.Factory.StartNew(() => InRound(() => readTargetImage(files[0])));
                }
            };
        }

        [DllImport("user32.Dll")]
        private static extern int GetWindowRect(IntPtr hWnd, out ssRect rect);
        private struct ssRect
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// The delay comes before each capture. _Timer changes between rounds: _DefTimer after
        /// success, and 2000 or 100 ms after a failure. The loop only checks _RoundFin after a
        /// sleep and capture finish. A round that throws shows the error in the OCR overlay.
        /// </summary>
        public void roud()
        {
            while (!_RoundFin)
            {
                // Sleeping first means the first capture happens _Timer ms after start, and each
                // failure delay applies to the very next round.
                Thread.Sleep(_Timer);
                InRound(scrennShot);
            }
        }

        /// <summary>
        /// Runs one round at a time on the shared mats; a failure is shown in the OCR overlay.
        /// </summary>
        private void InRound(Action round)
        {
            try
            {
                // The whole round, including its Tesseract passes, holds the lock, so a dropped
                // file waits for the current capture round to finish.
                lock (_RoundLock) { round(); }
            }
            catch (Exception e)
            {
                // The exception text goes to the OCR overlay instead of ending the loop, so the
                // next round still runs.
                _OverlayOCR.SetMessage(e.Message, true);
            }
        }

        public void readTargetImage(string imagePath)
        {
            // The new mat replaces _srcMat; ImRead gives an empty mat for an unreadable file,
            // which makes the later colour conversion throw into InRound.
            _srcMat = Cv2.ImRead(imagePath, ImreadModes.Color);
            Solve();
        }

        public void Solve()
        {
            stopwatch.Restart();
            Mat srcMat = new Mat();
            Mat clone = new Mat();
            // srcMat is empty at this point; the same mat then receives the InRange mask below.
            _srcMat.CopyTo(clone, srcMat);

            double threth = 70;
            var lowerDark = new Scalar(0, 0, 0); // [0-180, 0-255, 0-255] の場合
            // With OpenCV's HSV ranges (H 0-180, S and V 0-255), any pixel with value at most 70
            // becomes 255 in the mask, whatever its hue and saturation.
            var upperDark = new Scalar(180, 255, threth);

            int blurSize = 13;
            // The 13x13 blur is applied only while no panel is locked; a dropped file read while
            // _PrevMat is set skips it.
            if (_PrevMat == null) { Cv2.GaussianBlur(clone, clone, new Size(blurSize, blurSize), 0, 0, BorderTypes.Reflect101); }
            

            Mat hsvMat = new Mat();
            Cv2.CvtColor(clone, hsvMat, ColorConversionCodes.BGR2HSV);

            Cv2.InRange(hsvMat, lowerDark, upperDark, srcMat);
            clone.Dispose();
            hsvMat.Dispose();

            var rect = new OpenCvSharp.Rect(0, 0, srcMat.Width, srcMat.Height);
            // A 20-px black frame over the mask edges keeps dark areas touching the border from
            // joining into one screen-sized contour.
            Cv2.Rectangle(srcMat, rect, Scalar.Black, 20);

            setTargetImage(2, srcMat);

            _thresholdMat?.Dispose();
            // _thresholdMat takes ownership of srcMat; ocr below uses the same instance.
            _thresholdMat = srcMat;
            ocr(srcMat);
        }

        public void ocr(Mat thresholdMat)
        {
            List<MatInfo> matInfos = new List<MatInfo>();

            // Crops come from this copy, taken before any rectangles are drawn, so candidate
            // images carry no blue or red lines.
            Mat matOrg = _srcMat.Clone();

            thresholdMat.FindContours(
            out Point[][] contours,
            out HierarchyIndex[] hierarchyIndexes,
            mode: RetrievalModes.List,
            method: ContourApproximationModes.ApproxSimple);


            foreach (var contour in contours)
            {
                //面積が小さいやつは対象としない
                var area = Cv2.ContourArea(contour);
                if (area <= 1000 || area >= 200000)
                {
                    continue;
                }

                double contour_len = Cv2.ArcLength(contour, true);
                // With epsilon at 22% of the perimeter the outline collapses to a few points, and
                // its bounding box stands in for the panel.
                Point[] contour_approx = Cv2.ApproxPolyDP(contour, 0.22 * contour_len, true);

                var bound = Cv2.BoundingRect(contour_approx);
                var rectBounds = new Rect(bound.TopLeft, new Size(bound.Width, bound.Height));

                

                // Blue marks every contour that passes the area test, including ones the size
                // tests reject next.
                Cv2.Rectangle(_srcMat, rectBounds, color: OpenCvSharp.Scalar.Blue, thickness: 2);

                // Sizes must be 51-249 px high and 51-599 px wide, and width at least 1.5 times
                // height: a 60x100 box passes (90 ≤ 100), an 80x100 box fails (120 > 100).
                if (rectBounds.Height <= 50 || rectBounds.Width <= 50) { continue; }
                if (rectBounds.Height >= 250 || rectBounds.Width >= 600) { continue; }

                if (rectBounds.Height * 1.5 > rectBounds.Width) { continue; }

                // Each accepted candidate keeps its crop and its rectangle, so a successful read
                // can lock that rectangle for later captures.
                matInfos.Add(new MatInfo() { mat = matOrg.Clone(rectBounds), rect = rectBounds });
                Cv2.Rectangle(_srcMat, rectBounds, color: OpenCvSharp.Scalar.Red, thickness: 4);
            }

            matOrg.Dispose();
            setTargetImage(1,_srcMat);

            // Largest candidates are tried first and the first one Ocr2 accepts ends the method,
            // so smaller ones are never read.
            foreach (var matInfo in matInfos.OrderByDescending(__=>__.mat.Height* __.mat.Width))
            {
                OCRReslt ocrReslt = Ocr2(matInfo.mat);

                if (ocrReslt != null)
                {
                    // The region is stored only when no panel was locked before this read.
                    if (_PrevMat == null)
                    {
                        _ScreenShotRect = matInfo.rect;
                    }

                    _PrevMat = matInfo;
                    _OverlayOCR.SetOCRResult(ocrReslt);
                    // Success restores the normal delay and the failure count, and passes the
                    // fourth-line value to the EXP overlay.
                    _Timer = _DefTimer;
                    _ErrorCount = 0;

                    _OverlayExpInfo.PutExp(ocrReslt.EXP);
                    return;
                }
            }

            // No candidate was read, so the lock is dropped and the next capture covers the whole
            // screen after a 2000 ms wait.
            _PrevMat = null;
            _ScreenShotRect.Left = -1;
            if (_ErrorCount > _OverRayValidErrorCount)
            {
                _OverlayOCR.SetMessage("", false);
            }
            _OverlayOCR.SetError(true);
            
            _ErrorCount++;
            _Timer = 2000;
            // Slots 3 to 6 are cleared so no image from an earlier read stays on show.
            setTargetImage(3);
            setTargetImage(4);
            setTargetImage(5);
            setTargetImage(6);
        }


        public OCRReslt Ocr2(Mat mat)
        {
            if (mat.Width== 0 || mat.Height == 0)
            {
                return null;
            }

            double scale = 2;
            // Only the right half is read: for a 300-px-wide crop the rectangle starts at x 150
            // and is 150 wide, and the 2x resize then makes it 300 wide.
            Rect rect = new Rect(mat.Width / 2, 0, mat.Width / 2, mat.Height);
            mat = mat.Clone(rect);
            Cv2.Resize(mat, mat, new OpenCvSharp.Size(mat.Width * scale, mat.Height * scale));

            Mat drawedMat = new Mat();

            Mat inRangMat = new Mat();

            Mat tempTartetMat;

            Cv2.CvtColor(mat, drawedMat, ColorConversionCodes.BGR2HSV);

            Scalar lower = new Scalar(0, 3, 0); // [0-180, 0-255, 0-255] の場合
            Scalar upper = new Scalar(360, 255, 255);
            // InRange marks pixels with saturation 3 or more; inverting leaves only near-grey
            // pixels (white, grey, black) set.
            Cv2.InRange(drawedMat, lower, upper, inRangMat);

            Cv2.BitwiseNot(inRangMat, inRangMat);

            // Coloured pixels become black in tempTartetMat, so the threshold below treats them as
            // background.
            mat.CopyTo(tempTartetMat = new Mat(), inRangMat);
            drawedMat.Dispose();
            inRangMat.Dispose();

            setTargetImage(3, mat);
            
            mat.CvtColor(ColorConversionCodes.BGR2GRAY);

            // One pass at the remembered threshold first; only if that fails does the sweep run.
            var tempOCRReslt = OCR3(tempTartetMat, _PrevOCRThres);
            if (tempOCRReslt != null)
            {
                return tempOCRReslt;
            }

            // Sweep from 130 to 149, up to 20 more Tesseract passes 20 ms apart; a hit leaves
            // _PrevOCRThres at the value that worked.
            _PrevOCRThres = 130;
            while(_PrevOCRThres < 150)
            {
                Thread.Sleep(20);

                tempOCRReslt = OCR3(tempTartetMat, _PrevOCRThres);
                if (tempOCRReslt != null)
                {
                    return tempOCRReslt;
                }
                _PrevOCRThres += 1;
            }

            _PrevOCRThres = 140;

            return null;
        }

        public OCRReslt OCR3(Mat dst, int thres) {
            // BinaryInv makes pixels above thres 0 and the rest 255, so bright text turns black on
            // a white ground for Tesseract.
            Mat binTempMat = dst.Threshold(thres, 255, ThresholdTypes.BinaryInv);
            setTargetImage(5, binTempMat);

            List<string> temp = new List<string>();

            using (TesseractEngine engine = new TesseractEngine(_OCRLangPath, _OCRLangStr))
            {
                // Restricts recognition to digits and '.', '%' and '/'.
                engine.SetVariable("tessedit_char_whitelist", ".1234567890%/");
                using (var bitmap = BitmapConverter.ToBitmap(binTempMat))
                using (var pix = PixConverter.ToPix(bitmap))
                using (Tesseract.Page page = engine.Process(pix))
                {
                    // Blank lines are dropped so the index of each remaining line is its row in
                    // the panel.
                    temp.AddRange(page.GetText().Split('\n').Where(__ => __.Trim().Length > 0));
                }
            }
            binTempMat.Dispose();

            stopwatch.Stop();

            //5/5と認識して5/55になるパータンあり
            if (temp.Count == 4)
            {
                // Only the first three of exactly four lines are checked: "12712" has odd length 5
                // and middle '7', both halves read "12", so it becomes "12/12".
                for(int i = 0; i < 3; i++)
                {
                    string str = temp[i];
                    int len = temp[i].Length;
                    if (str.Length % 2 == 1 && str[len / 2] != '/')
                    {
                        string half1 = str.Substring(0, len / 2);
                        string half2 = str.Substring(len / 2 + 1, len / 2);

                        if (half1 == half2)
                        {
                            temp[i] = string.Format("{0}/{1}", half1, half2);
                        }
                    }
                }
            }

            //どっかで検出できてたらもう抜けていいです
            if (temp.Any(__ => __.Any(c => c == '%')) &&
            temp.Count(__ => __.Any(c => c == '/')) == 3 &&
            temp.Count > 3 &&
            temp[3].Any(c => c == '.'))
            {
                // Accepted only with more than three lines, exactly three containing '/', any line
                // containing '%', and a '.' in the fourth line; anything else returns null so Ocr2
                // keeps sweeping.
                return new OCRReslt(temp.ToArray(), stopwatch.ElapsedMilliseconds);
            }

            return null;

        }

        public void setTargetImage(System.Windows.Controls.Image control, Mat mat)
        {
            if (control == null || mat == null)
            {
                return;
            }
            // Invoke waits until the UI thread has converted the mat, so the caller can dispose it
            // afterwards.
            control.Dispatcher.Invoke(() => control.Source = mat.ToBitmapSource());
        }

        public void setTargetImage(int i, Mat mat = null)
        {
            // A null mat clears the slot; numbers outside 1-6 change nothing. In this window slot
            // 1 shows the annotated frame, 2 the dark mask, 3 the scaled right half and 5 the
            // binary image.
            Application.Current.Dispatcher.Invoke(() =>
            {
                BitmapSource bitmapSource = null;
                if (mat != null)
                {
                    bitmapSource = mat.ToBitmapSource();
                }

                switch (i)
                {
                    case 1:
                        {
                            this.Image1 = bitmapSource;
                            break;
                        }
                    case 2:
                        {
                            this.Image2 = bitmapSource;
                            break;
                        }
                    case 3:
                        {
                            this.Image3 = bitmapSource;
                            break;
                        }
                    case 4:
                        {
                            this.Image4 = bitmapSource;
                            break;
                        }
                    case 5:
                        {
                            this.Image5 = bitmapSource;
                            break;
                        }
                    case 6:
                        {
                            this.Image6 = bitmapSource;
                            break;
                        }
                }
            });
        }

        public void setTargetImage(System.Windows.Controls.Image control, string imagePath)
        {
            if (control == null || imagePath == null || !File.Exists(imagePath))
            {
                return;
            }

            // The file is copied into memory so its handle closes before the BitmapImage decodes
            // from the stream.
            var ms = new System.IO.MemoryStream();

            using (var fs = new System.IO.FileStream(imagePath,FileMode.Open))
            {
                fs.CopyTo(ms);
            }

            ms.Seek(0, SeekOrigin.Begin);
            var bmp = new BitmapImage();
            bmp.BeginInit();
            bmp.StreamSource = ms;
            bmp.EndInit();

            control.Dispatcher.Invoke(() =>
            {
                control.Source = bmp;
            });
        }

        /// <summary>
        /// A candidate crop with its rectangle in the coordinates of the frame it was cut from.
        /// </summary>
        public class MatInfo
        {
            public Mat mat;
            public Rect rect;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

            // A manual capture runs only while the loop is stopped.
            if (_RoundFin)
            {
                scrennShot();
            }
        }

        private void Start_Click(object sender, RoutedEventArgs e)
        {
            // The overlays are shown again even when the loop is already running.
            _OverlayOCR.Visible = true;
            _OverlayExpInfo.Visible = true;

            if (_RoundFin)
            {
                // The new loop starts once the previous one has ended. A previous loop still in its
                // round sees _RoundFin false again and goes on instead.
                _RoundFin = false;
                _RoudTask = _RoudTask.ContinueWith(_ => {
                    roud();
                });
            }
        }


        private void Stop_Click(object sender, RoutedEventArgs e)
        {
            // The loop leaves only after its current sleep and round finish.
            _RoundFin = true;

            _OverlayExpInfo.Stop();
            _OverlayExpInfo.Visible = false;
            _OverlayOCR.Visible = false;
        }

        private void scrennShot()
        {
            System.Drawing.Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.Bounds;

            // A locked panel is captured with a 5-px margin: a rectangle of (100, 200, 300, 80)
            // becomes (95, 195, 310, 90).
            if (_ScreenShotRect.Left >= 0)
            {
                var margin = 5;
                rect = new System.Drawing.Rectangle(_ScreenShotRect.X - margin, _ScreenShotRect.Y - margin, _ScreenShotRect.Width+ (margin*2), _ScreenShotRect.Height+ (margin * 2));
            }

            using (var bitmap = new System.Drawing.Bitmap(rect.Width, rect.Height))
            using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
            {
                graphics.CopyFromScreen(new System.Drawing.Point(rect.X, rect.Y), new System.Drawing.Point(0, 0), rect.Size);
                using (var bitmapMat = BitmapConverter.ToMat(bitmap))
                {
                    // The bitmap converts to a four-channel mat, and BGRA2BGR writes a
                    // three-channel copy into _srcMat for the HSV steps.
                    Cv2.CvtColor(bitmapMat, _srcMat, ColorConversionCodes.BGRA2BGR);
                }
            }

            if (_ScreenShotRect.Left >= 0)
            {
                stopwatch.Restart();
                // A locked region goes straight to Ocr2 with no contour search.
                var ocrRet = Ocr2(_srcMat);

                if (ocrRet == null)
                {
                    _PrevMat = null;
                    _ScreenShotRect.Left = -1;
                    if (_ErrorCount > _OverRayValidErrorCount)
                    {
                        _OverlayOCR.SetMessage("", false);
                    }
                    _OverlayOCR.SetError(true);
                    
                    _ErrorCount++;
                    // After a failed region read the lock is dropped and the full-screen search
                    // follows 100 ms later.
                    _Timer = 100;
                    setTargetImage(3);
                    setTargetImage(4);
                    setTargetImage(5);
                    setTargetImage(6);

                    return;
                }
                _OverlayOCR.SetOCRResult(ocrRet);
                _Timer = _DefTimer;
                _ErrorCount = 0;
                _OverlayExpInfo.PutExp(ocrRet.EXP);
                return;
            }

            // Without a lock the full capture goes through the contour search, which may lock a
            // new region.
            Solve();
        }

        private void EXPTest(object sender, RoutedEventArgs e)
        {
            // Stopping first keeps capture rounds from updating overlays while the tester dialog
            // is open; the loop is not restarted afterwards.
            Stop_Click(sender, e);
            _OverlayExpInfo.Visible = false;
            var expInfoTester= new EXPInfoTester();
            expInfoTester.Owner = Window.GetWindow(this);
            expInfoTester.ShowDialog();
            _OverlayExpInfo.Visible = true;
        }

        private void EXPPosition(object sender, RoutedEventArgs e)
        {
            // The running overlay is replaced by one created with false and shown modally; its
            // final location is saved to Config and a new overlay is created with true at that
            // spot before the loop restarts.
            Stop_Click(sender, e);
            _OverlayExpInfo.dispose();
            _OverlayExpInfo = null;
            _OverlayExpInfo = new OverlayExpInfo(false);
            _OverlayExpInfo.SetPosition(Config.OverlayEXPConfig.posx, Config.OverlayEXPConfig.posy);
            _OverlayExpInfo.ShowDialog();
            Config.OverlayEXPConfig.posx = _OverlayExpInfo.Location.X;
            Config.OverlayEXPConfig.posy = _OverlayExpInfo.Location.Y;
            Config.SaveConfig();
            _OverlayExpInfo.dispose();
            _OverlayExpInfo = null;
            _OverlayExpInfo = new OverlayExpInfo(true);
            _OverlayExpInfo.SetPosition(Config.OverlayEXPConfig.posx, Config.OverlayEXPConfig.posy);
            _OverlayExpInfo.Show();
            Start_Click(sender, e);
        }

        private void OCRPosition(object sender, RoutedEventArgs e)
        {
            // Same steps as EXPPosition for the OCR overlay, which is given an empty result (null
            // lines, 0 ms) before its modal display.
            Stop_Click(sender, e);
            _OverlayOCR.dispose();
            _OverlayOCR = null;
            _OverlayOCR = new OverlayOCR(false);
            _OverlayOCR.SetPosition(Config.OverlayOCRConfig.posx, Config.OverlayOCRConfig.posy);
            _OverlayOCR.SetOCRResult(new OCRReslt(null, 0));
            _OverlayOCR.ShowDialog();
            Config.OverlayOCRConfig.posx = _OverlayOCR.Location.X;
            Config.OverlayOCRConfig.posy = _OverlayOCR.Location.Y;
            Config.SaveConfig();
            _OverlayOCR.dispose();
            _OverlayOCR = null;
            _OverlayOCR = new OverlayOCR(true);
            _OverlayOCR.SetPosition(Config.OverlayOCRConfig.posx, Config.OverlayOCRConfig.posy);
            _OverlayOCR.Show();
            Start_Click(sender, e);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // With no subscribers nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
