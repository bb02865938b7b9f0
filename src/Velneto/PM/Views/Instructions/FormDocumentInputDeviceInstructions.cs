/*
 * Adapts the file-input USB device instructions controller for documents by overriding three
 * members with constants: instructional text is always shown, the no-flash-drive key names a
 * document-specific entry, and the action navigation value is "continue". The navigator goes
 * straight to the base constructor and no state is kept here.
 */
using Velneto.RetailPlatform.DeviceManager;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.FileCaptureDevice;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Instructions
{
    public class DocumentInputUSBDeviceInstructionsController : 
        FileInputUSBDeviceInstructionsController
    {
        
        public DocumentInputUSBDeviceInstructionsController(Navigator navigator)
			: base(navigator)
		{
		}
        
        public override bool ShowInstructionalText()
        {
            return true;
        }
        protected override string NoFlashDriveDBKey
        {
            get
            {
                return "FormFileInputDeviceInstructionsDocument.NoFlashDrive";
            }
        }

        protected override string ActionNavigateValue
        {
            get
            {
                return "continue";
            }
        }
    }
}
