using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Thermal
{
    /// <summary>
    /// Summary description for FormSetupMainController.
    /// </summary>
    public class FormSetupThermalMainController : KioskFormController
    {
        #region Constructors
        /// <summary>
        /// Default constructor that chains to the super class
        /// </summary>
        /// <param name="navigator">Navigator object</param>
        public FormSetupThermalMainController(Navigator navigator)
            : base(navigator) 
        {
        }
        #endregion

    }
}
