using System;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.Views.Input
{
	/// 
	/// Summary description for AddPicturesFromAnotherMediaDialogController.
	/// 
	public class AddPicturesFromAnotherMediaDialogController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, Velneto.PM.CommonForms.FormDialog.IController
	{
		public AddPicturesFromAnotherMediaDialogController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator)
		{
		}

		/// 
		/// Governs the behavior of the form.
		/// Called when the Navigator is about to display the view for this kiosk state.
		/// 
		/// A ViewChange.Cancel value indicates that DoSomething should not be called and 
		/// the view should not be shown.
		public Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView() 
		{
			Microsoft.ApplicationBlocks.UIProcess.ViewChange fChange = ViewChange.Allow;

			// helps create a custom flow (based on state variable) from Use same media dialog screen (state name only to show this dialog) to select images screen
			string sBypass = State["FormAddPicturesFromAnotherMedia.Bypass"] as string	;
			if(sBypass != null && sBypass.Equals("true"))
			{
				fChange = ViewChange.Cancel;
			}
			else
			{
				// Get the mike reference
				Velneto.PM.Common.Session.ISession ssn = Common.Session.SessionManager.Instance.GetTaskSession(this.State.TaskId);
				MIKE mike = ssn.GetBusinessObject("mike") as MIKE;
				// Get the product instances from mike.
				IProductInstance[] products = mike.GetProducts(null, this.State["application-name"].ToString());
				// assume we want to allow the user to add pictures
				fChange = ViewChange.Allow;
				// walk the list of products, checking to see if any are full
				for(int i=0; i < products.Length; i++)
				{
					ICDProductInstance cdProduct = products[i] as ICDProductInstance;
					if(cdProduct != null)
					{
						if (products[i].NumberOfItemsInProduct == products[i].MaxItems)
						{
							fChange = ViewChange.Cancel;
							break;
						}
					}

					IDVDProductInstance dvdProduct = products[i] as IDVDProductInstance;
					if(dvdProduct != null)
					{
						ICustomMovieSupport custdvd = dvdProduct as ICustomMovieSupport;
						
						// if a movie is full, we do not want to display the dialog
						if( custdvd != null )
						{
							if (custdvd.MaxInputsAllowedInMovie == custdvd.CurrentNumberOfMovieInputs)
							{
								fChange = ViewChange.Cancel;
								break;
							}
						}
					} 
				}
			}
			
			return fChange;
		}

		/// 
		/// Thinks about what to do based on the response passed in, and navigates to a new KioskState based on
		/// the values of the view settings and the response.
		/// 
		public void ThinkAndNavigate(Microsoft.ApplicationBlocks.UIProcess.ViewSettings settings, int buttonpressed)
		{
			// if the user wants to add more pictures..
			if(buttonpressed ==(int) Velneto.PM.CommonForms.FormDialog.DialogResult.Ok)
			{
				// get rid of large batch set
				if (State.Contains("batch-information"))
				{
					State.Remove("batch-information");
				}
				if (State.Contains("itembatch-information"))
				{
					State.Remove("itembatch-information");
				}
				if (State.Contains("thumbnail-cache-table"))
				{
					State.Remove("thumbnail-cache-table");
				}
				if (State.Contains("grouping-thumbnail-cache-table"))
				{
					State.Remove("grouping-thumbnail-cache-table");
				}
				if (State.Contains("FormSelectInputByGroupChoices2"))
				{
					State.Remove("FormSelectInputByGroupChoices2");
				}
				if (State.Contains("grouping-active-tab-index"))
				{
					State.Remove("grouping-active-tab-index");
				}
				if (State.Contains("grouping-active-group-index"))
				{
					State.Remove("grouping-active-group-index");
				}
				if (State.Contains("context-item-id-selected"))
				{
					State.Remove("context-item-id-selected");
				}

				if (! State.Contains("FormUseSameMedia.Bypass"))
				{
					State.Add("FormUseSameMedia.Bypass","true");
				}
				if (State.Contains("large-image-set-batch-information") == true)
				{
					State.Remove("large-image-set-batch-information");
				}

				Navigate("moreimages");
			}
			else	// else they want to continue...
			{
				Navigate("continue");
			}
			
		}

		#region IController methods
		///
		/// Not used in this controller.
		/// 
		public string[] GetMessageArgs()
		{
			return null;
		}
		#endregion
	}
}
