/*
 * Declares a void delegate whose single bool argument, stickToCurrentLayout, is passed to each
 * subscriber.
 */
namespace Velneto.PM.WPF.Views.CompositionXL
{
    public delegate void CollageBackgroundOrientationSelectionHandler(
      bool stickToCurrentLayout);
}
