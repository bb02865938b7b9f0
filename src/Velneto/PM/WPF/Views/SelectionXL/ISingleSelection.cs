/*
 * Exposes the index and object of a single selected item.
 */
namespace Velneto.PM.WPF.Views.SelectionXL
{
    public interface ISingleSelection
    {
        int SelectedIndex { get; }
        object SelectedItem { get; }
    }
}
