using System.Collections.Generic;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Setup
{
    public class FormInstallSoftware : SetupKioskFormBase
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public FormInstallSoftware()
            : base()
        {
        }

        /// <summary>
        /// IController Interface used to communicate with the Controller object.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
			void CancelClicked();
		}

        /// <summary>
        /// IController2 Interface
        /// </summary>
        public interface IController2 : IController
        {
            List<InstallMediaType> CheckForInstalledMedia();
            bool NavigateInstall(List<InstallMediaType> installTypes);
        }

        /// <summary>
        /// Return the control cast to the IController interface
        /// </summary>
        IController2 MyController
        {
            get { return this.Controller as IController2; }
        }

	}
}
