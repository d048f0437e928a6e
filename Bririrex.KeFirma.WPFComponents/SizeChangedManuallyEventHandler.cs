/*
 * Declares the delegate type for manually triggered size-change notifications.
 */
namespace Bririrex.KeFirma.WPFComponents
{
    public delegate void SizeChangedManuallyEventHandler(object sender, SizeChangedManuallyEventArgs e);
}
