/*
 * Contract for accepting style-option and chicklet selections and for exposing a settable integer
 * layout index.
 */
namespace Velneto.PM.WPF.Views.CompositionXL
{
    public interface ILayoutStyleSelection
    {
        void LayoutStyleSelected(StyleOptionsViewModel styleOptionsViewModel);

        void LayoutSelected(ChickletViewModel chickletViewModel);

        int SelectedLayoutIndex { get; set; }
    }
}
