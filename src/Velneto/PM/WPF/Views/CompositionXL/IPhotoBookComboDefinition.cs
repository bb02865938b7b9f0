/*
 * Contract for a settable theme ID, a layout style ID and a list of custom cover IDs.
 */
using System.Collections.Generic;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    public interface IPhotoBookComboDefinition
    {
        string ThemeID { get; set; }

        string LayoutStyleID { get; set; }

        List<string> CustomCoverIDs { get; set; }
    }
}
