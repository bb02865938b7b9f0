using System.Windows;
using System.Windows.Controls;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// Interface for providing tag information, parsed from the InterfaceElements.dll.
    /// </summary>
    public interface IRpText
    {
        /// <summary>
        /// Tag name used in the current Skin InterfaceElements.dll for this element's text..
        /// </summary>
        string RpTextTag
        {
            get;
            set;
        }

        /// <summary>
        /// Tag name used in the current Skin InterfaceElements.dll for this element's font.
        /// </summary>
        string RpFontTag
        {
            get;
            set;
        }

        /// <summary>
        /// (Mimic's the TextBox.TextWrapping property.)
        /// </summary>
        TextWrapping TextWrapping
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the language mode for the text being displayed.
        /// </summary>
        string TextLanguage
        {
            get;
            set;
        }
    }
}
