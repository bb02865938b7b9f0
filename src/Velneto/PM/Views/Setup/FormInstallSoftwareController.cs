/*
 * Controller for the install software screen that chooses where to go from the first detected
 * install media type. CheckForInstalledMedia returns the list from InstallMediaTypeHelper.
 * NavigateInstall acts on that list and reports whether no install took place. After recognised
 * media, the drive encryption calls on C and E run before it returns.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Setup;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.Setup
{
    public class FormInstallSoftwareController : SetupKioskFormController, FormInstallSoftware.IController2
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FormInstallSoftwareController(Navigator navigator)
            : base(navigator)
        {
        }

		/// <summary>
		/// EnteringForm method
		/// </summary>
		public virtual void EnteringForm()
		{
		}

		/// <summary>
		/// CancelClicked method - navigate to the previous view
		/// </summary>
		public virtual void CancelClicked()
		{
			this.Navigate("previous");
		}
#region IController2 Members

        public virtual List<InstallMediaType> CheckForInstalledMedia()
        {
            List<InstallMediaType> ret = InstallMediaTypeHelper.InstallMediaTypes;
            return ret;
        }

        public bool NavigateInstall(List<InstallMediaType> installTypes)
        {
            bool unknownOrNoMedia;
            NavigateOnInstallType(installTypes, out unknownOrNoMedia);
            // True means the media was treated as unknown or absent: an empty list, Unknown, or
            // any type the switch does not match.
            return unknownOrNoMedia;
        }

        private void NavigateOnInstallType(List<InstallMediaType> installTypes, out bool unknownOrNoMedia)
        {
            unknownOrNoMedia = true;

            // Only the first entry counts. For a list of Border then Software, the screen
            // navigates to "border" and the method returns false.
            if (installTypes.Count > 0)
            {
                switch (installTypes[0])
                {
                    case InstallMediaType.Unknown:
                        // Do nothing, no install
                        break;
                    case InstallMediaType.Software:
                        unknownOrNoMedia = false;
                        // Software installs here and then goes back to the previous view, instead
                        // of moving on to another screen.
                        SystemModuleHelper.InstallSoftwareEx();
                        this.Navigate("previous");
                        break;
                    case InstallMediaType.Border:
                        unknownOrNoMedia = false;
                        this.Navigate("border");
                        break;
                    case InstallMediaType.SystemModule:
                        unknownOrNoMedia = false;
                        this.Navigate("modules");
                        break;                   
                    default:
                        break;
                }
            }

            //if install media was found and we have encrypted or suspended drives then resume encryption on them.
            SoftThinksHelper cryptHelper = new SoftThinksHelper();
            // IsEncryptedOrSuspended is evaluated first, so it is queried even when no media was
            // found; the drive calls come after the navigation call in each case.
            if (cryptHelper.IsEncryptedOrSuspended() && !unknownOrNoMedia)
            {
               cryptHelper.SuspendEncryptionOnDrive("C", false);
               cryptHelper.SuspendEncryptionOnDrive("E", false);
            }
        }
		#endregion
    }
}
