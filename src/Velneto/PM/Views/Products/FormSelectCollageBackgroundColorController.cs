/*
 * Backs a kiosk screen that picks a collage background color, implementing the controller
 * interface of the nine-button color form. When a button is picked, its tag is saved in shared
 * State as the color and the "continue" transition runs. The app-related members do nothing.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Form9Buttons = Velneto.PM.Views.Products.FormSelectManualColorController;
using Velneto.RetailPlatform.Device;

namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// Summary description for FormSelectCollageBackgroundColorController.
    /// </summary>
    public class FormSelectCollageBackgroundColorController : KioskFormController, Form9Buttons.IController
    {       
        protected LoggingHelper _logger = new LoggingHelper("FormSelectCollageBackgroundColorController");
  
        public FormSelectCollageBackgroundColorController(Navigator navigator)
            : base(navigator)
        {
            
        }        

        #region IController Members

        public virtual void EnteringForm()       
        {
            _logger.LogDebug("entering FormSelectCollageBackgroundColor");
        }

        public virtual void ButtonSelected(string tag)
        {
            // The tag is written before navigating so the screen reached through "continue" can
            // already read the chosen color from State.
            State["AutoCollageBackgroundColor"] = tag;
            this.Navigate("continue");
        }

        public virtual void ButtonSelected(string tag, string app)
        {            
        }        

        public virtual void Applications(string[] apps)
        {            
        }

        public virtual ViewChange ShouldShowForm()
        {            
            // The screen is shown unconditionally.
            return ViewChange.ShowForm; 
        }

        #endregion

    }
}
