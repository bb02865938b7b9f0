/*
 * Models a rectangular crop box (X, Y, W, H) inside a source image of SourceImageWidth by
 * SourceImageHeight and derives new boxes from it by moving, rotating or expanding it.
 * RepositionTo, Rotate and Expand work on local copies and return a new region built with the copy
 * constructor, so the instance they are called on keeps its values. Rotate and Expand first call
 * Center to place the new size around the current center, then pass the result through Check.
 * Check caps the size, enforces a minimum, pins anchored edges and shifts the box back inside the
 * bounds. AspectRatio is width divided by height throughout, as h = w / AspectRatio shows.
 */
using System;

namespace Velneto.PM.WPF.Models
{
    public class CropViewerRegion
    {
        #region INIT
        public CropViewerRegion() { }
        /// <summary>
        /// Copies all eight properties, so the argument must not be null.
        /// </summary>
        public CropViewerRegion(CropViewerRegion other)
        {
            X = other.X;
            Y = other.Y;
            W = other.W;
            H = other.H;
            SourceImageWidth = other.SourceImageWidth;
            SourceImageHeight = other.SourceImageHeight;
            CropBoxLabel = other.CropBoxLabel;
            AspectRatio = other.AspectRatio;
        }
        public double X { get; set; }
        public double W { get; set; }
        public double H { get; set; }

        public double Y { get; set; }

        public double SourceImageWidth { get; set; }

        public double SourceImageHeight { get; set; }

        public string CropBoxLabel { get; set; }

        public double AspectRatio { get; set; }



        #endregion

        #region METHODS

        public override string ToString()
        {
            // Only the position is shown; size, label and aspect ratio are left out.
            return string.Format("X={0}   Y={1}", X, Y);
        }

        /// <summary>
        /// This is an overload, not an override of object.Equals. It compares only X, Y, W and H
        /// with exact double equality, so label, aspect ratio and source size are ignored, and a
        /// null argument gives false.
        /// </summary>
        public bool Equals(CropViewerRegion other)
        {
            bool returnVal = false;

            if (other != null)
            {
                // compare corner points since region is unable to fully distinguish itself 
                // based on above since size can vary but aspect ratios will imply a size.
                returnVal = ((other.X == X) && (other.Y == Y) && (other.W == W) && (other.H == H));
            }

            return returnVal;
        }

        /// <summary>
        /// Keeps the current center and computes the top-left corner for a box of newW by newH
        /// around it. For example X=100 and W=200 give centerX=200, so newW=100 yields newX=150;
        /// newW and newH themselves are not changed.
        /// </summary>
        public void Center(ref double newX, ref double newY, double newW, double newH)
        {
            double centerX = this.X + this.W / 2;
            double centerY = this.Y + this.H / 2;
            newX = centerX - newW / 2;
            newY = centerY - newH / 2;
        }

        /// <summary>
        /// Uses this region's AspectRatio and no anchors; the values passed by ref are adjusted in
        /// place.
        /// </summary>
        public void Check(ref  double newX, ref double newY, ref double newW, ref double newH, double maxW, double maxH, bool keepAspectRatio)
        {
            Check(ref  newX, ref  newY, ref  newW, ref  newH, maxW, maxH, keepAspectRatio, this.AspectRatio);
        }

        public void Check(ref  double newX, ref double newY, ref double newW, ref double newH, double maxW, double maxH, bool keepAspectRatio, double aspectRatio)
        {
            Check(ref  newX, ref  newY, ref  newW, ref  newH, maxW, maxH,
                    null, null, null, null, keepAspectRatio, aspectRatio);
        }

        /// <summary>
        /// Anchored form used by Expand, taking the aspect ratio from this region.
        /// </summary>
        private void Check(ref  double newX, ref double newY, ref double newW, ref double newH, double maxW, double maxH,
                            double? anchorLeft, double? anchorTop, double? anchorRight, double? anchorBottom, bool keepAspectRatio)
        {
            Check(ref  newX, ref  newY, ref  newW, ref  newH, maxW, maxH, anchorLeft, anchorTop, anchorRight, anchorBottom, keepAspectRatio, this.AspectRatio);
        }

