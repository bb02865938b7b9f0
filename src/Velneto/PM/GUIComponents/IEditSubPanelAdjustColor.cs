/*
 * Contract for a color-adjustment sub-panel exposing restoration, red, green and blue adjustment
 * values, each paired with read-only bounds, plus three visibility flags.
 */
namespace Velneto.PM.GUIComponents
{
    public interface IEditSubPanelAdjustColor
    {
        double MaxRestoreColor { get; }
        double MinRestoreColor { get; }
        double MaxRedAdjust { get; }
        double MinRedAdjust { get; }
        double MaxGreenAdjust { get;  }
        double MinGreenAdjust { get; }
        double MaxBlueAdjust { get;  }
        double MinBlueAdjust { get;  }
        /// <summary>
        /// These four values are settable, and an interface cannot itself hold them within the Max
        /// and Min bounds above.
        /// </summary>
        double RestoreColorValue { get; set; }
        double RedAdjustValue { get;  set; }
        double GreenAdjustValue { get; set; }
        double BlueAdjustValue { get;  set; }
        bool ShowEditColorBalance { get; }
        bool ShowEditColorRestoration { get; }
        bool ShowEditColorControlSeparator { get; }
    }
}
