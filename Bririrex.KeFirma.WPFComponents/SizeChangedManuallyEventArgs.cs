/*
 * Carries the size before and after a manual resize, plus a flag for each dimension that differs.
 */
using System.Windows;

namespace Bririrex.KeFirma.WPFComponents
{
    public class SizeChangedManuallyEventArgs
    {
        public Size PreviousSize { get; }
        public Size NewSize { get; }
        public bool WidthChanged { get; }
        public bool HeightChanged { get; }
        public SizeChangedManuallyEventArgs(Size previousSize, Size newSize)
        {
            this.PreviousSize = previousSize;
            this.NewSize = newSize;
            // Uses exact double comparison, so any difference, however small, sets the flag.
            this.WidthChanged = !(previousSize.Width == this.NewSize.Width);
            this.HeightChanged = !(previousSize.Height == this.NewSize.Height);
        }
    }
}
