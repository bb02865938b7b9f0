using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.Setup
{
    public class FormSetupCMS : SetupKioskFormBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FormSetupCMS()
            : base()
        {
        }

        /// <summary>
        /// IController Interface used to communicate with the Controller object.
        /// </summary>
        public interface IController
        {
            string[] GetReasonList(bool user);
            string SavedReason { get; }
            string DaysRemaining { get; }

        }

        /// <summary>
        /// Return the control cast to the IController interface
        /// </summary>
        IController MyController
        {
            get { return this.Controller as IController; }
        }
    }
}
