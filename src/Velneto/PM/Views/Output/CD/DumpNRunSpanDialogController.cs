using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.Output.CD
{
	/// <summary>
	/// Summary description for DumpNRunSpanDialogController.
	/// </summary>
	public class DumpNRunSpanDialogController : KioskFormController, FormDialog.IController
	{
		private	LoggingHelper	mLog = null;
		
		// Hold the values to be loaded into the dialog.
		private	string	numFiles	= null;
		private	string	reqSpace	= null;
		private	string	reqCDs		= null;
		private bool	upsell;

		// The CD product is kept so it can be removed from the order when the customer goes back
		private CDProductInstance cdprod = null;
		
		public DumpNRunSpanDialogController(Navigator navigator) : base(navigator)
		{
			mLog = new LoggingHelper("DumpNRunSpanDialogController");
		}

		public	ViewChange InitializeKioskFormView()
		{
			try
			{
				// Check required media file size against available CD size
				ISession		session		= SessionManager.Instance.GetTaskSession(State.TaskId);
				MIKE			mike		= session.GetBusinessObject( "mike" ) as MIKE;
				Hashtable		hSt			= (System.Collections.Hashtable) session.GetBusinessObject("session-state");
				string			appName		= (string) State["application-name"];
				
	            if (State.Contains("upsell-application-name"))
	            {
	                upsell = true;
	                appName = (string)State["upsell-application-name"];
	            }


  			    IInputSource[] sources;

                if (hSt.Contains("archive-input-source-collection"))
                {
                    sources = mike.GetSources((string)hSt["archive-input-source-collection"]);
                }
                else
                {
                    sources = mike.GetSources((string)hSt["current-input-source-collection"]);
                }
				IProductInstance[]	items		= mike.GetProductsForSource(
											sources[0].Identifier,
											appName);
				
				for (int i = 0; i < items.Length; i++) 
				{
					if (items[i].AllowProductInShoppingCart && 
						(items[i] is ICDProductInstance) &&
						(items[i].Quantity > 0))  // only interested in products with a nonzero quantity
					{
						cdprod = items[i] as CDProductInstance;
						break;
					}
				}
	
				if (cdprod != null && cdprod.NumberOfCDsToBeCreated > 1 )
				{
					//CD capacity is exceeded, use the new door 2 view
					numFiles	= ((ProductInstance) cdprod).NumberOfItemsInProduct.ToString();
					reqCDs		= cdprod.NumberOfCDsToBeCreated.ToString();
	
					// Total size in GB, rounded to two decimals.
					double	totalGB		= cdprod.TotalBytesAllCDs / 1073741824.0;
							totalGB		= (int) (totalGB * 100 + 0.5) / 100.0;
					reqSpace			= totalGB.ToString();
	
					return ViewChange.Show;
				}
				else
				{
					return ViewChange.DoNotShow;
				}
			}
			catch ( Exception exception )
			{
                mLog.LogErr("Exception while trying to determine whether to show the view, exception message = " + exception.Message);
				return ViewChange.DoNotShow;
			};
		}
		#region IController Members

		//Part of the standard dialog controller pattern
		public bool ShouldShowButton(int index, string labelKey) { return true; }		
		//Part of the standard dialog controller pattern
		public string[] GetMessageArgs()
		{
			// Here we initialize the desired attribues for the string and insert them
			return new String[] { numFiles, reqSpace, reqCDs };
		}

        /// <summary>
        /// ThinkAndNavigate figures out where to go based on the button pressed.
        /// 
        /// If it's previous in the upsell flow, the CD product is removed and the previous view is shown;
        /// otherwise previous starts over. Any other value is navigated to.
        /// </summary>
        /// <param name="settings">View settings like attributes.</param>
        /// <param name="buttonpressed">button pressed on the screen.</param>
		public virtual void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
		{
            string navigationValue = settings.Navigator.GetAttribute("NavigationValues", "");
	
            if (navigationValue != null && navigationValue.Length > 0)
            {
                String[] values = navigationValue.Split(new char[] { ',' });

                navigationValue = values[buttonpressed];
            }
            else
            {
                navigationValue = "continue";
            }
	
	        if (navigationValue.CompareTo("previous") == 0)
            {  
                if (upsell == true)
                {
                    // Rather than handling an exception, remove the CD product from the order
					cdprod.RemoveProductFromOrder();            
  					// remove upsell dialog that we added earlier
                    HandlePrevious(); 					
                }
                else
                {
                    HandleStartOver();
                }
            }
            else
            {
                Navigate(navigationValue);
            }
		}
		#endregion
	}
}
