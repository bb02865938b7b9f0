using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.OrderManagementSupport;
using Velneto.PM.Views;

namespace Velneto.PM.Views.OrderManagement
{
    /// <summary>Completed Order N2R details page</summary>
    public class FormOmCompletedQueueN2RDetails : KioskFormBase
    {
        // Properties
        /// <summary>Get the controller interface.</summary>
        private IController MyController { get { return (Controller as IController); } }

        /// <summary>Default constructor.
        /// </summary>
        public FormOmCompletedQueueN2RDetails()
        {}

        #region Interface definitions

        /// <summary>Controller interface.</summary>
        public interface IController
        {
            // methods
            void EnteringForm();

            string VendorInformation
            { get;}

            string ConsumerInformation
            { get;}

            /// <summary>Product name + product detail</summary>
            string[] ProductInformation
            { get;}
        }
        #endregion
    }
}
