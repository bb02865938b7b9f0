using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.RetailPlatform.Calendar
{
    /// <summary>
    /// Class to implement the IProductPart/ISpecialtyPage interface for calendar pages
    /// </summary>
    [Serializable]
    public class CalendarFFPage : Velneto.RetailPlatform.SpecialtyProduct.Common.SpecialtyFFPage, ICalendarPageInternal
    {
        [NonSerialized] private BackCoverAddObjectToOrderHelper mBackCoverAddObjectToOrderHelper;

        #region Constructors

        public CalendarFFPage(IProductInfo20 productInfo, int pageIndex, string folder)
            : base(productInfo, pageIndex, folder)
        {
        }

        public CalendarFFPage(IProductInfo20 productInfo, int pageIndex, string folder, bool createPageHoles, params HoleDescriptor[] inputDescriptors)
            : base(productInfo, pageIndex, folder, createPageHoles, inputDescriptors)
        {
        }

        #endregion

        #region ICalendarPageInternal, ICalendarPage Implementation

        #region SpecialtyProductPart override implementations

        /// <summary>
        /// Gets the Specialty Product Specific class name 
        /// </summary>
        protected override string ClassName
        {
            get { return "Calendar"; }
        }

        /// <summary>
        /// Get the product key from the app.config file(mapping to the productcode) needed for the ISpecialtyFactory.RetreiveBillingInfo.
        /// </summary>
        public override string SpecialtyProductCfgKey
        {
            get { return "Calendar"; }
        }

        /// <summary>
        /// This property returns the storage name for the calendar page
        /// </summary>
        public override string StorageName
        {
            get { return "CalendarPage"; }
        }

        // Flip back covers of duplex calendars at the "beginning" of AddObjectToOrder,
        // and put things back the way they were at the "end".
        protected override void SpecializedPreProductInfoAddObjectToOrder()
        {
            base.SpecializedPreProductInfoAddObjectToOrder();
            if(this.PartType == PartType.BackCover)
            {
                mBackCoverAddObjectToOrderHelper = new BackCoverAddObjectToOrderHelper(this);
            }
        }

        protected override void SpecializedPostProductInfoAddObjectToOrder()
        {
            if(mBackCoverAddObjectToOrderHelper != null)
            {
                mBackCoverAddObjectToOrderHelper = mBackCoverAddObjectToOrderHelper.PostAddObjectToOrder();
            }
        }

        #endregion

        /// <summary>
        /// Event handler to be called from CalendarImpl.My_PropertyChanged when a calendar wishes to notify a 
        /// calendar page that the number of CalendarGrids within the calendar have changed.
        /// </summary>
        public void OnCalendarGridsUpdated()
        {
            //set to true so that CTS will be regenerated when checkout or add to order is called
            SetupProductInfoAndCreateCTSFileRequired = true;
        }

        public void SetMySpecialtyProduct(ISpecialtyProduct product)
        {
            MySpecialtyProduct = product;
        }


        public bool AddInputToCalendarGridDate(IProductCompoundInput input, int gridIndex, int calendarDay, out IProductCompoundInput existingInput)
        {
            throw new NotImplementedException("CalendarFFPage cannot add an input to a CalendarGrid cell");
        }

        public bool AddInputToCalendarGridCell(IProductCompoundInput input, int gridIndex, int cellIndex, out IProductCompoundInput existingInput)
        {
            throw new NotImplementedException("CalendarFFPage cannot add an input to a CalendarGrid cell");
        }

        public List<IProductInputHole> GetCellHolesForGrid(int gridIndex)
        {
            throw new NotImplementedException("CalendarFFPage cannot return the cells for a CalendarGrid");
        }

        /// <summary>
        /// Create a TextBox with ColorInformation. The TextBox is initialized with default
        /// MaxChar and font scale limits so the font will automatically resize as text box hole
        /// is resized using the same ammount as the box itself. This applies the default calendar page font.
        /// </summary>
        /// <param name="language">The locale string that specifies the language of the TextBox.</param>
        /// <param name="isForCalendarGrid">Whether the textbox is used inside a CalendarGrid</param>
        /// <returns>Instnace of TextBox</returns>
        public Velneto.RetailPlatform.Imaging.ImageObjects.ITextBox TextBoxWithDefaultProperties(string language, bool isForCalendarGrid = false)
        {
            ITextBox textBox = base.TextBoxWithDefaultProperties(language);
            if (isForCalendarGrid)
            {
                throw new NotImplementedException("CalendarFFPage cannot return a textbox");
            }
            return textBox;
        }
        #endregion
    }
}
