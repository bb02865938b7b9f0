using System;

namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// The methods for a controller that navigates through the UIP.
    /// </summary>
    public interface IUipNavigationController
    {
        BeforeNavigateHandler BeforeNavigateCallback { set; }

        [Obsolete("The form should not tell the controller where to navigate, only when. Use the UipNavigate method.")]
        void NavigateTo(string uipNavigateValue);

        void NavigateUip();
    }
}
