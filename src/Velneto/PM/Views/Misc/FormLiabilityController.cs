using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Device;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using System.Collections;


namespace Velneto.PM.Views.Misc
{
	public class FormLiabilityController : KioskFormController, FormLiability.IController
	{

		public FormLiabilityController(Navigator navigator) : base(navigator)
		{
		}

		public ViewChange InitializeKioskFormView()
		{
			bool showForm = UserModeSettings.IsEnabled("UM_SHOW_LIABILITY") ;
    
			// we may need to bypass this form if it was already answered for this workflow.
			if (showForm)
			{
				string strBypass = State["FormLimitOfLiability.Bypass"] as string;
				if (strBypass != null && strBypass.Equals("true"))
				{
					showForm = false;
				}
			}

			if (showForm)
			{
				ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
				Hashtable sessionState = (Hashtable)(object)taskSession.GetBusinessObject("session-state");
				if (sessionState.Contains("FormLimitOfLiability"))
				{
					showForm = false;
				}
			}

			if (showForm)  //User has not agreed to this yet.
			{
				ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
				Hashtable sessionState = (Hashtable)(object)taskSession.GetBusinessObject("session-state");
				if ( State.Contains("input-device-filter") && (State["input-device-filter"] != null) )
				{
					try
					{
						string []inputDevices=new string[]{};
						DeviceHelper deviceHelper = new DeviceHelper();
						string filter = State["input-device-filter"] as string;
		                
						if ((filter!=null) &&(filter.Length>0))
						{
							inputDevices = filter.Split(',');
						}
                
						string[] availableInputDevices = deviceHelper.DeviceAvailable(inputDevices);
                  
						showForm=false;  // Set Show Form to false and see if we override this.
						foreach (string dev in availableInputDevices)
						{
							IDevice dev1=null;
							dev1 = RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(dev);

							if ((dev1!=null)  && (dev1 is IRemovableMedia))
							{
								//Liability is required for mass storage devices
								showForm=true;
								break ;
							}
						}
					}
					catch(System.Exception)
					{}
				}            
				else
					showForm = false ;
			}   

			if (!showForm)
				Navigate("LiabilityAgreed");
						
			return  (showForm)? ViewChange.Whatever : ViewChange.DontChangeViews;
		}

		public void LiabilityAgreed()
		{
			ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
			Hashtable sessionState = (Hashtable)(object)taskSession.GetBusinessObject("session-state");
			sessionState["FormLimitOfLiability"]=true;

			Navigate("LiabilityAgreed");
		}

		public void LiabilityDisagreed()
		{
			EndTask(new TaskEndOptions("EndAbandon"));
		}
	}
}
