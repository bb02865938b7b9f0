/*
 * Lays its children out as cards in two staggered rows. Measuring sizes each child within a square
 * three quarters of the smaller constraint side. It also stores a horizontal step and a vertical
 * shift, which arranging reuses. Arranging puts the first half of the children, rounded up, in a
 * top row. The rest go in a bottom row shifted right by one step. Within each row, children are
 * two steps apart. The whole group is offset by half the space left around an estimated extent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Velneto.RetailPlatform.Gui.WPF
{
    public class GlyphPanel : Panel
    {
        public GlyphPanel()
        {
        }

        /// <summary>
        /// Set in MeasureOverride and read in ArrangeOverride, so arranging relies on an earlier
        /// measure pass.
        /// </summary>
        private double XOffset { get; set; }
        private double YOffset { get; set; }

        protected override Size MeasureOverride(Size constraint)
        {
            var ic = InternalChildren;
            // For a 400 by 200 constraint with 4 children: cardSize is 150, XOffset is (400 - 150)
            // / 4 = 62.5 and YOffset is (200 - 150) / 2 = 25.
            double cardSize = System.Math.Min(constraint.Height, constraint.Width) * 0.75;
            Size maxCardSize = new Size(cardSize, cardSize);
            XOffset = (constraint.Width - cardSize) / ic.Count;
            YOffset = (constraint.Height - cardSize) / 2;
            double heightUp = 0, heightDown = 0;
            double widthUp = 0, widthDown = 0;
            for (int i = 0; i < ic.Count; ++i)
            {
                UIElement uiElement = ic[i];
                uiElement.Measure(maxCardSize);
                // The desired size is estimated by splitting children by index parity into an
                // upper and a lower set. The lower set is shifted by one step and by YOffset. The
                // result is clipped to the constraint.
                if (i % 2 == 0)
                {
                    heightUp = System.Math.Max(heightUp, uiElement.DesiredSize.Height);
                    widthUp += i / 2 * XOffset + uiElement.DesiredSize.Width;
                }
                else
                {
                    heightDown = System.Math.Max(heightDown, uiElement.DesiredSize.Height);
                    widthDown += (i - 1) / 2 * XOffset + uiElement.DesiredSize.Width;
                }
            }
            Size desiredSize = new Size
            {
                Width = System.Math.Min(System.Math.Max(widthUp, widthDown + XOffset), constraint.Width),
                Height = System.Math.Min(System.Math.Max(heightUp, heightDown + YOffset), constraint.Height)
            };
            return desiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var ic = InternalChildren;
            double maxHeight = 0;
            double maxWidth = 0;
            double wVal = 0;
            // First pass finds the extent of a zigzag. Each child after the first sits one step
            // right of the previous one, and odd children sit YOffset lower. The centring offsets
            // come from this extent.
            for (int i = 0; i < ic.Count; ++i)
            {
                UIElement uiElement = ic[i];
                if (i % 2 == 0)
                {
                    maxHeight = System.Math.Max(maxHeight, uiElement.DesiredSize.Height);
                    if (i > 0)
                        wVal += XOffset;
                }
                else
                {
                    maxHeight = System.Math.Max(maxHeight, uiElement.DesiredSize.Height + YOffset);
                    wVal += XOffset;
                }
                maxWidth = System.Math.Max(maxWidth, wVal + uiElement.DesiredSize.Width);
            }
            double heightOffset = (finalSize.Height - maxHeight) / 2;
            double widthOffset = (finalSize.Width - maxWidth) / 2;
            // With 5 children ceilHalf is 3. Children 0, 1 and 2 go in the top row at 0, 2 and 4
            // steps, and children 3 and 4 in the bottom row at 1 and 3 steps, each plus
            // widthOffset.
            int half = ic.Count / 2;
            int ceilHalf = ic.Count - half;

            double val = 0;
            for (int i = 0; i < ceilHalf; ++i)
            {
                UIElement uiElement = ic[i];
                Rect rect = new Rect
                {
                    X = val + widthOffset,
                    Y = heightOffset,
                    Width = uiElement.DesiredSize.Width,
                    Height = uiElement.DesiredSize.Height
                };
                val += 2 * XOffset;
                uiElement.Arrange(rect);
            }
            val = XOffset;
            for (int i = ceilHalf; i < ic.Count; ++i)
            {
                UIElement uiElement = ic[i];
                // Bottom-row children align their bottom edge heightOffset above the bottom of the
                // panel.
                Rect rect = new Rect
                {
                    X = val + widthOffset,
                    Y = finalSize.Height - uiElement.DesiredSize.Height - heightOffset,
                    Width = uiElement.DesiredSize.Width,
                    Height = uiElement.DesiredSize.Height
                };
                val += 2 * XOffset;
                uiElement.Arrange(rect);
            }
            return finalSize;
        }
    }
}
