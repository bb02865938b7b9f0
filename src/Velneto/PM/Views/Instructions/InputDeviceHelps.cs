/*
 * A controller for a file-input-device instructions view. It always displays its form and accepts
 * any input device. Moving forward navigates to "loadsettings". Start-over first clears the
 * history stack kept in session state, then navigates to "goto-setupmain".
 */
using System.Collections;
using System.Collections.Generic;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using System.Windows.Forms;
using Velneto.PM.Common.Session;
using Velneto.PM.Common;

namespace Velneto.PM.Views.Instructions
{
    public class FormLoadSettingsCDController : FileInputDeviceInstructionsController
    {
        public FormLoadSettingsCDController(Navigator navigator)
            : base(navigator)
        { }

        public override bool DisplayForm
        {
            get { return true; }
        }

        public override void NavigateToNextView()
        {
            Navigator.Navigate("loadsettings");
        }

        /// <summary>
        /// Every device passes validation, so no device check happens before moving on.
        /// </summary>
        public override bool ValidateInputDevice()
        {
            return true;
        }

        public override bool HandleStartOver()
        {
            // If State has no "history" entry, or the entry is not a Stack, clearing is skipped,
            // but the navigation below still happens.
            Stack history = State["history"] as Stack;
            if (history != null)
            {
                history.Clear();
            }

            Navigate("goto-setupmain");
            return true;
        }
    }
}
