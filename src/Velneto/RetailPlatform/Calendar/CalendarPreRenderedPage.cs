using System;
using System.Collections.Generic;

using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.RetailPlatform.Calendar
{
    /// <summary>
    /// Represents a pre-rendered calendar page
    /// </summary>
    [Serializable]
    public class CalendarPreRenderedPage : SpecialtyPreRenderedPage, ICalendarPageInternal
    {
        [NonSerialized]
        private BackCoverAddObjectToOrderHelper mBackCoverAddObjectToOrderHelper;

        #region Constructors
        public CalendarPreRenderedPage(string imageFileName, int pageIndex, string folder)
            : base(imageFileName, pageIndex, folder)
        {
        }
        #endregion

        #region ISpecialtyProductPart implementation

        /// <summary>
        /// Used to identify the specialty product part to the Order Submittal system 
        /// </summary>
        protected override string ClassName => "Calendar";

        /// <summary>
        /// Return the key that can be used to uniquely identify a part within a specialty product.
        /// This value is expected to be unique across all languages.
        /// </summary>
        public override string SpecialtyProductCfgKey => "Calendar";

        /// <summary>
        /// Return the key that can be used to uniquely identify a part within a specialty product.
        /// This value is expected to be unique across all languages.
        /// </summary>
        public override string StorageName => "CalendarPage";
        #endregion

        #region SpecializedPreProductInfoAddObjectToOrder()

        protected override void SpecializedPreProductInfoAddObjectToOrder()
        {
            if (PartType == PartType.BackCover)
                mBackCoverAddObjectToOrderHelper = new BackCoverAddObjectToOrderHelper(this);
        }

        #endregion

        #region SpecializedPostProductInfoAddObjectToOrder()
        protected override void SpecializedPostProductInfoAddObjectToOrder()
        {
            if (mBackCoverAddObjectToOrderHelper != null)
                mBackCoverAddObjectToOrderHelper = mBackCoverAddObjectToOrderHelper.PostAddObjectToOrder();
        }
        #endregion

        /// <summary>
        /// inform the page that the CalendarGrid(s) on the page were updated.
        /// </summary>
        public void OnCalendarGridsUpdated()
        {
            SetupProductInfoAndCreateCTSFileRequired = true;
        }

        /// <summary>Sets the object that this CalendarPage is part of</summary>
        public void SetMySpecialtyProduct(ISpecialtyProduct product)
        {
            MySpecialtyProduct = product;
        }

        #region ICalendarPage

        #region inputs
        /// <summary>
        /// This method adds an input to a calendar grid date cell. 
        /// If the 'autoPosition' flag is set on the grid, all other inputs are automatically laid out 
        /// across the remaining areas on the page. 
        /// If the 'autoPosition' flag is not set on the grid, the new input is sized and centered in the grid.
        /// </summary>
        /// <param name="input">The input to add to the page.</param>
        /// <param name="gridIndex">The calendar grid index.</param>
        /// <param name="calendarDay">The date to populate.</param>
        /// <param name="existingInput">The current input in the calendar grid date cell. Null if there is no input in the cell.</param>
        /// <returns>true if successful; false otherwise.</returns>
        public bool AddInputToCalendarGridDate(IProductCompoundInput input, int gridIndex, int calendarDay, out IProductCompoundInput existingInput)
        {
            throw new NotImplementedException("CalendarPreRenderedPage cannot add an input to a CalendarGrid cell");
        }

        /// <summary>
        /// This method adds an input to a calendar grid date cell. If the calendar grid date cell already has a 
        /// corresponding input that is bigger than the new, the new input replaces the current input plus the padding 
        /// needed to full up the cell. If no corresponding input exists, the new input is sized and centered in the cell.
        /// NOTE: CalendarPreRenderedPage DOES NOT support this API since HoleIDs are not represented in an XML file
        /// </summary>
        /// <param name="input">The input to add to the page.</param>
        /// <param name="gridIndex">The calendar grid index.</param>
        /// <param name="cellIndex">The calendar grid cell index within the grid calendarGridIndex.</param>
        /// <param name="existingInput">The current input in the calendar grid date cell. Null if there is no input in the cell.</param>
        /// <returns>true if successful; false otherwise.</returns>
        public bool AddInputToCalendarGridCell(IProductCompoundInput input, int gridIndex, int cellIndex, out IProductCompoundInput existingInput)
        {
            throw new NotImplementedException("CalendarPreRenderedPage cannot add an input to a CalendarGrid cell");
        }

        /// <summary>
        /// NOTE: CalendarPreRenderedPage DOES NOT support this API since HoleIDs are not represented in an XML file
        /// </summary>
        /// <param name="gridIndex">Index of the grid.</param>
        /// <returns>IProductInputHoles that represent the calendar grid cells</returns>
        public List<IProductInputHole> GetCellHolesForGrid(int gridIndex)
        {
            throw new NotImplementedException("CalendarPreRenderedPage cannot return the cells for a CalendarGrid");
        }

        /// <summary>
        /// Returns a TextBox with certain properties set to values that are likely to be reasonable for a CalendarPage,
        /// based on the specified calendar page language.
        /// If the dev knows which CalendarGrid the textbox should be added to, supplying this parameter will returns a TextBox
        /// with certain properties set to values likely to be reasonable for text that is to be added to a CalendarGrid,
        /// based on the specified calendar page language.
        /// </summary>
        /// <param name="language">The language code on the calendar with no country component (ex. "en"). Use iso-2.</param>
        /// <param name="isForCalendarGrid">Flag to determine the default properties to be added to the textbox.</param>
        /// <returns>TextBox with certain properties set to values likely to be reasonable for a specific language and
        ///     CalendarGridIndex.  setting 'CalendarGridIndex' to anything other that '-1' will throw.</returns>
        /// <exception cref="NotImplementedException">Thrown if the textbox is to be added to a CalendarGrid.</exception>
        public ITextBox TextBoxWithDefaultProperties(string language, bool isForCalendarGrid = false)
        {
            ITextBox tb = base.TextBoxWithDefaultProperties(language);

            if (isForCalendarGrid)
                throw new NotImplementedException("CalendarPreRenderedPage cannot return a textbox");

            return tb;
        }
        #endregion

        #endregion


    }
}
