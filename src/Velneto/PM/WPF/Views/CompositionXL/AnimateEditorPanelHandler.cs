/*
 * Declares a delegate type for handlers that take no arguments and return nothing.
 */
namespace Velneto.PM.WPF.Views.CompositionXL
{
    public delegate void AnimateEditorPanelHandler();
}
