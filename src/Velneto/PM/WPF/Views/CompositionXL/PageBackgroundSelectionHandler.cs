/*
 * Declares a void delegate that passes a PageBackgroundInfo together with a stickToCurrentLayout
 * flag.
 */
namespace Velneto.PM.WPF.Views.CompositionXL
{
    public delegate void PageBackgroundSelectionHandler(
      PageBackgroundInfo pageBackgroundInfo,
      bool stickToCurrentLayout);
}
