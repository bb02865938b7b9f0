using System;
using System.Linq;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.ObjectServices;
using System.Globalization;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.BusinessObjects.Inserters;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    #region CalendarGridHole

    /// <summary>
    /// A fixed-aspect-ratio ProductInput whose per-cell regions are supplied
    /// by the CalendarGrid object assigned to it.
    /// </summary>
    [Serializable]
    public class ProductInputCalendarGridHole : ProductInputManualHole, IProductInputCalendarGridHole
    {
        /// <summary>
        /// Needed by gemini to map from hole to cell. Gemini needs this data to makefinal image from hole data. 
        /// </summary>
        public CalendarGrid CalendarGrid { get; set; }

        /// <summary>
        /// Basic constructor.  Passes most work through to ProductInputManualHole.
        /// </summary>
        public ProductInputCalendarGridHole(
                                            Roi gridNonNormalizedRoi,
                                            double pageWidth,
                                            double pageHeight,
                                            string dayNameFormat) :
            base(new HoleDescriptor(HoleTypeEnum.CalendarGridHole, gridNonNormalizedRoi), pageWidth, pageHeight)
        {
            DayNameFormat = dayNameFormat;

            this.CalendarGrid = null;
        }

        /// <summary>
        /// This object shares the InputNonNormalizedRoi value with the HoleDescriptor
        /// member instead of holding its own separate copy.
        /// </summary>
        public override Roi InputNonNormalizedRoi
        {
            get
            {
                return base.HoleDescriptor.InputNonNormalizedRoi;
            }
            set
            {
                //sets the underlying base class value
                base.HoleDescriptor.InputNonNormalizedRoi = value;
            }
        }

        /// <summary>
        /// Calendar holes always have a fixed aspect ratio, so it is read-only here.
        /// </summary>
        public override bool IsFixedAspectRatio
        {
            get
            {
                return true;
            }
            set
            {
                throw new Exception("IsFixedAspectRatio is not settable on a calendar grid hole");
            }
        }

        /// <summary>
        /// There are many image regions per hole, each unique to a specific cell,
        /// so no single region is returned here.
        /// </summary>
        public override Roi ImageWithBorderNonNormalizedRoi
        {
            get
            {
                return (null);
            }
        }

        /// <summary>
        /// Same as the above comment
        /// </summary>
        public override Roi ImageWithShadowNonNormalizedRoi
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Same as the above comment
        /// </summary>
        public override ITextBoxRois TextBlockNonNormalizedRois
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Same as the above comment
        /// </summary>
        public override ITextBoxRois[] CaptionsNonNormalizedRois
        {
            get
            {
                return null;
            }
        }

        #region IProductInputCalendarGridHole Members

        /// <summary>
        /// Calendar grid holes are never captionable.
        /// </summary>
        public override bool Captionable
        {
            get { return false; }
        }

        /// <summary>
        /// dayNameFormat should be available even if CalendarGrid is not yet instantiated.
        /// </summary>
        public string DayNameFormat { get; set; }

        public bool AcceptsUserImages
        {
            get
            {
                if (null != CalendarGrid && CalendarGrid.AcceptsUserImages)
                {
                    return true;
                }
                return false;
            }
        }

        public bool AcceptsUserText
        {
            get
            {
                if (null != CalendarGrid && CalendarGrid.AcceptsUserText)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Future API.  cellIndex is start-at-1.
        /// </summary>
        /// <param name="cellIndex"></param>
        /// <returns></returns>
        public Roi DateRegionForCell(int cellIndex)
        {
            //Return the overall vignette ROI in this case
            if (!AcceptsUserImages && !AcceptsUserText)
                return ImageNonNormalizedRoi;

            return CalendarGrid.DateRegionForCell(cellIndex);
        }

        /// <summary>
        /// Future API.  cellIndex is start-at-1.
        /// </summary>
        /// <param name="cellIndex"></param>
        /// <returns></returns>
        public Roi DateTextRegionForCell(int cellIndex)
        {
            //Return the overall vignette ROI in this case
            if (!AcceptsUserImages && !AcceptsUserText)
                return ImageNonNormalizedRoi;

            return CalendarGrid.DateTextRegionForCell(cellIndex);
        }

        /// <summary>
        /// Future API.  cellIndex is start-at-1.
        /// </summary>
        /// <param name="cellIndex"></param>
        /// <returns></returns>
        public Roi DateContentRegionForCell(int cellIndex)
        {
            //Return the overall vignette ROI in this case
            if (!AcceptsUserImages && !AcceptsUserText)
                return ImageNonNormalizedRoi;

            return CalendarGrid.DateContentRegionForCell(cellIndex);
        }

        /// <summary>
        /// Future API.  cellIndex is start-at-1.
        /// </summary>
        /// <param name="cellIndex"></param>
        /// <returns></returns>
        public Roi TextRegionForCell(int cellIndex)
        {
            //Return the overall vignette ROI in this case
            if (!AcceptsUserImages && !AcceptsUserText)
                return ImageNonNormalizedRoi;

            return CalendarGrid.TextRegionForCell(cellIndex);
        }

        /// <summary>
        /// Future API.  cellIndex is start-at-1.
        /// </summary>
        /// <param name="cellIndex"></param>
        /// <returns></returns>
        public Roi ContentRegionForCell(int cellIndex)
        {
            //Return the overall vignette ROI in this case
            if (!AcceptsUserImages && !AcceptsUserText)
                return ImageNonNormalizedRoi;

            return CalendarGrid.ContentRegionForCell(cellIndex);
        }

        #endregion IProductInputCalendarGridHole Members
    }
    #endregion CalendarGridHole
}
