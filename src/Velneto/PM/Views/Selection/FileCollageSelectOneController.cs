using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using PlatImg = Velneto.RetailPlatform.Imaging.ImageObjects;
using PlatLogging = Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Selection
{
    /// <summary>
    /// For the COLLAGE experience, we can't ship an application that can be
    /// used to choose individual asset files to open, despite what the base
    /// class gives us.  We need directory and file interaction cognizant of
    /// image assets and image asset groups.
    /// </summary>
    public class FileCollageSelectOneController : FileInputSelectOneController
    {
        PlatLogging.LoggingHelper _logger = new PlatLogging.LoggingHelper("FileCollageSelectOneController");

        public FileCollageSelectOneController(Navigator navigator)
            : base(navigator)
        {
        }

        #region Public Methods
        public override bool ShowTheChangeDeviceButton()
        {
            // Sent back here in this COLLAGE experience, we need to
            // show the button!
            return true;
        }

        public override bool ShowThePreviousButton()
        {
            // In the COLLAGE app, we need to allow customer to go backwards
            return true;
        }
        #endregion
    }
}
