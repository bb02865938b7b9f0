/*
 * Passes the setup form's layout choices (double prints, quick enlargements, change print size) to
 * and from a ChangeLayoutHelper, which keeps one set of these flags for the lab printer and one
 * for the thermal printer. Each getter and the save method pick the set by the isthermal flag:
 * false selects lab, true selects thermal.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;


namespace Velneto.PM.Views.Setup
{
    /// <summary>
    /// Summary description for FormSetupChangeLayoutController.
    /// </summary>
	public class FormSetupChangeLayoutController : SetupKioskFormController, FormSetupChangeLayout.IController
    {
        #region Private Members

        protected ChangeLayoutHelper _helper;
        #endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public FormSetupChangeLayoutController(Navigator navigator) : base(navigator)
		{
            // One helper is created per controller, and every read and write below goes through
            // this instance.
            _helper = new ChangeLayoutHelper();
		}
		
		#endregion

		#region Properties

        public bool GetDoublePrints(bool isthermal)
        {
            // The same lab-or-thermal branch is repeated in each getter, so a new option needs
            // both a Lab and a Thermal member on the helper.
            if (!isthermal)
                return _helper.LabDoublePrints;
            else
                return _helper.ThermalDoublePrints;
        }


		public bool GetQuickEnlargements(bool isthermal)
		{
            if (!isthermal)
                return _helper.LabQuickEnlargements;
            else
                return _helper.ThermalQuickEnlargements;
		}

        public bool GetChangePrintSize(bool isthermal)
        {
            if (!isthermal)
                return _helper.LabChangePrintSize;
            else
                return _helper.ThermalChangePrintSize;
        }

        /// <summary>
        /// All three flags of the chosen set are overwritten together, so callers must pass the
        /// current values for options they are not changing; the other set is left as it was.
        /// </summary>
        public void SaveSettings(bool isthermal, bool doubleprints, bool quickenlarge, bool changeprintsize)
		{
            if (!isthermal)
            {
                _helper.LabDoublePrints = doubleprints;
                _helper.LabQuickEnlargements = quickenlarge;
                _helper.LabChangePrintSize = changeprintsize;
            }
            else
            {
                _helper.ThermalDoublePrints = doubleprints;
                _helper.ThermalQuickEnlargements = quickenlarge;
                _helper.ThermalChangePrintSize = changeprintsize;
            }
		}

		#endregion
	}
}
