/*
 * Checks whether a sequence has any element without throwing on null, which counts as having no
 * data.
 */
using System.Collections.Generic;
using System.Linq;

namespace Bririrex.Helpers
{
    public static class EnumerableExtensions
    {
        public static bool HasData<T>(this IEnumerable<T> enumerable)
        {
            if (enumerable == null)
            {
                return false;
            }

            return enumerable.Any();
        }
    }
}
