using System;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using Velneto.DPS.AppObjects;

namespace Velneto.DPS.Admin.SystemConfig
{	
    public class FormSetupLocalizationController
			: Velneto.PM.GUIComponents.SetupKioskFormController, FormSetupLocalization.IController
	{
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

		//----------------------------------------------------------
		// Constructor
		//----------------------------------------------------------
		public FormSetupLocalizationController(Navigator navigator)
			: base(navigator)
		{
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper ("FormSetupLocalizationController");
		}

  		public virtual void EnteringForm()
		{
		}

		public void SaveBtnClicked()
		{
            SaveData(false);
            HandlePrevious();
		}

		public void CancelBtnClicked()
		{
            HandlePrevious();
		}


		//----------------------------------------------------------
		// SetupLocalization support functions
		//-------------------------------------------------------

        //return the primary language list as an array of LanaguageDefinition

        public Languages.LanguageDefinition[] GetPrimaryLanguageList()
        {
                       
            return Languages.Available;
        }

        //return the secondary language list as an array of LanaguageDefinition

        public Languages.LanguageDefinition[] GetSecondaryLanguageList()
        {
                  
            Languages.LanguageDefinition[] primaryList = GetPrimaryLanguageList();
            Languages.LanguageDefinition[] secList = new Languages.LanguageDefinition[primaryList.Length + 1]; // +1 for Language None

            secList[0]= new Languages.LanguageDefinition("ICE_LANGUAGE_NONE");
            primaryList.CopyTo(secList ,1)  ;

            return secList;
        }

        //return the primary language string

        public string GetPrimaryLanguage()
        {
           
            return Languages.Primary;
        }
        //return the Secondary language string

        public string GetSecondaryLanguage()
        {
            return Languages.Secondary;
        }

        //return the metrics display setting

        public bool GetMetricsDisplay()
        {
            return Languages.MetricsDisplay;
        }



        //save the languagesf

        public void SaveLang(bool metrics, string primary, string secondary)
        {
            //If Current Selection in combobox are different than orginal data, save them
            if (metrics != Languages.MetricsDisplay)
                Languages.MetricsDisplay = metrics;

            if (primary != Languages.Primary)
            {
                String primeLang = primary;            
                Languages.Current = primeLang;
                Languages.Primary = primeLang;
             
            }

            if (secondary != Languages.Secondary)
            {
                Languages.Secondary = secondary;
            }

            //if primary and secondary same, Secondary set as  None
            if (secondary == primary)
                Languages.Secondary = "ICE_LANGUAGE_NONE";

            //refresh current languageManager object to reload resource
            LabelMakerHelper.SetLanguage(primary);
       
        }

		private void SaveData(bool saveMHG)
		{        
        }
        public virtual ViewChange ShouldShowForm()
        {
            return ViewChange.ShowForm;
        }
    }
}
