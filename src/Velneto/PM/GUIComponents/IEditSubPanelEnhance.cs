/*
 * Contract for an enhancement sub-panel, whose bounds are int while the settable value is double.
 */
namespace Velneto.PM.GUIComponents
{
    public interface IEditSubPanelEnhance
    {
        int MaxEnhancement { get; }
        int MinEnhancement { get; }
        double EnhancementValue { get; set; }
    }
}
