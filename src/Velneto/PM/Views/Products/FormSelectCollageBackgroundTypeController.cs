using System;




using Velneto.RetailPlatform.ProductSupport;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;

using FormCollageHoleSelection = Velneto.PM.Views.SelectionViews;


using mike = Velneto.PM.MIKEObjects;

using Sessions = Velneto.PM.Common.Session;


namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// A controller class used to control the collage background type selection view.
    /// </summary>
    [System.CLSCompliant(false)]
    public class FormSelectCollageBackgroundTypeController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, 
        FormCollageHoleSelection.IController
    {
        protected LoggingHelper _logger;

        #region Initialization
        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="navigator"></param>
        public FormSelectCollageBackgroundTypeController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) :
            base(navigator)
        {
            _logger = new LoggingHelper("FormSelectCollageBackgroundType");
        }

        /// <summary>
        /// Called each time this view is triggered.
        /// </summary>
        public virtual void EnteringForm()
        {
        }

        #endregion Initialization

        #region Implementation
        /// <summary>
        /// Called when a button is pressed within the view that this controller controls.  It determines
        /// which Navigation path is used.  This is required to implement the IController interface.
        /// </summary>
        /// <param name="tag">The tag field of the button that was pressed.</param>
        public virtual bool MenuButtonPressed(string tag)
        {
            State["COLLAGEBACKGROUNDTYPE"]=tag;

            if (tag.Equals("picture") && !State.Contains("thumbnail-cache-table"))
            {
                tag = "selectdevice";
            }
            Navigate(tag);
            return false;
        }
        #endregion Implementation
    }
}
