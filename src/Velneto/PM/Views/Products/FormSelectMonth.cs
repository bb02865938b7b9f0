using System.Collections;

namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// The calendar's month selection screen (its starting month, or months, of the calendar; the screen is not in the
    /// first commit): its contract with the controller (FormSelectMonthController).
    /// </summary>
    public static class FormSelectMonth
    {
        public interface IController
        {
            bool SkipForm();
            void EnteringForm();
            Microsoft.ApplicationBlocks.UIProcess.ViewChange ShouldShowForm();
            ArrayList getAllMonths();
            ArrayList getAllYears(ArrayList months);
            int doRadioClick(int newPos);
            int CurrentPage { get; set; }
            bool FirstMonth { get; set; }
            int toGlobalInd(int ind);
            bool isChecked(int ind);
            bool isEnabled(int ind);
            bool WholeYear { get; }
            bool Exactly12Months { get; }
            int WholeYearBreakMonth { get; }
            bool bStaticMonths { get; }
            string FormattedOrderTotal { get; }
            bool ShowOrderTotal { get; }
        }
    }
}
