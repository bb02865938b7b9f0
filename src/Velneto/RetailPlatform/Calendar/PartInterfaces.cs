using System.Collections.Generic;

using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.RetailPlatform.Calendar
{
    /// <summary>Calendar type</summary>
    public enum CalendarType { Duplex = 0, Simplex, Annual }

    /// <summary>Represents an ICalendar product</summary>
    public interface ICalendar : ISpecialtyPagedProduct, IConvertProductInput, IHaveMetadataOnImageItems, IConvertToCustomerProject
    {
        /// <summary>
        /// Gets the theme.
        /// </summary>
        /// <value>The theme.</value>
        ICalendarTheme Theme { get; }
        /// <summary>
        /// Gets the type of the calendar.
        /// </summary>
        /// <value>The type of the calendar.</value>
        CalendarType CalendarType { get; }
        /// <summary>
        /// Gets the language.
        /// </summary>
        /// <value>The language.</value>
        string Language { get; }
        /// <summary>
        /// Gets the 1-based start month.
        /// </summary>
        /// <value>The month.</value>
        int StartMonth { get; }
        /// <summary>
        /// Gets the start year.
        /// </summary>
        /// <value>The year.</value>
        int StartYear { get; }
        /// <summary>
        /// Gets the number of months in calendar.
        /// </summary>
        /// <value>The number of months.</value>
        int NumberOfMonths { get; }
        /// <summary>
        /// Gets or sets the first day of week.
        /// DayOfWeek cast as int
        /// the default is Sunday = 0
        /// </summary>
        /// <value>The first day of week.</value>
        int FirstDayOfWeek { get; set; }
        /// <summary>
        /// Replaces the part at the specified partIndex with a free-form page which contains the same PageHoles as the original part.
        /// The free-form part cannot be associated with a project template, doesn't update on reorder, and the PageHoles can potentially 
        /// be removed or changed without losing the design or any PageHoles on the page.
        /// NOTE: Does not save state.
        /// </summary>
        /// <param name="partIndex">Index of the part to replace with a free-form part.</param>
        /// <param name="bRemovedInputsAreRemovedFromProduct">if true, removed inputs are also removed from the product.</param>
        /// <param name="inputDescriptors">Hole descriptors for each desired image hole. This is used to determine how many PageHoles are available in the free-form page. </param>
        /// <returns>The replaced part (as type ISpecialtyProductPart)</returns>
        ISpecialtyProductPart ReplaceWithFreeFormPart(int partIndex, bool bRemovedInputsAreRemovedFromProduct,
                                                      params HoleDescriptor[] inputDescriptors);

        /// <summary>
        /// Replaces the part at the specified partIndex with an NGLU.
        /// NOTE: Does not save state.
        /// </summary>
        /// <param name="partIndex">Index of the part to replace with an NGLU.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if there are not at least 2 pages in the product</exception>
        /// <exception cref="System.ArgumentException">Thrown if the part does not implement IPhotoProductPartInternal</exception>
        /// <returns>The replaced part (as type ISpecialtyProductPart)</returns>
        ISpecialtyProductPart ReplaceWithAutoLayoutPart(int partIndex);

        /// <summary>
        /// This method adds an input to a calendar grid date cell. 
        /// If the 'autoPosition' flag is set on the grid, all other PageHoles are automatically laid out 
        /// across the remaining areas on the page. 
        /// If the 'autoPosition' flag is not set on the grid, the new input is sized and centered in the grid.
        /// </summary>
        /// <param name="input">The input to add to the page.</param>
        /// <param name="partIndex">The index of the part to change.</param>
        /// <param name="gridIndex">The calendar grid index.</param>
        /// <param name="calendarDay">The date to populate..</param>
        /// <returns>The part (as ISpecialtyProductPart) that the input was inserted into.
        ///     Returns the same page if successful; a new page if unsuccessful</returns>
        ISpecialtyProductPart InsertIntoCalendarGridDate(IProductCompoundInput input, int partIndex, int gridIndex, int calendarDay);

        /// <summary>
        /// This method adds an input to a calendar grid date cell. If the calendar grid date cell already has a 
        /// corresponding input that is bigger than the new, the new input replaces the current input plus the padding 
        /// needed to full up the cell. If no corresponding input exists, the new input is sized and centered in the cell.
        /// </summary>
        /// <param name="input">The input to add to the page.</param>
        /// <param name="partIndex">The index of the part to change.</param>
        /// <param name="gridIndex">The calendar grid index.</param>
        /// <param name="cellIndex">The calendar grid cell index within the grid calendarGridIndex.</param>
        /// <returns>The part (as ISpecialtyProductPart) that the input was inserted into.
        ///     Returns the same page if successful; a new page if unsuccessful</returns>
        ISpecialtyProductPart InsertIntoCalendarGridCell(IProductCompoundInput input, int partIndex, int gridIndex,
                                                              int cellIndex);

        /// <summary>
        /// Get the page number and grid index of the grid containing the values for the specified month and year. 
        /// </summary>
        /// <param name="month">1-based index of required month</param>
        /// <param name="year">The year.</param>
        /// <param name="pageIndex">0-based index of the page containing the required month</param>
        /// <param name="gridIndex">0-based index of the grid containing the required month</param>
        void GetGrid(int month, int year, out int pageIndex, out int gridIndex);

        /// <summary>
        /// Gets the indexes of the grids that are eligible to accept specialty content such as weddings, age up, down, and Other.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>        
        /// <returns>A collection of grid indexes</returns>
        int[] IndexesOfGridsThatAcceptContent(int pageIndex);
    }

    /// <summary>A CalendarPage</summary>
    public interface ICalendarPage : ISpecialtyPage, IThemeableProductPart, IConvertToCustomerProject
    {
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
        bool AddInputToCalendarGridDate(IProductCompoundInput input, int gridIndex, int calendarDay, out IProductCompoundInput existingInput);

        /// <summary>
        /// This method adds an input to a calendar grid date cell. If the calendar grid date cell already has a 
        /// corresponding input that is bigger than the new, the new input replaces the current input plus the padding 
        /// needed to full up the cell. If no corresponding input exists, the new input is sized and centered in the cell.
        /// </summary>
        /// <param name="input">The input to add to the page.</param>
        /// <param name="gridIndex">The calendar grid index.</param>
        /// <param name="cellIndex">The calendar grid cell index within the grid calendarGridIndex.</param>
        /// <param name="existingInput">The current input in the calendar grid date cell. Null if there is no input in the cell.</param>
        /// <returns>true if successful; false otherwise.</returns>
        bool AddInputToCalendarGridCell(IProductCompoundInput input, int gridIndex, int cellIndex, out IProductCompoundInput existingInput);

        /// <summary>
        /// Returns a collection of all the CalendarGridCell objects from all the calendar grids on the page.
        /// Only CalendarGrids which have percent metrics will return any objects.
        /// </summary>
        /// <returns></returns>
        List<IProductInputHole> GetCellHolesForGrid(int gridIndex);

        /// <summary>
        /// Returns a TextBox with certain properties set to values that are likely to be reasonable for a CalendarPage,
        /// based on the specified calendar page language.
        /// If the dev knows which CalendarGrid the textbox should be added to, supplying this parameter will returns a TextBox
        /// with certain properties set to values likely to be reasonable for text that is to be added to a CalendarGrid,
        /// based on the specified calendar page language.
        /// </summary>
        /// <param name="language">The language code on the calendar with no country component (ex. "en"). Use iso-2.</param>
        /// <param name="isForCalendarGrid">Flag to detemrine the default properties to be added to the textbox.</param>
        /// <returns>TextBox with certain properties set to values likely to be reasonable for a specific language and
        ///     CalendarGridIndex.  setting 'CalendarGridIndex' to anything other that '-1' will throw. </returns>
        ITextBox TextBoxWithDefaultProperties(string language, bool isForCalendarGrid = false);
    }

    /// <summary>A CalendarPage with internal visibility</summary>
    public interface ICalendarPageInternal : ICalendarPage
    {
        /// <summary>
        /// inform the page that the CalendarGrid(s) on the page were updated.
        /// </summary>
        void OnCalendarGridsUpdated();

        /// <summary>Sets the object that this CalendarPage is part of</summary>
        void SetMySpecialtyProduct(ISpecialtyProduct product);
    }
}
