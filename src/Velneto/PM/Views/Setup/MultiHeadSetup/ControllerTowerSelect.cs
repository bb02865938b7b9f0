/*
 * Lets the user pick the base cabinet from the standard cabinet list. EnteringForm must run first:
 * it fills parallel arrays of IDs, image keys and text keys from the CabinetSettings singleton,
 * then sets the selected index to the current base cabinet. The form reads these arrays and the
 * index through the IController properties. HandleAction writes the chosen ID back, calls Audit,
 * and then continues with the base action.
 */
namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    using Microsoft.ApplicationBlocks.UIProcess;

    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.RetailPlatform.Config ;
    using Velneto.RetailPlatform.Logging;

    using EPXCONFIGLib ;
    using EPXWORKMSGLib ;

    using Velneto.PM.GUIComponents;
    using Velneto.PM.CommonForms;
    using Velneto.PM.AppObjects;

    using Velneto.PM.SaveLoadSettings;


	public class ControllerTowerSelect : SetupKioskFormController, FormSetupTowerSelect.IController
	{
        LoggingHelper _logger;

        Velneto.PM.AppObjects.CabinetSettings cabsets;
        /// <summary>
        /// Parallel to cabimgkeys and cablblkeys, so index i in each array refers to the same
        /// cabinet.
        /// </summary>
        string[] cabids;
        string[] cabimgkeys;
        string[] cablblkeys;
        int baseIndex;

        public ControllerTowerSelect(Navigator navigator) 
            : base(navigator)
		{
            _logger = new LoggingHelper("ControllerTowerSelect");
        }

        public virtual void EnteringForm()
        {
            cabsets = CabinetSettings.Instance;

            cabids = cabsets.StandardCabinetIDs;
            cabimgkeys = new string[cabids.Length];
            cablblkeys = new string[cabids.Length];
            for (int i = 0; i < cabids.Length; i++)
            {
                cabimgkeys[i] = cabsets.GetImageKey(cabids[i]);
                cablblkeys[i] = cabsets.GetTextKey(cabids[i]);
            }

            // Get the current setting.  If it's not found in the list, use the first value as default.
            string whichCab = cabsets.BaseCabinetID;
            // For example, with IDs A, B, C and a stored B the index becomes 1, while a stored Z
            // is not found and leaves 0, the first entry.
            baseIndex = 0;
            for (int i = 0; i < cabids.Length; i++)
            {
                if (cabids[i] == whichCab)
                {
                    baseIndex = i;
                    break;
                }
            }
        }
        #region IController Members

        public string[] CabinetImages
        {
            get { return cabimgkeys; }
        }

        public string[] CabinetNames
        {
            get { return cablblkeys; }
        }

        public int SelectedIndex
        {
            get { return baseIndex; }
            set { baseIndex = value; }
        }


        public override void HandleAction()
        {
            // The ID is taken from the same array position the form selected, so the image and
            // label shown match the saved cabinet.
            cabsets.BaseCabinetID = cabids[baseIndex];
            cabsets.Audit();
            base.HandleAction();
        }

        #endregion

        protected override string ActionNavigateValue
        {
            get { return "continue"; }
        }

    }
}
