/*
 * Controller for a kiosk screen where the customer picks a hole count. The pressed button's tag is
 * saved in shared State under "image-hole-count", and the flow then moves on through the
 * "continue" navigation. On entry it also records a startup time in State, which later entries
 * never overwrite.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Products
{
    [System.CLSCompliant(false)]
    public class FormCollageHoleSelectionController : KioskFormController, FormCollageHoleSelection.IController
	{
		#region Declarations

        protected LoggingHelper _logger;
        protected string _currentMenu;
        protected bool _moreShoppingMode;

        protected ArrayList _topMenus;
        protected ArrayList _bottomMenus;
        protected ArrayList _allMenus;

		#endregion

		#region Constructor, Finalize
        public FormCollageHoleSelectionController(Navigator navigator)
			: base(navigator)
		{
            _logger = new LoggingHelper("FormCollageHoleSelectionController");
        }

		#endregion

        #region IKioskModelController Members
        /// <summary>
        /// Setup the form if it is the first time set up
        /// </summary>
        public virtual void EnteringForm()
        {
            // The Contains check keeps the first recorded value, so re-entering this form leaves
            // the original startup time in place.
            if (!State.Contains("DateTime-system-startup"))
            {
                // Initialize startup time in state
                State["DateTime-system-startup"] = DateTime.Now;
            }
        }
        #endregion

        #region IController Members (See IController for method descriptions)

        /// <summary>
        /// Handle menu button pressed
        /// </summary>
        /// <param name="tag"></param>
        public virtual bool MenuButtonPressed(string tag)
        {
            // Save the hole count
            State["image-hole-count"] = tag;
            
            // State is written before Navigate so that the view reached through "continue" can
            // already read the chosen hole count.
            Navigate("continue");
            return false;
        }
        #endregion
    }
}
