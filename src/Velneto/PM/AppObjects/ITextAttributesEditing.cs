using System.Drawing;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// this interface specifies what is needed to edit a text caption
    /// </summary>
    public interface ITextAttributesEditing
    {
        /// <summary>
        /// gets and sets caption 
        /// </summary>
        string Caption { get; set; }
        /// <summary>
        /// Gets the name of the CurrentFont
        /// </summary>
        string CurrentFont { get; }
        /// <summary>
        /// the current font color
        /// </summary>
        Color CurrentColor { get; }
        /// <summary>
        /// gets and sets justification edit parameter
        /// </summary>
        IEditParameter Justification { get; set; }
        /// <summary>
        /// Gets and sets index of the currently selected font
        /// </summary>
        int CurrentFontNum { get; set; }
        /// <summary>
        /// Gets and sets CurrentSizeNum
        /// </summary>
        int CurrentSizeNum { get; set; }
        /// <summary>
        /// Gets and sets CurrentColorNum
        /// </summary>
        int CurrentColorNum { get; set; }
        /// <summary>
        /// Gets the Minimum size possible
        /// </summary>
        int MinSizeNum { get; }
        /// <summary>
        /// Gets the maximum size possible
        /// </summary>
        int MaxSizeNum { get; }
        /// <summary>
        /// Gets the Minimum value of color possible
        /// </summary>
        int MinColorNum { get; }
        /// <summary>
        /// Gets the maximum size possible
        /// </summary>
        int MaxColorNum { get; }
        /// <summary>
        /// Gets the Minimum font index
        /// </summary>
        int MinFontNum { get; }
        /// <summary>
        /// Gets the maximum font index
        /// </summary>
        int MaxFontNum { get; }
    }
}
