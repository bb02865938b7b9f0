/*
 * Defines the setting groups and the controller contract for the thermal options setup form, which
 * reaches its controller by casting the inherited Controller member.
 */
using System;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views;

namespace Velneto.PM.Views.Thermal
{
	/// <summary>
	/// Summary description for FormSetupOptions.
	/// </summary>
	public class FormSetupThermalOptions : SetupKioskFormBase
	{
		#region IController interface

        /// <summary>
        /// Aliases take the value of the member they name, so WhiteBorder is 5, Obsolete 6 and
        /// AdditionalTab 7, while Finishing equals PrintFinish (0).
        /// </summary>
        public enum SettingType
        {
            PrintFinish=0,
            ClearCaption,
            ServiceType,
            OrderSummary,
            PrintEjector,
            WhiteBorder,
            // groups of the BTC setup screens that are never shown
            Obsolete, AdditionalTab,
            // the XL and BTC screens' names for the groups above
            Finishing = PrintFinish, CaptionBinding = ClearCaption, Clear_Caption = ClearCaption, ServiceLevelType = ServiceType,
            DistOfService = ServiceType, SeparatorPrint = OrderSummary, NoPrintEjector = PrintEjector
        }
		public interface IController
		{
            bool UseSeparatorPrint { get; set; }
            bool UsePrintEjector { get; set; }
            /// <summary>
            /// Because aliases share values, asking about DistOfService gives the same answer as
            /// ServiceType.
            /// </summary>
            bool ShouldShowControlGroup(SettingType settingType);
            String PrintFinishing { get; set; }
            String ClearCaption { get; set; }
            String WhiteBorder { get; set; }
            String ServiceType { get; set; }
            bool SettingsChanged { get; }
			void SaveSettings();
			void EnteringForm();
            void LeavingForm();
		}

		#endregion

		/// <summary>
		/// The "as" cast yields null instead of throwing when Controller does not implement
		/// IController.
		/// </summary>
		private IController MyController       {get {return Controller as IController;}}
	}
}
