/*
 * Backs a kiosk selection screen whose two actions may store a chosen value in
 * State["SelectionValue"] and then either navigate or redirect to the given target, each returning
 * false.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.TaskEndManagement;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.MainScreen
{
	[CLSCompliant(false)]
    public class FormKioskFourUpSelectionController: KioskFormController, FormKioskFourUpSelection.IController
	{
		public FormKioskFourUpSelectionController(Navigator navigator) : base(navigator)
		{
            _logger = new LoggingHelper("FormKioskFourUpSelectionController");
		}
        public virtual void EnteringForm()
        {
        }
        protected LoggingHelper _logger;
        public virtual bool GoNavigate(String where, String save)
        {
            // A null or empty save leaves any earlier SelectionValue in place, and the value is
            // stored before the form is left.
            if (save != null && save.Length > 0)
                this.State["SelectionValue"] = save;
            this.Navigate(where);
            return false;
        }
        public virtual bool GoRedirect(String where, String save)
        {
            if (save != null && save.Length > 0)
                this.State["SelectionValue"] = save;
            this.Redirect(where);
            return false;
        }
    }
}
