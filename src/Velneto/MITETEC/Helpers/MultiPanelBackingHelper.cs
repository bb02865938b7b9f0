/*
 * Picks the edge colours, shading colours, front-plate visibility and edge widths for a
 * multi-panel backing preview from substrings of a product ID. One virtual method fills every out
 * value with grey defaults, then overwrites some of them in the first matching material branch;
 * wood-grain branches load a bitmap and turn it into frozen WPF image brushes for the left and top
 * edges.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WPF;
using Brush = System.Windows.Media.Brush;
using Color = System.Windows.Media.Color;
using ColorConverter = System.Windows.Media.ColorConverter;

namespace Velneto.MITETEC.Helpers
{
    public class MultiPanelBackingHelper
    {
        /// <summary>
        /// Every out parameter is set before the productID check, so callers get usable values even
        /// for a null or empty ID; shading colours come back as "#AARRGGBB" strings while the edges
        /// come back as brushes.
        /// </summary>
        public virtual void SetPanelColoring(string productID, out Brush LeftPanelEdgeBrush, out Brush TopPanelEdgeBrush, out string VerticalShadingColor, out string HorizontalShadingColor , out Visibility FrontPlateVisibility, out double FrontPlateEdgeWidthInches, out double PanelEdgeWidthInches, out double CustomPanelEdgeWidthInches)
        {
            LeftPanelEdgeBrush = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#FFC0C0C0")));
            TopPanelEdgeBrush = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#FFC0C0C0")));
            VerticalShadingColor = "#FFD3D3D3";
            HorizontalShadingColor = "#FFD3D3D3";
            FrontPlateVisibility = Visibility.Hidden;
            FrontPlateEdgeWidthInches = 0;
            PanelEdgeWidthInches = 0.1;
            CustomPanelEdgeWidthInches = 0.15;
            // Null or empty IDs keep the grey defaults: 0.1 inch panel edge, 0.15 inch custom
            // edge, front plate hidden.
            if (!string.IsNullOrEmpty(productID))
            {
                string backingType = productID.ToLower();
                // Matching is case-insensitive and the first matching branch wins, so an ID
                // containing both "black" and "wood" gets the black edges; for example "WoodPanel"
                // becomes "woodpanel", which fails the acrylic test because it lacks "acrylic",
                // and lands in the wood branch with 0.16 inch edges.
                if (backingType.Contains("black"))
                {
                    LeftPanelEdgeBrush = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#FF000000")));
                    VerticalShadingColor = "#FF000000";
                    TopPanelEdgeBrush = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#FF000000")));
                    HorizontalShadingColor = "#FF000000";
                }
                else if (backingType.Contains("bamboo"))
                {
                    Bitmap bitmapLeft = new Bitmap(MediaSupport.Instance.GetBitmapPath("Panel.BambooGrain"));
                    if (bitmapLeft != null)
                    {
                        // The top bitmap is cloned before the left one is disposed, because both
                        // edges are built from the same loaded grain image.
                        Bitmap bitmapTop = (Bitmap)bitmapLeft.Clone();

                        ImageBrush mainImageBrushLeft = new ImageBrush(WpfGuiUtils.ConvertBitmapToBitmapSource(bitmapLeft));
                        bitmapLeft.Dispose();
                        bitmapLeft = null;

                        mainImageBrushLeft.Stretch = Stretch.UniformToFill;
                        // Freezing makes the brush read-only and usable from threads other than
                        // the one that created it.
                        if (mainImageBrushLeft.CanFreeze) mainImageBrushLeft.Freeze();
                        LeftPanelEdgeBrush = mainImageBrushLeft;
                        // Fully transparent shading lets the grain image show through on the
                        // vertical edge.
                        VerticalShadingColor = "#00000000";

                        // Rotating the top copy by 90 degrees runs the bamboo grain along the top
                        // edge instead of in the same direction as the left edge.
                        bitmapTop.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        ImageBrush mainImageBrushTop = new ImageBrush(WpfGuiUtils.ConvertBitmapToBitmapSource(bitmapTop));
                        bitmapTop.Dispose();

                        mainImageBrushTop.Stretch = Stretch.UniformToFill;
                        if (mainImageBrushTop.CanFreeze) mainImageBrushTop.Freeze();
                        TopPanelEdgeBrush = mainImageBrushTop;
                        HorizontalShadingColor = "#00000000";
                        

                    }
                    // These widths and the visible front plate are applied even when the image
                    // brushes were not built.
                    FrontPlateVisibility = Visibility.Visible;
                    FrontPlateEdgeWidthInches = 0.05;
                    PanelEdgeWidthInches = 0.25;
                    CustomPanelEdgeWidthInches = 0.25;

                }
                else if (backingType.Contains("acrylic") && backingType.Contains("panel"))
                {
                    // Acrylic needs both "acrylic" and "panel" in the ID; it uses the same 0.08
                    // inch width for the front plate and both panel edges.
                    LeftPanelEdgeBrush = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#FFDADFE8")));
                    VerticalShadingColor = "#FFD2D7E0";
                    TopPanelEdgeBrush = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#FFDADFE8")));
                    HorizontalShadingColor = "#FFE3E8F2";
                    FrontPlateVisibility = Visibility.Visible;
                    FrontPlateEdgeWidthInches = 0.08;
                    PanelEdgeWidthInches = 0.08;
                    CustomPanelEdgeWidthInches = 0.08;

                }
                else if (backingType.Contains("wood"))
                {
                    Bitmap bitmapLeft = new Bitmap(MediaSupport.Instance.GetBitmapPath("Panel.MapleGrain"));
                    if (bitmapLeft != null)
                    {
                        // The maple grain is turned before the clone, so the left edge and the top
                        // copy both start from the rotated image.
                        bitmapLeft.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        Bitmap bitmapTop = (Bitmap)bitmapLeft.Clone();

                        ImageBrush mainImageBrushLeft = new ImageBrush(WpfGuiUtils.ConvertBitmapToBitmapSource(bitmapLeft));
                        bitmapLeft.Dispose();
                        bitmapLeft = null;

                        mainImageBrushLeft.Stretch = Stretch.UniformToFill;
                        if (mainImageBrushLeft.CanFreeze) mainImageBrushLeft.Freeze();
                        LeftPanelEdgeBrush = mainImageBrushLeft;
                        VerticalShadingColor = "#00000000";

                        // A further 270 degrees on top of the earlier 90 brings the top copy back
                        // to the file's own orientation, so the two edges differ by a quarter
                        // turn.
                        bitmapTop.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        ImageBrush mainImageBrushTop = new ImageBrush(WpfGuiUtils.ConvertBitmapToBitmapSource(bitmapTop));
                        bitmapTop.Dispose();

                        mainImageBrushTop.Stretch = Stretch.UniformToFill;
                        if (mainImageBrushTop.CanFreeze) mainImageBrushTop.Freeze();
                        TopPanelEdgeBrush = mainImageBrushTop;
                        HorizontalShadingColor = "#00000000";
                    }
                    // The wood branch leaves the front plate hidden at 0 width and changes only
                    // the edge widths.
                    PanelEdgeWidthInches = 0.16;
                    CustomPanelEdgeWidthInches = 0.16;
                }
                else if (backingType.Contains("forex"))
                {
                    // Forex edges are black like the "black" branch but narrower, at 0.08 inch.
                    LeftPanelEdgeBrush = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#FF000000")));
                    VerticalShadingColor = "#FF000000";
                    TopPanelEdgeBrush = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#FF000000")));
                    HorizontalShadingColor = "#FF000000";
                    PanelEdgeWidthInches = 0.08;
                    CustomPanelEdgeWidthInches = 0.08;
                }
                else if (backingType.Contains("board"))
                {
                    // Board gets white edges with zero width, so no panel edge shows.
                    LeftPanelEdgeBrush = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#FFFFFFFF")));
                    VerticalShadingColor = "#FFFFFFFF";
                    TopPanelEdgeBrush = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#FFFFFFFF")));
                    HorizontalShadingColor = "#FFFFFFFF";
                    PanelEdgeWidthInches = 0;
                    CustomPanelEdgeWidthInches = 0;
                }
                else if (backingType.Contains("hangingcanvas"))
                {
                    // Hanging canvas keeps the grey default colours and only zeroes both edge
                    // widths.
                    PanelEdgeWidthInches = 0.0;
                    CustomPanelEdgeWidthInches = 0;
                }
                // A full collection runs after every non-empty ID, whichever branch matched,
                // including IDs that match no branch.
                System.GC.Collect();

            }
        }
    }
}
