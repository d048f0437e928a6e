/*
 * Searches the visual tree below a parent, depth first, for the first element of a given type
 * whose name or tag matches.
 */
using Bririrex.KeFirma.Core;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Bririrex.KeFirma.WPFComponents
{
    public static class UIHelpers
    {
		/// <summary>
		/// Returns null for a null parent or when nothing matches. When both childName and tag are
		/// given, only the name is compared.
		/// </summary>
		public static T FindChild<T>(DependencyObject parent, string childName = null, string tag = null) where T : DependencyObject
		{
			if (parent == null) return null;
			T foundChild = null;
			int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
			for (int i = 0; i < childrenCount; i++)
			{
				var child = VisualTreeHelper.GetChild(parent, i);
				if (child is T)
				{
					if (!string.IsNullOrEmpty(childName))
					{
						var frameworkElement = child as FrameworkElement;
						if (frameworkElement?.Name == childName)
						{
							foundChild = (T)child;
							break;
						}

					}
					else if (!string.IsNullOrEmpty(tag))
					{
						var frameworkElement = child as FrameworkElement;
						// The tag is compared by its ToString text.
						if (frameworkElement != null && frameworkElement.Tag?.ToString() == tag)
						{
							foundChild = (T)child;
							break;
						}
					}
				}
				// Reached when a child of type T does not match, so its subtree is searched before
				// its later siblings.
				foundChild = FindChild<T>(child, childName, tag);
				if (foundChild != null) break;
			}
			return foundChild;
		}
	}
}
