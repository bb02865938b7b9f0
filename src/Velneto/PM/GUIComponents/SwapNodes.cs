/*
 * Callback taking two tile layout elements and returning a bool.
 */
using Velneto.RetailPlatform.TileLayout;

namespace Velneto.PM.GUIComponents
{
    public delegate bool SwapNodes(LayoutElement first, LayoutElement second);
   
}
