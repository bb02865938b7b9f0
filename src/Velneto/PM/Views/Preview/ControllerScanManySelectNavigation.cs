using System;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Device;

using Velneto.PM.Common.Session;
using Velneto.PM.OrderManagementSupport;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Preview
{
    public class ControllerScanManySelectNavigation : KioskMessageBoxControllerBase
    {
        public ControllerScanManySelectNavigation(Navigator navigator)
            : base(navigator)
        {
        }

        public virtual ViewChange InitializeKioskFormView()
        {
            Navigate("UsingDocumentScanner");
            return ViewChange.Exit;
        }

        public override void DialogButtonPressed(int index)
        {
            //This controller does not implement the abstract base class properly -- does not show the messageboxC
            //showing the messageboc is actually the desired function of this control
            return;
        }

        public override ViewChange ShouldShowView()
        {
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            System.Collections.Hashtable sessionState = (System.Collections.Hashtable)(session.GetBusinessObject("session-state"));
            string currDevice = (string)sessionState["current-capture-device"];

            string scanDevice = null;
            try
            {
                //We need to confirm the device type
                IDevice device = RapidPrintScannerHelper.Instance.GetFirstHealthyBatchScanner();
                if (null != device)
                {
                    scanDevice = device.DeviceName;
                }
            }
            catch (Exception)
            {
                //do nothing - just use scanner
            }

            //If the current device is the batch scanner stay on the document scanner path, 
            //else use the print scanner path.
            if ( (currDevice != null)
              && (currDevice == scanDevice)
            )
            {
                Navigate("UsingDocumentScanner");
            }
            else
            {
                Navigate("UsingPrintScanner");
            }

            return ViewChange.Exit;

        }

    }
}
