using System.Windows;
using System.Windows.Media;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// Helpers of the XL pages' visual trees.
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// The first element of type T below the parent in its visual tree (depth first) whose name is childName,
        /// or of any name when childName is null or empty; null if there is none.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }

            int childCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T typedChild = child as T;
                if (typedChild != null)
                {
                    FrameworkElement element = child as FrameworkElement;
                    if (string.IsNullOrEmpty(childName) || (element != null && element.Name == childName))
                    {
                        return typedChild;
                    }
                }

                T found = FindChild<T>(child, childName);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
