using System.Windows.Controls;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// The retail platform's text block, as the XL pages place it (title, labels, button texts).
    /// </summary>
    public class RpTextBlock : TextBlock
    {
        private string _textTag;

        /// <summary>
        /// Tag of the skin's text for this element: setting it shows that text.
        /// </summary>
        public string RpTextTag
        {
            get { return _textTag; }
            set
            {
                _textTag = value;
                this.Text = string.IsNullOrEmpty(value) ? string.Empty : MediaSupport.Instance.GetTextString(value);
            }
        }

        /// <summary>
        /// Tag of the skin's font category for this element.
        /// </summary>
        public string RpFontTag { get; set; }
    }
}
