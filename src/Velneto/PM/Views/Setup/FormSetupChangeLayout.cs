using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Setup
{
    /// <summary>
    /// Summary description for FormSetupChangeLayout.
    /// </summary>
	public class FormSetupChangeLayout : SetupKioskFormBase
    {
        /// <summary>
        /// The Controller interface.
        /// </summary>
        public interface IController
        {
            bool GetDoublePrints(bool isthermal);
            bool GetQuickEnlargements(bool isthermal);
            bool GetChangePrintSize(bool isthermal);
            void SaveSettings(bool isthermal, bool doubleprints, bool quickenlarge, bool changeprintsize);
        }

        /// <summary>
        /// A property to access the Controller as an IController.
        /// </summary>
        private IController MyController
        {
            get { return this.Controller as IController; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public FormSetupChangeLayout()
        {
        }

    }
}
