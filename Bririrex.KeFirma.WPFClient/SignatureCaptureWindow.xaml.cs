/*
 * Records a signature drawn on SignPad, one sample for each press, each move with the button down
 * and each release, and on Conferma turns the strokes into a PNG. The caller reads ImageData,
 * CaptureDevice and Samples after ShowDialog returns true; Annulla leaves ImageData null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Bririrex.KeFirma.Core;

namespace Bririrex.KeFirma.WPFClient
{
    /// <summary>
    /// Captures one signature with a pen or the mouse: the strokes become a PNG, the points
    /// FlatBiometricData samples.
    /// </summary>
    public partial class SignatureCaptureWindow : Window
    {
        /// <summary>
        /// Started when the window is built, so TimeCount counts milliseconds from then, not from
        /// the first touch; the ushort cast wraps, so 70000 ms becomes 4464.
        /// </summary>
        private readonly Stopwatch _clock = Stopwatch.StartNew();

        public SignatureCaptureWindow()
        {
            InitializeComponent();
        }

        public byte[] ImageData { get; private set; }
        public List<FlatBiometricData> Samples { get; } = new List<FlatBiometricData>();
        public string CaptureDevice { get; private set; } = "";

        /// <summary>
        /// Sw is 1 while the pen or the button is down, 0 where it is lifted. Pressure is the pen's
        /// own reading, 0 with the mouse.
        /// </summary>
        private void Record(MouseEventArgs e, byte sw)
        {
            // Coordinates are relative to SignPad; a drag past the left or top edge clamps to 0,
            // and fractions are truncated.
            Point point = e.GetPosition(SignPad);
            // Sequence is the count before adding, so samples are numbered 0, 1, 2 in the order
            // they arrive.
            Samples.Add(new FlatBiometricData
            {
                X = (ushort)Math.Max(0, point.X),
                Y = (ushort)Math.Max(0, point.Y),
                Pressure = (ushort)(e.StylusDevice == null ? 0 : e.StylusDevice.GetStylusPoints(SignPad).Last().GetPropertyValue(StylusPointProperties.NormalPressure)),
                TimeCount = (ushort)_clock.ElapsedMilliseconds,
                Sequence = (ushort)Samples.Count,
                Sw = sw,
                AcquiredFromMouse = e.StylusDevice == null
            });
        }

        private void SignPad_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Record(e, 1);
        }

        private void SignPad_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Moves with the button up are not recorded, so hovering adds no samples.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Record(e, 1);
            }
        }

        private void SignPad_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Record(e, 0);
        }

        private void ConfermaButton_Click(object sender, RoutedEventArgs e)
        {
            // With no strokes the dialog stays open.
            if (SignPad.Strokes.Count == 0)
            {
                MessageBox.Show("Apporre la firma prima di confermare.", Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // At 96 DPI one pixel matches one device-independent unit; the size is truncated to
            // whole pixels.
            var bitmap = new RenderTargetBitmap((int)SignPad.ActualWidth, (int)SignPad.ActualHeight, 96, 96, PixelFormats.Pbgra32);
            var visual = new DrawingVisual();
            using (DrawingContext context = visual.RenderOpen())
            {
                SignPad.Strokes.Draw(context);
            }
            bitmap.Render(visual);
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                ImageData = stream.ToArray();
            }
            // Penna as soon as any sample came from a stylus, Mouse otherwise, including when no
            // sample was recorded.
            CaptureDevice = Samples.Any(s => !s.AcquiredFromMouse) ? "Penna" : "Mouse";
            // Setting DialogResult closes the window and makes ShowDialog return true to
            // AcquireSignature.
            DialogResult = true;
        }

        private void AnnullaButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
