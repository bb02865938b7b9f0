using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.RetailPlatform.Calendar
{
    /// <summary>
    /// A calendar page laid out by a CTS file (a theme's month, cover or annual page). Its calendar grids are holes
    /// whose input is the grid's month (ICalendarMonth); a picture put on a cell of a grid gets a cell hole of its own
    /// over the cell's content region (ProductInputCalendarGridCellHole), which goes again with its input.
    /// </summary>
    [Serializable]
    public class CalendarCTSPage : SpecialtyCTSPage, ICalendarPageInternal
    {
        [NonSerialized]
        private BackCoverAddObjectToOrderHelper mBackCoverAddObjectToOrderHelper;

        #region Constructors

        /// <summary>
        /// The annual calendar's page, the width and height of the calendar itself.
        /// </summary>
        public CalendarCTSPage(IProductInfo20 productInfo, string ctsFileName, int pageIndex, string folder, double width, double height)
            : base(productInfo, ctsFileName, pageIndex, folder, (double?)width, (double?)height)
        {
        }

        public CalendarCTSPage(IProductInfo20 productInfo, string ctsFileName, int pageIndex, string folder, bool createPageHoles,
            double? pageWidthOverride, double? pageHeightOverride)
            : base(productInfo, ctsFileName, pageIndex, folder, createPageHoles, pageWidthOverride, pageHeightOverride)
        {
        }

        #endregion

        #region ISpecialtyProductPart implementation

        protected override string ClassName => "Calendar";

        public override string SpecialtyProductCfgKey => "Calendar";

        public override string StorageName => "CalendarPage";

        #endregion

        // Flip back covers of duplex calendars at the "beginning" of AddObjectToOrder,
        // and put things back the way they were at the "end".
        protected override void SpecializedPreProductInfoAddObjectToOrder()
        {
            base.SpecializedPreProductInfoAddObjectToOrder();
            if (PartType == PartType.BackCover)
                mBackCoverAddObjectToOrderHelper = new BackCoverAddObjectToOrderHelper(this);
        }

        protected override void SpecializedPostProductInfoAddObjectToOrder()
        {
            if (mBackCoverAddObjectToOrderHelper != null)
                mBackCoverAddObjectToOrderHelper = mBackCoverAddObjectToOrderHelper.PostAddObjectToOrder();
        }

        public void OnCalendarGridsUpdated()
        {
            //set to true so that CTS will be regenerated when checkout or add to order is called
            SetupProductInfoAndCreateCTSFileRequired = true;
        }

        public void SetMySpecialtyProduct(ISpecialtyProduct product)
        {
            MySpecialtyProduct = product;
        }

        #region ICalendarPage

        /// <summary>
        /// Puts the input on the cell of the day of the grid's month (see AddInputToCalendarGridCell).
        /// </summary>
        public bool AddInputToCalendarGridDate(IProductCompoundInput input, int gridIndex, int calendarDay, out IProductCompoundInput existingInput)
        {
            existingInput = null;
            ICalendarMonth month = GridMonth(gridIndex);
            if (month == null || calendarDay < 1 || calendarDay > month.NumberOfDaysInMonth)
                return false;
            return AddInputToCalendarGridCell(input, gridIndex, month.CellIndexForDay(calendarDay), out existingInput);
        }

        /// <summary>
        /// Puts the input on the cell of the grid. False when the hole is no grid, the grid takes no pictures, or the
        /// cell holds an input already (existingInput: the caller swaps them).
        /// </summary>
        public bool AddInputToCalendarGridCell(IProductCompoundInput input, int gridIndex, int cellIndex, out IProductCompoundInput existingInput)
        {
            existingInput = null;
            ICalendarMonth month = GridMonth(gridIndex);
            IProductInputCalendarGridHole grid = month == null ? null : Holes[gridIndex] as IProductInputCalendarGridHole;
            if (grid == null || !grid.AcceptsUserImages)
                return false;

            IProductInputHole cell = GetCellHolesForGrid(gridIndex).FirstOrDefault(h => CellDescriptor(h).CellIndex == cellIndex);
            if (cell != null && cell.Input != null)
            {
                existingInput = cell.Input;
                return false;
            }
            if (cell == null)
            {
                var region = month.DayForCellIndex(cellIndex) > 0 ? grid.DateContentRegionForCell(cellIndex) : grid.ContentRegionForCell(cellIndex);
                cell = new ProductInputCalendarGridCellHole(
                    new CalendarGridCellHoleDescriptor(HoleTypeEnum.CalendarGridCellHole, region, month.Year, month.Month, cellIndex), PageWidth, PageHeight);
                Holes.Add(cell);
            }
            OnCalendarGridsUpdated();
            return AddInputs(new[] { Holes.IndexOf(cell) }, input);
        }

        /// <summary>
        /// The cell holes of the grid's month.
        /// </summary>
        public List<IProductInputHole> GetCellHolesForGrid(int gridIndex)
        {
            ICalendarMonth month = GridMonth(gridIndex);
            if (month == null)
                return new List<IProductInputHole>();
            return Holes.Where(h => CellDescriptor(h) != null && CellDescriptor(h).Year == month.Year && CellDescriptor(h).Month == month.Month).ToList();
        }

        /// <summary>
        /// A text box with the calendar page's default font and colour, for the page or a grid cell alike.
        /// </summary>
        public ITextBox TextBoxWithDefaultProperties(string language, bool isForCalendarGrid = false)
        {
            return base.TextBoxWithDefaultProperties(language);
        }

        #endregion

        private ICalendarMonth GridMonth(int gridIndex)
        {
            if (gridIndex < 0 || gridIndex >= Holes.Count || !(Holes[gridIndex] is IProductInputCalendarGridHole))
                return null;
            return Holes[gridIndex].Input as ICalendarMonth;
        }

        private static ICalendarGridCellHoleDescriptor CellDescriptor(IProductInputHole hole)
        {
            IProductInputManualHole manualHole = hole as ProductInputCalendarGridCellHole;
            return manualHole == null ? null : manualHole.HoleDescriptor as ICalendarGridCellHoleDescriptor;
        }
    }
}
