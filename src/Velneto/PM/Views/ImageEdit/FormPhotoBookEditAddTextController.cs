/*
 * Constrains where caption text may sit on a photo book page by adding keep-out margins to the
 * limits the base text editor already enforces. When editing begins, and again after each change
 * to the text's font, caption, size, rotation or position, the margin sizes are read from the
 * shared State table. They are then turned into fractions of the product's page size and, for
 * duplex products, placed by page parity. The MinX, MaxX, MinY and MaxY properties push these
 * fractions into the text helper and combine them with its stored limits. ConstraintLocation then
 * uses them to clamp the stored x location.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.DestinationSupport;
using System;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Summary description for FormPhotoBookEditAddTextController.
    /// </summary>
    public class FormPhotoBookEditAddTextController : FormEditAddTextController, FormEditAddTextWithPreview.IController
    {
        private LoggingHelper m_log;

        #region Member Variables
        /// <summary>
        /// Each margin starts as an absolute size from State; once setMargins divides it, it holds
        /// a fraction of the page width (left, right) or page height (top, bottom).
        /// </summary>
        private double _additionalLeftMargin = 0;
        private double _additionalRightMargin = 0;
        private double _additionalTopMargin = 0;
        private double _additionalBottomMargin = 0;
        /// <summary>
        /// Page size of the current product, reloaded before each margin calculation and used as
        /// the divisor in setMargins.
        /// </summary>
        private double _pageWidth;
        private double _pageHeight;
        /// <summary>
        /// These flags decide where setMargins puts the left keep-out; only
        /// CalculateAdditionalKeepOutArea updates them, so ConstraintLocation reuses their last
        /// values.
        /// </summary>
        private bool isDuplex;
        private bool isEvenPage = true;

        #endregion Member Variables
        public FormPhotoBookEditAddTextController(Navigator navigator)
            : base(navigator)
        {
            m_log = new LoggingHelper("FormPhotoBookEditAddTextController");
        }

        #region Public Methods
        /// <summary>
        /// Called when the editing session is first started.  Calculates the
        /// additional keep-out area before the base editing session starts.
        /// </summary>
        public override void BeginEditing()
        {
            CalculateAdditionalKeepOutArea();
            base.BeginEditing();
        }

        /// <summary>
        /// Takes the first destination available for the product and reads its Duplex property,
        /// compared case-insensitively with "true". A null Destination is treated as empty, and
        /// only the exact value BehindTheCounterThermal sets the flag passed to the lookup. A
        /// missing property or any exception gives false.
        /// </summary>
        private bool isDuplexProduct(string ProductID)
        {
            try
            {
                string destination = (string)State["Destination"];
                if (destination == null) destination = "";
                bool BTCT = false;
                if (destination.Equals("BehindTheCounterThermal"))
                {
                    BTCT = true;
                }
                string[] destsAvailable;
                string defaultDestination = "";

                ProductSupportMgr.Mgr.GetProductDestinationsAvailable(ProductID, State["media-type"].ToString(), BTCT, out destsAvailable);
                if (destsAvailable != null && destsAvailable.Length > 0)
                {
                    defaultDestination = destsAvailable[0];
                }
                string Duplex = DestinationMgr.Mgr.GetPropertyForDestination(defaultDestination, "Duplex");
                if (Duplex != null)
                {
                    return Duplex.ToLower().Equals("true");
                }
            }
            catch (Exception e)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Loads page size, parity and duplex status, then derives the margins. Left and right are
        /// reset to zero first, but top and bottom keep their previous values. A failure is logged
        /// and leaves the work partly done; for example, a non-numeric currentPage leaves left and
        /// right at zero and skips setMargins.
        /// </summary>
        public void CalculateAdditionalKeepOutArea()
        {
            try
            {
                string productID = State["CURRENTPRODUCTID"].ToString();
                ProductSupportMgr.Mgr.GetProductPageSizeRequirements(productID, out _pageWidth, out _pageHeight);
                _additionalLeftMargin = 0;
                _additionalRightMargin = 0;
                int currentPageNo = int.Parse(State["currentPage"].ToString());

                isEvenPage = currentPageNo % 2 == 0;
                isDuplex = isDuplexProduct(productID);
                setMargins(_pageWidth, _pageHeight);
            }
            catch (Exception ex)
            {
                m_log.LogErr("Could not retrieve AdditionalLeftKeepOutArea or AdditionalRightKeepOutArea from State table");
            }
             
        }

        /// <summary>
        /// Keys missing from State leave the field's current value as it is. Values that are
        /// present must be boxed doubles, or the cast throws InvalidCastException.
        /// </summary>
        private void setMargins(double pageWidth, double pageHeight)
        {
            if (State.Contains("AdditionalLeftKeepOutArea")) _additionalLeftMargin = (double)State["AdditionalLeftKeepOutArea"];
            if (State.Contains("AdditionalRightKeepOutArea")) _additionalRightMargin = (double)State["AdditionalRightKeepOutArea"];
            if (State.Contains("AdditionalTopKeepOutArea")) _additionalTopMargin = (double)State["AdditionalTopKeepOutArea"];
            if (State.Contains("AdditionalBottomKeepOutArea")) _additionalBottomMargin = (double)State["AdditionalBottomKeepOutArea"];

            // Dividing happens only when some margin is positive, so all-zero margins stay zero.
            // Example: a left keep-out of 0.5 on a page 8 wide becomes 0.0625.
            if (_additionalLeftMargin > 0 || _additionalRightMargin > 0 || _additionalTopMargin > 0 || _additionalBottomMargin > 0)
            {
                _additionalLeftMargin /= pageWidth;
                _additionalRightMargin /= pageWidth;
                _additionalTopMargin /= pageHeight;
                _additionalBottomMargin /= pageHeight;

                // On an odd duplex page the left keep-out moves to the right edge; on an even
                // duplex page only the left one is kept; without duplex both sides keep their own
                // values. Top and bottom are never mirrored. Example: left 0.0625 on page 3 gives
                // right 0.0625 and left 0.
                if (isDuplex && !isEvenPage)
                {
                    _additionalRightMargin = _additionalLeftMargin;
                    _additionalLeftMargin = 0;
                }
                else if (isDuplex && isEvenPage)
                {
                    _additionalRightMargin = 0;
                }
            }
        }
        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Set/Get the current font
        /// </summary>
        /// <value>An int that is the font #.</value>
        override public int CurrentFontNum
        {
            get { return (base.CurrentFontNum); }

            // Re-clamps the x location after the base setter, because the new font may change the
            // text's extent.
            set
            {
                base.CurrentFontNum = value;
                ConstraintLocation();
            }
        }

        /// <summary>
        /// Gets and Sets the caption
        /// </summary>
        override public string Caption
        {
            set
            {
                base.Caption = value;
                ConstraintLocation();
            }

            get { return (base.Caption); }
        }

        /// <summary>
        /// Gets the maximum x-coordinate for the text.
        /// </summary>
        /// <value>A double that represents the maximum x-coordinate.</value>
        public override double MaxX
        {
            // mHelper must be a TextHelper that also implements IEditFormHelper3, or reading this
            // property throws. Reading it also sets the helper's right margin.
            get 
            {
                // Get the original MaxX and use method of IEditFormHelper3 to update it
                ((TextHelper)mHelper).MarginSizeRight = _additionalRightMargin;                
                double max_XX = mHelper.ReadNamedDoubleParameter(ParameterNames.MaxX);
                IEditFormHelper3 helper = mHelper as IEditFormHelper3;
                double nMaxX = helper.MaxXWithMargin(_additionalLeftMargin, _additionalRightMargin);
                // For duplex products the smaller of the stored and margin-adjusted limits is
                // returned; for other products the stored MaxX is returned unchanged.
                if (max_XX < nMaxX || !isDuplex)
                    return max_XX;
                else
                    return nMaxX;
            }
        }

        /// <summary>
        /// Gets the minimum x-coordinate for the text.
        /// </summary>
        /// <value>A double that represents the minimum x-coordinate.</value>
        public override double MinX
        {
            get 
            {
                // Get the original MinX and use method of IEditFormHelper3 to update it
                ((TextHelper)mHelper).MarginSizeLeft = _additionalLeftMargin;                
                double min_XX = mHelper.ReadNamedDoubleParameter(ParameterNames.MinX);
                IEditFormHelper3 helper = mHelper as IEditFormHelper3;
                double nMinX = helper.MinXWithMargin(_additionalLeftMargin, _additionalRightMargin);
                // Unlike MaxX, the larger limit is used whether or not the product is duplex.
                if (min_XX > nMinX)
                    return min_XX;
                else
                    return nMinX;

            }
        }

        /// <summary>
        /// Gets the minimum y-coordinate for the text.
        /// </summary>
        /// <value>A double that represents the minimum y-coordinate.</value>
        public override double MinY
        {
            get 
            {
                // Get the original MinY and use method of IEditFormHelper3 to update it
                ((TextHelper)mHelper).MarginSizeTop = _additionalTopMargin;                
                double min_YY = mHelper.ReadNamedDoubleParameter(ParameterNames.MinY);
                IEditFormHelper3 helper = mHelper as IEditFormHelper3;
                double nMinY = helper.MinYWithMargin(_additionalTopMargin, _additionalBottomMargin);
                // The larger limit wins, so the top keep-out can only raise the lowest allowed y.
                if (min_YY > nMinY)
                    return min_YY;
                else
                    return nMinY;

            }
        }

        /// <summary>
        /// Gets the maximum y-coordinate for the text.
        /// </summary>
        /// <value>A double that represents the maximum y-coordinate.</value>
        public override double MaxY
        {
            get 
            { 
                // Get the original MaxY and use method of IEditFormHelper3 to update it
                ((TextHelper)mHelper).MarginSizeBottom = _additionalBottomMargin;                
                double max_YY = mHelper.ReadNamedDoubleParameter(ParameterNames.MaxY);
                IEditFormHelper3 helper = mHelper as IEditFormHelper3;
                double nMaxY = helper.MaxYWithMargin(_additionalTopMargin, _additionalBottomMargin);
                // The smaller limit wins, so the bottom keep-out can only lower the highest
                // allowed y.
                if (max_YY < nMaxY)
                    return max_YY;
                else
                    return nMaxY;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// These edits run the base change first and then ConstraintLocation, which pulls the x
        /// location back inside the bounds the new size, rotation or position may have crossed.
        /// </summary>
        public override void DecrementFont()
        {
            base.DecrementFont();
            ConstraintLocation();
        }

        public override void IncrementFont()
        {
            base.IncrementFont();
            ConstraintLocation();
        }

        public override void IncrementSize()
        {
            base.IncrementSize();
            ConstraintLocation();
        }

        /// <summary>
        /// Rotate the text.
        /// </summary>
        public override void RotateText()
        {
            base.RotateText();
            ConstraintLocation();
        }

        public override void MoveTo(double X, double Y)
        {
            base.MoveTo(X, Y);
            ConstraintLocation();
        }

        /// <summary>
        /// Copies the predicted values into the inherited location fields, then clamps only the
        /// horizontal ones to MinX and MaxX; the vertical values stay as predicted.
        /// </summary>
        public override void PredictCoordinates(string cap, double width, double height)
        {
            ((TextHelper)mHelper).MarginSizeLeft = _additionalLeftMargin;

            ((TextHelper)mHelper).PredictCoordinates(cap, width, height, 
                out xLoc, out yLoc, out minX,
                out minY, out maxX, out maxY);

            xLocation = xLoc;
            yLocation = yLoc;
            maxXLoc = maxX;
            minXLoc = minX;
            maxYLoc = maxY;
            minYLoc = minY;
            
            if (minXLoc < this.MinX)
                minXLoc = this.MinX;
            if (maxXLoc > this.MaxX)
                maxXLoc = this.MaxX;

            if (xLocation < this.MinX)
                xLocation = this.MinX;
            if (xLocation > this.MaxX)
                xLocation = this.MaxX;
        }

        /// <summary>
        /// Recomputes the margins from State on each call and then clamps the helper's stored x
        /// location into MinX to MaxX. Example: MinX 0.1 and a stored XLoc of 0.05 make XLoc 0.1.
        /// Exceptions raised here are not caught.
        /// </summary>
        public override void ConstraintLocation()
        {
            string productID = State["CURRENTPRODUCTID"].ToString();
            ProductSupportMgr.Mgr.GetProductPageSizeRequirements(productID, out _pageWidth, out _pageHeight);
            setMargins(_pageWidth, _pageHeight);
            
            ((TextHelper)mHelper).MarginSizeLeft = _additionalLeftMargin;

            if (MinX > mHelper.ReadNamedDoubleParameter(ParameterNames.XLoc))
                mHelper.WriteNamedDoubleParameter(ParameterNames.XLoc, MinX);

            // This upper check runs after the lower one, so if MinX exceeds MaxX the location ends
            // at MaxX.
            if (mHelper.ReadNamedDoubleParameter(ParameterNames.XLoc) > MaxX)
                mHelper.WriteNamedDoubleParameter(ParameterNames.XLoc, MaxX);
        }
        #endregion Public Methods
    }
}