        /// <summary>
        /// Adjusts the candidate box in stages: shrink it to fit, grow it to the minimum, pin
        /// anchored edges, then shift it inside 0..absMaxW and 0..absMaxH. Anchors narrow the room
        /// the box may use: a right anchor makes maxW equal to its x-coordinate and a left anchor
        /// subtracts its own x, so with only anchorLeft=100 in a 400-wide image maxW becomes 300.
        /// Top and bottom anchors do the same for maxH.
        /// </summary>
        private void Check(ref  double newX, ref double newY, ref double newW, ref double newH, double maxW, double maxH,
                            double? anchorLeft, double? anchorTop, double? anchorRight, double? anchorBottom,
                            bool keepAspectRatio, double aspectRatio)
        {
            // The full bounds are saved because maxW and maxH are narrowed by the anchors below,
            // while the minimum size and the final edge clamps still use the full image size.
            double absMaxW = maxW;
            double absMaxH = maxH;
            if (anchorBottom != null)
            {
                maxH = (double)anchorBottom;
            }

            if (anchorTop != null)
            {
                maxH -= (double)anchorTop;
            }

            if (anchorRight != null)
            {
                maxW = (double)anchorRight;
            }

            if (anchorLeft != null)
            {
                maxW -= (double)anchorLeft;
            }

            // Too wide: width drops to maxW and, when the ratio is kept, height becomes width /
            // aspectRatio. The offsets keep the shrunken box on its old center.
            if (newW > maxW)
            {
                double reject1 = maxW;
                double reject2 = newH;
                reject1 = maxW;

                if (keepAspectRatio)
                {
                    reject2 = reject1 / aspectRatio;
                }

                newX = newX + (newW - reject1) / 2;
                newY = newY + (newH - reject2) / 2;
                newW = reject1;
                newH = reject2;
            }

            // Too tall: the same rule with the axes swapped, so width becomes aspectRatio *
            // height. This runs after the width step and so sees the already reduced size.
            if (newH > maxH)
            {
                double reject1 = maxH;
                double reject2 = newW;
                reject1 = maxH;

                if (keepAspectRatio)
                {
                    reject2 = aspectRatio * reject1;
                }
                
                newX = newX + (newW - reject2) / 2;
                newY = newY + (newH - reject1) / 2;
                newW = reject2;
                newH = reject1;
            }

            // just a nice minumum height or width based on the preview image crop max

            double minHeight = absMaxH * 0.30;

            // The minimum side is 30% of the full image dimension but not below 100, so a 600-high
            // image gives 180 and a 200-high image gives 100. It is then capped by the anchored
            // room, so with maxH=80 it becomes 80.
            if (minHeight < 100)
                minHeight = 100;

            if (minHeight > maxH)
                minHeight = maxH;

            double minWidth = absMaxW * 0.30;

            if (minWidth < 100)
                minWidth = 100;

            if (minWidth > maxW)
                minWidth = maxW;

            // for cases where either height or width is too small so both need to be adjusted
            if (newH < minHeight && newW < minWidth)
            {
                // Both sides are too small, so start from the minimum pair. When the ratio is
                // kept, a wide ratio derives width from minHeight and otherwise height from
                // minWidth, so the derived side can exceed its own minimum; with minimums of 100
                // and a ratio of 1.5 the box becomes 150 by 100.
                double reject1 = minWidth;
                double reject2 = minHeight;

                if (keepAspectRatio)
                {
                    if (aspectRatio > 1)
                    {
                        reject1 = reject2 * aspectRatio;       // width is set, height changed
                    }
                    else
                    {
                        reject2 = reject1 / aspectRatio;       // height is set, width changed
                    }
                }

                newX = newX + (newW - reject1) / 2;
                newY = newY + (newH - reject2) / 2;
                newW = reject1;
                newH = reject2;
            }

            else if (newW < minWidth)
            {
                // Only the width is too small: width becomes minWidth, and height follows the
                // ratio or is raised to minHeight. If that height no longer fits in maxH, it is
                // capped there and the width is recomputed from the ratio.
                double reject1 = minWidth;
                double reject2 = newH;

                if (keepAspectRatio)
                {
                    reject2 = reject1 / aspectRatio;
                }
                else if(reject2 < minHeight)
                {
                    reject2 = minHeight;
                }

                if (reject2 > maxH)
                {
                    reject2 = maxH;

                    if (keepAspectRatio)
                    {
                        reject1 = aspectRatio * reject2;
                    }
                }

                newX = newX + (newW - reject1) / 2;
                newY = newY + (newH - reject2) / 2;
                newW = reject1;
                newH = reject2;
            }

            else if (newH < minHeight)
            {
                // Mirror of the width case for a box that is too short, capping the derived width
                // at maxW.
                double reject1 = minHeight;
                double reject2 = newW;

                if (keepAspectRatio)
                {
                    reject2 = aspectRatio * reject1;
                }
                else if (reject2 < minWidth)
                {
                    reject2 = minWidth;
                }

                if (reject2 > maxW)
                {
                    reject2 = maxW;

                    if (keepAspectRatio)
                    {
                        reject1 = reject2 / aspectRatio;
                    }
                }

                newX = newX + (newW - reject2) / 2;
                newY = newY + (newH - reject1) / 2;
                newW = reject2;
                newH = reject1;
            }

            // Anchors override the centered position, and a bottom or right anchor puts the box's
            // far edge on it. Top is applied after bottom and left after right, so when both of a
            // pair are set the top or left anchor decides the position.
            if (anchorBottom != null)
            {
                newY = (double)anchorBottom - newH;
            }
            
            if (anchorTop != null)
            {
                newY = (double)anchorTop;
            }

            if (anchorRight != null)
            {
                newX = (double)anchorRight - newW;
            }

            if (anchorLeft != null)
            {
                newX = (double)anchorLeft;
            }

            // MAKE SURE ALL EDGES ARE WITHIN MARGINS

            if (newY < 0)
            {
                // The final clamps only move the box and never resize it. The far-edge shifts come
                // after the zero clamps, so they take precedence when both apply.
                newY = 0;
            }

            if (newX < 0)
            {
                newX = 0;
            }

            if (newX + newW > absMaxW)
            {
                newX = absMaxW - newW;
            }

            if (newY + newH > absMaxH)
            {
                newY = absMaxH - newH;
            }
        }

