/*
 * Declares an internal class that has no members.
 */
namespace Bririrex.KeFirma.Logic.PdfEngines
{
    class AnnotationsInspector
    {
    }
}
