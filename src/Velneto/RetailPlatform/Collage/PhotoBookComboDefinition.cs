using System.Collections.Generic;
using Velneto.PM.WPF.Views.CompositionXL;

namespace Velneto.RetailPlatform.Collage
{
    /// <summary>
    /// A photo book combo of the PhotoBookComboPrivate\ComboList settings: a theme, the layout style it comes with and
    /// the custom covers it offers.
    /// </summary>
    public class PhotoBookComboDefinition : IPhotoBookComboDefinition
    {
        public string ThemeID { get; set; }

        public string LayoutStyleID { get; set; }

        public List<string> CustomCoverIDs { get; set; }
    }
}
