/*
 * Contract for the main edit sub-panel: a settable crop region and crop rendering, an observable
 * list of color effect choices with a settable int value and a current choice, and read-only
 * visibility flags.
 */
using System.Collections.ObjectModel;
using Velneto.PM.WPF.Models;

namespace Velneto.PM.GUIComponents
{
    public interface IEditSubPanelMain
    {
        CropViewerRegion CropROI { get; set; }
        Rendering CropRendering { get; set; }
        bool ShowCropReticule { get; }
        ObservableCollection<ColorEffectChoice> ColorEffectChoices { get; }
        bool ShowColorEffectsTray { get; }
        int ColorEffectValue { get; set; }
        ColorEffectChoice CurrentColorEffectChoice { get; }
        bool ShowEditNavigationButtons { get; }
        bool ShowLowResolutionWarning { get; }
    }
}