        /// <summary>
        /// Rotates using this region's own AspectRatio.
        /// </summary>
        public CropViewerRegion Rotate(double maxX, double maxY)
        {
            return Rotate(maxX, maxY, this.AspectRatio);
        }

        /// <summary>
        /// Moves the top-left corner to gotoX, gotoY without resizing, shifting the box back inside
        /// the source image. For example, with SourceImageWidth 1000 and W 300, gotoX 800 gives X
        /// 700.
        /// </summary>
        public CropViewerRegion RepositionTo(double gotoX, double gotoY)
        {
            double w = this.W;
            double h = this.H;
            double newX = gotoX;
            double newY = gotoY;
            double maxW = this.SourceImageWidth;
            double maxH = this.SourceImageHeight;

            if (newY < 0)
            {
                newY = 0;
            }

            if (newX < 0)
            {
                newX = 0;
            }

            if (newX + w > maxW)
            {
                newX = maxW - w;
            }

            if (newY + h > maxH)
            {
                newY = maxH - h;
            }

            CropViewerRegion returnVal = new CropViewerRegion(this) { X = newX, Y = newY, W = w, H = h };

            return returnVal;
        }

        /// <summary>
        /// Turns the box a quarter turn by swapping W and H and inverting the ratio around the old
        /// center, then runs Check with the ratio kept, bounded by maxX and maxY rather than the
        /// source size. For X=0, Y=0, W=300, H=200 and ratio 1.5 in a 600 by 400 area, Center gives
        /// x=50, y=-50 for the 200 by 300 box. Check then moves y to 0, giving 50, 0, 200, 300 with
        /// AspectRatio about 0.667.
        /// </summary>
        public CropViewerRegion Rotate(double maxX, double maxY, double aspectRatio)
        {
            double w = this.H;
            double h = this.W;
            double x = this.X;
            double y = this.Y;
            double newAspectRatio = 1 / aspectRatio;

            Center(ref x, ref y, w, h);
            Check(ref x, ref y, ref w, ref h, maxX, maxY, true, newAspectRatio);

            CropViewerRegion returnVal = new CropViewerRegion(this) { X = x, Y = y, W = w, H = h, AspectRatio = newAspectRatio };

            return returnVal;
        }

        #region Zoom Last 4x6

