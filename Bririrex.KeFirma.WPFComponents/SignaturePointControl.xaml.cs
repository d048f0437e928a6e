/*
 * Draws one signature's placeholder area, which the user can resize by dragging its thumb unless
 * the signature is fixed. The area's look changes with the signature's state. SetDefaultBackground
 * gives it a tinted fill and a remove button for optional signatures. StartSignatureAcquiring
 * shows a waiting animation, CancelSignatureAcquiring restores the default look, and
 * DisplaySignature replaces everything with the signature image. Resizes are reported through
 * SizeChangedManually, and the remove menu only raises DeleteRequested.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Bririrex.KeFirma.Core;
using XamlAnimatedGif;

namespace Bririrex.KeFirma.WPFComponents
{
    /// <summary>
    /// Interaction logic for SignaturePointControl.xaml
    /// </summary>
    public partial class SignaturePointControl : UserControl
    {
		private int page;
		private Cursor _cursorBeforeResize;
		public Point OverlayToPDFOffset;

        public event Action<Signature> DeleteRequested;
        public event SizeChangedManuallyEventHandler SizeChangedManually;

        public Signature Signature { get; }
        public int Page
        {
            get
            {
                return page;
            }
            // A value is stored only while the current page is below 1. The constructor sets it to
            // 0, so once a positive page is assigned, later assignments are ignored.
            set
            {
                if (page < 1)
                    page = value;
            }
        }

        public SignaturePointControl(Signature signature)
		{
			page = 0;
			InitializeComponent();
			// The animation file is resolved from the directory of this assembly and stays hidden
			// until acquiring starts.
			UriBuilder uriBuilder = new UriBuilder(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Resources\\Images\\waitinggif.gif");
			AnimationBehavior.SetSourceUri(WaitingGIF, uriBuilder.Uri);
			WaitingGIF.Visibility = Visibility.Hidden;
			Signature = signature;
			this.MinWidth = 50;
			this.MinHeight = 30;
			this.OverlayToPDFOffset = new Point(0, 0);
			SignImage.Visibility = Visibility.Hidden;
			SetDefaultBackground();
			if (signature.IsFixed)
			{
				// Fixed signatures lose the resize thumb, and the resize handlers below ignore
				// drags for them as well.
				Thumb.Visibility = Visibility.Hidden;
			}
			// Copies the control's starting size into the signature.
			signature.SignatureControlWidth = (int)this.Width;
			signature.SignatureControlHeight = (int)this.Height;
		}

		private void SetDefaultBackground()
		{
			// Both fills use alpha 128 of 255. Required signatures get a different color and no
			// remove button.
			if (Signature.IsRequired)
			{
				this.ButtonRemove.Visibility = Visibility.Hidden;
				this.Border.Fill = new SolidColorBrush(Color.FromArgb(128, 0xBD, 0x61, 0x62));
			}
			else
			{
				this.ButtonRemove.Visibility = Visibility.Visible;
				this.Border.Fill = new SolidColorBrush(Color.FromArgb(128, 0x3C, 0x76, 0x67));
			}
		}

		protected virtual void OnResize(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
		{
			if (!this.Signature.IsFixed)
			{
				Size previousSize = new Size(this.Width, this.Height);
				double heightPlus = this.Height + e.VerticalChange;
				double widthPlus = this.Width + e.HorizontalChange;
				// Math.Max below is what enforces the minimum. For example, Width 100 with
				// HorizontalChange -80 gives 20; the test keeps 20 because 100 + 20 > 50, and
				// Math.Max(20, 50) then gives 50.
				widthPlus = (this.ActualWidth + widthPlus > this.MinWidth) ? widthPlus : this.MinWidth;
				heightPlus = (this.ActualHeight + heightPlus > this.MinHeight) ? heightPlus : this.MinHeight;
				this.Width = Math.Max(widthPlus, this.MinWidth);
				this.Height = Math.Max(heightPlus, this.MinHeight);
				Size newSize = new Size(this.Width, this.Height);
				// The event is raised on every drag step even when the size did not change; the
				// argument's flags show that case.
				this.SizeChangedManually?.Invoke(this, new SizeChangedManuallyEventArgs(previousSize, newSize));
			}
		}

		protected virtual void OnResizeStarted(object sender, DragStartedEventArgs e)
		{
			if (!this.Signature.IsFixed)
			{
				// The cursor is saved so that OnResizeCompleted can restore it.
				this._cursorBeforeResize = this.Cursor;
				this.Cursor = Cursors.SizeNWSE;
			}
		}

		protected virtual void OnResizeCompleted(object sender, DragCompletedEventArgs e)
		{
			if (!this.Signature.IsFixed)
			{
				this.Cursor = this._cursorBeforeResize;
			}
		}

		private void RemoveMenu_Click(object sender, RoutedEventArgs e)
		{
			this.DeleteRequested?.Invoke(this.Signature);
		}

		public void DisplaySignature()
		{
			if (Signature.ImageData == null) return;
			using (MemoryStream data = new MemoryStream(Signature.ImageData))
			{
				// OnLoad decodes the whole image now, so the stream can be disposed when the using
				// block ends.
				this.SignImage.Source = BitmapFrame.Create(data, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
			}
			this.SignImage.Visibility = Visibility.Visible;
			// This changes the current brush only. SetDefaultBackground later assigns a new brush,
			// which makes the fill visible again.
			this.Border.Fill.Opacity = 0;
			this.ButtonRemove.Visibility = Visibility.Hidden;
			this.WaitingGIF.Visibility = Visibility.Hidden;
			this.VbText.Visibility = Visibility.Collapsed;
			this.signLine.Visibility = Visibility.Hidden;
			this.Thumb.Visibility = Visibility.Hidden;
		}

		public void StartSignatureAcquiring()
		{
			if (Signature.IsSigned) return;
			WaitingGIF.Visibility = Visibility.Visible;
			VbText.Visibility = Visibility.Hidden;
			Border.Fill.Opacity = 0;
		}

		public void CancelSignatureAcquiring()
		{
			WaitingGIF.Visibility = Visibility.Hidden;
			VbText.Visibility = Visibility.Visible;
			// Replaces the brush that StartSignatureAcquiring made transparent.
			SetDefaultBackground();
		}
	}
}
