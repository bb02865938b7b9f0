/*
 * Keeps the base file select-one behaviour but takes the change-device button's visibility from
 * the ViewSettingsChangeDeviceButton setter instead of the "SkipToThumbs" state entry; the base's
 * ShowThePreviousButton and MessageKey call the overridden ShowTheChangeDeviceButton, so they
 * follow this flag too.
 */
using Velneto.PM.Common;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views;
using UIProcess = Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.Views.Selection
{
    internal class FilePhotoBookSelectOneController : FileInputSelectOneController
    {
        private LoggingHelper _logger;

        public FilePhotoBookSelectOneController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FilePhotoBookSelectOneController");
        }

        public override bool ViewSettingsChangeDeviceButton
        {
            set { _showChangeDeviceButton = value; }
        }

        public override bool ShowTheChangeDeviceButton()
        {
            return _showChangeDeviceButton;
        }

        /// <summary>
        /// Stays false until the setter runs, so by default the change-device button is hidden and
        /// the previous button is shown.
        /// </summary>
        private bool _showChangeDeviceButton = false;
    }


}
