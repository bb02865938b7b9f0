/*
 * Contract for a brightness and contrast sub-panel: two settable values, each with read-only Max
 * and Min bounds.
 */
namespace Velneto.PM.GUIComponents
{
    public interface IEditSubPanelBrightnessContrast
    {
        double MaxBrightness { get; }
        double MinBrightness { get; }
        double MaxContrast { get; }
        double MinContrast { get; }
        double BrightnessValue { get; set; }
        double ContrastValue { get; set; }
    }
}
