/*
 * Holds the delivery screen's pending front-end and text-selection choices in fields, seeded from
 * HubSettings at construction, and copies them back to HubSettings only in SaveData.
 * CheckForChanges compares the pending values with the stored ones. The custom text has no pending
 * copy and is written to HubSettings as soon as SetCustomText is called. The Get methods read
 * HubSettings directly, so they return stored values, not pending ones.
 */
using System;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.HubAndSpoke;
using Velneto.PM.Views.Keyboards;

namespace Velneto.PM.Views.HubAndSpoke
{
	/// <summary>
	/// Summary description for FormHubAndSpokeDeliveryOptionsController.
	/// </summary>
	internal class FormHubAndSpokeDeliveryOptionsController : SetupKioskFormController, FormHubAndSpokeDeliveryOptions.IController
	{

        private bool useCustomText;
        private bool currentFrontEndStatus;
        private string currentCustomText = "";
        private LoggingHelper logger = new LoggingHelper("FormHubAndSpokeDeliveryOptionsController");
        
		#region Constructors and Destructor
		public FormHubAndSpokeDeliveryOptionsController(Navigator navigator)
			: base(navigator)
		{
           // Seeding the pending values from the stored ones makes CheckForChanges report false
           // until the operator changes something.
           useCustomText = HubSettings.Instance.CustomTextEnabler;
           currentFrontEndStatus = HubSettings.Instance.FrontEndEnabler;
		}
		#endregion Constructors and Destructor

		#region Methods
        public bool GetTextSelection()        
        {
            return HubSettings.Instance.CustomTextEnabler;
        }

        public string GetCustomText()        
        {
            return HubSettings.Instance.CustomText;
        }

        public bool GetFrontEndEnabled()
        {
            return HubSettings.Instance.FrontEndEnabler;
        }

        public void SetCustomText(string textToSave)
        {
            HubSettings.Instance.CustomText = textToSave;
        }
        public void SetFrontEndStatus(bool status)
        {
            currentFrontEndStatus = status;
        }
        

        public void SetTextSelection(bool selection)        
        {
            useCustomText = selection;        
        }

        public void SaveData()
        {
            HubSettings.Instance.FrontEndEnabler = currentFrontEndStatus;
            HubSettings.Instance.CustomTextEnabler = useCustomText;
        }

        public bool CheckForChanges()
        {
            // For example, with FrontEndEnabler stored as true and a click passing false, this
            // returns true until SaveData copies false across.
            if ((currentFrontEndStatus != HubSettings.Instance.FrontEndEnabler) || (useCustomText != HubSettings.Instance.CustomTextEnabler))
                    return true;
            else return false;
 
        }

		#endregion Methods
		#region Keyboard
        public string showKeyboard(string inString)
        {
            IKeyboard keyboard = null;
            
            DialogResult dr = DialogResult.Abort;
            string retString = null;


            try
            {
                // If the keyboard cannot be created, the error is logged and null is returned
                // instead of the input text.
                keyboard = KeyboardFactory.getKeyboardDialog();
            }
            catch (Exception e)
            {
                logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                return null;
            }

            keyboard.setTextRequired(true);
            keyboard.setNumberOfLines(1);
            // 140 matches the MaxLength of the form's custom text box.
            keyboard.setMaxLineLength(140);

            keyboard.setLineText(1, "");
            keyboard.setLineText(2, inString);
            keyboard.setLineText(3, "");
            keyboard.setAudioTag(null);
            try
            {
                dr = keyboard.doTheDialog(Form.ActiveForm); ;

            }
            catch (Exception e)
            {
                logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                // A failure during the dialog is treated like a cancel.
                dr = DialogResult.Abort;
            }

            // Any result other than OK returns the input unchanged; for example, "Hello" comes
            // back as "Hello" after a cancel.
            retString = inString;

            if (dr == DialogResult.OK)
            {

                retString = keyboard.getLineText(2);
            }
            return retString;

        }

		#endregion Keyboard
	}
}