        /// <summary>
        /// Expands the region in the given direction so that the cropped image fit percentages.
        /// </summary>
        /// <param name="direction">The direction.</param>
        /// <param name="percentageX">The percentage X.</param>
        /// <param name="percentageY">The percentage Y.</param>
        /// <param name="keepAspectRatio">if set to <c>true</c> [keep aspect ratio].</param>
        /// <returns>a cropview region object of the expanded region.</returns>
        public CropViewerRegion Expand(string direction, double? percentageX,
                                        double? percentageY, bool keepAspectRatio)
        {
            double maxW = this.SourceImageWidth;
            double maxH = this.SourceImageHeight;
            double w = this.W;
            double h = this.H;
            double x = this.X;
            double y = this.Y;

            double? anchorLeft = null;
            double? anchorTop = null;
            double? anchorRight = null;
            double? anchorBottom = null;

            // With the ratio kept only one factor is used: the smaller one, with negatives counted
            // as 0, is dropped, and on a tie percentageY is dropped. At least one factor must be
            // non-null, since with both null the cast of percentageY below throws
            // InvalidOperationException.
            if (percentageX != null && percentageY != null)
            {
                if (keepAspectRatio)
                {
                    if (Math.Max((double)percentageX, 0) < Math.Max((double)percentageY, 0))
                    {
                        percentageX = null;
                    }
                    else
                    {
                        percentageY = null;
                    }
                }
            }

            // Factors scale the current size and are floored at 0. With the ratio kept the other
            // side follows AspectRatio, so W=200, factor 1.5 and ratio 2 give 300 by 150.
            if (percentageX != null)
            {
                w = this.W * Math.Max((double)percentageX, 0);
                
                if (keepAspectRatio)
                {
                    h = w / AspectRatio;
                }
                else if (percentageY != null)
                {
                    h = this.H * Math.Max((double)percentageY, 0);
                }
            }
            else
            {
                h = this.H * Math.Max((double)percentageY, 0);
                
                if (keepAspectRatio)
                {
                    w = this.AspectRatio * h;
                }
                else if (percentageX != null)
                {
                    w = this.W * Math.Max((double)percentageX, 0);
                }
            }

            // The direction names where the box grows; the opposite edge or corner is anchored at
            // its current position so that Check keeps it in place.
            switch (direction)
            {
                case "left":
                    anchorRight = X + W;
                    Center(ref x, ref y, w, h);
                    Check(ref x, ref y, ref w, ref h, maxW, maxH, anchorLeft, anchorTop, anchorRight, anchorBottom, keepAspectRatio);
                    break;
                case "lower-left":
                    anchorRight = X + W;
                    anchorTop = Y;
                    Center(ref x, ref y, w, h);
                    Check(ref x, ref y, ref w, ref h, maxW, maxH, anchorLeft, anchorTop, anchorRight, anchorBottom, keepAspectRatio);
                    break;
                case "upper-left":
                    anchorRight = X + W;
                    anchorBottom = Y + H;
                    Center(ref x, ref y, w, h);
                    Check(ref x, ref y, ref w, ref h, maxW, maxH, anchorLeft, anchorTop, anchorRight, anchorBottom, keepAspectRatio);
                    break;
                // For X=100, Y=100, W=200, H=100 in a 400 by 300 image, a 300 by 150 box is
                // centered at x=50, y=75. Check narrows maxW to 300 and finds no limit broken, and
                // the left anchor sets x back to 100, so the box grows to the right and evenly up
                // and down.
                case "right":
                    anchorLeft = X;
                    Center(ref x, ref y, w, h);
                    Check(ref x, ref y, ref w, ref h, maxW, maxH, anchorLeft, anchorTop, anchorRight, anchorBottom, keepAspectRatio);
                    break;
                case "upper-right":
                    anchorLeft = X;
                    anchorBottom = Y + H;
                    Center(ref x, ref y, w, h);
                    Check(ref x, ref y, ref w, ref h, maxW, maxH, anchorLeft, anchorTop, anchorRight, anchorBottom, keepAspectRatio);
                    break;
                case "lower-right":
                    anchorLeft = X;
                    anchorTop = Y;
                    Center(ref x, ref y, w, h);
                    Check(ref x, ref y, ref w, ref h, maxW, maxH, anchorLeft, anchorTop, anchorRight, anchorBottom, keepAspectRatio);
                    break;
                case "bottom":
                    anchorTop = Y;
                    Center(ref x, ref y, w, h);
                    Check(ref x, ref y, ref w, ref h, maxW, maxH, anchorLeft, anchorTop, anchorRight, anchorBottom, keepAspectRatio);
                    break;
                case "top":
                    anchorBottom = Y + H;
                    Center(ref x, ref y, w, h);
                    Check(ref x, ref y, ref w, ref h, maxW, maxH, anchorLeft, anchorTop, anchorRight, anchorBottom, keepAspectRatio);
                    break;
                // No anchor is set, so the box grows or shrinks around its center.
                case "center":
                case "zoom":
                    Center(ref x, ref y, w, h);
                    Check(ref x, ref y, ref w, ref h, maxW, maxH, keepAspectRatio);
                    break;

                // Any other direction keeps the new size at the old X and Y and skips Check, so
                // the result is not limited to the image.
                default:
                    break;
            }       

            // The copy keeps this region's AspectRatio, label and source size.
            CropViewerRegion returnVal = new CropViewerRegion(this) { X = x, Y = y, W = w, H = h };

            return returnVal;
        }

        #endregion

        #endregion METHODS
    }
}
