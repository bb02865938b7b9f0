/*
 * Static lookups that pick one color entry out of a list, matching on the selected flag, the name
 * or the color value. Each returns the first match, or null when the list is null or nothing
 * matches.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Velneto.PM.WPF.Models;

namespace Velneto.MITETEC.Helpers
{
    public class ColorSelectionHelper
    {
        public static ColorSelectionViewModel GetSelectedColorViewModel(List<ColorSelectionViewModel> colorCollection)
        {
            ColorSelectionViewModel selectedColor = null;
            if (colorCollection != null)
            {
                // If several entries are flagged as selected, the first one in list order wins.
                selectedColor = colorCollection.Where(c => c.Selected).FirstOrDefault();
            }
            return selectedColor;
        }

        public static ColorSelectionViewModel GetColorViewModelByName(List<ColorSelectionViewModel> colorCollection, string colorName)
        {
            ColorSelectionViewModel selectedColor = null;
            if (colorCollection != null)
            {
                // The == comparison is ordinal and case-sensitive, so "Red" does not match "red".
                selectedColor = colorCollection.Where(c => c.ColorName == colorName).FirstOrDefault();
            }
            return selectedColor;
        }

        public static ColorSelectionViewModel GetColorViewModelByColorValue(List<ColorSelectionViewModel> colorCollection, Color color)
        {
            ColorSelectionViewModel selectedColor = null;
            if (colorCollection != null)
            {
                // Color.Equals also compares whether a color is named, so Color.Red does not equal
                // Color.FromArgb(255, 0, 0).
                selectedColor = colorCollection.Where(c =>
                    c.Color.Equals(color)).FirstOrDefault();
            }
            return selectedColor;
        }
    }
}
