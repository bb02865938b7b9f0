/*
 * Decides whether a workflow button may launch, based on the user mode name assigned to it. A
 * comma-separated "image-edit-filter" entry in the shared State blocks launch when any listed name
 * equals that mode name. Otherwise launch is allowed when no mode name is set, when it is empty,
 * or when UserModeSettings reports it enabled. The mode name is write-only and should be assigned
 * before CanLaunchUIP is asked.
 */
using System;
using Velneto.PM.Views.SelectionViews;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.ImageEdit
{
	public class EditWorkflowButtonController : GenericWorkflowButtonController, IUserModeNameAssignable
	{
        private string _userModeName = null;

		public EditWorkflowButtonController(Navigator navigator) 
			: base(navigator) 
		{ 
		}

        public override bool CanLaunchUIP()
        {
            if (this.State.Contains("image-edit-filter"))
            {
                // Splits only on commas without trimming, so "a, b" yields " b", which will not
                // match "b".
                string[] filters = this.State["image-edit-filter"].ToString().Split(new Char[] {','});
                bool matchesFilter = false;
                foreach (string filterName in filters)
                {
                    if ((_userModeName != null) && (filterName.Equals(_userModeName)))
                    {
                        matchesFilter = true;
                        break;
                    }
                }

                if (matchesFilter)
                {
                    // We can't launch this button because the filter is blocking it.
                    return false;
                }        
            }
                        
            // A null or empty mode name always permits launch, skipping the enabled check.
            return((_userModeName == null)
                ||(_userModeName.Equals(""))
                || (UserModeSettings.IsEnabled(_userModeName))
                );
            
        }

        public string UserModeName 
		{
			set { _userModeName = value; }
		}
    }
}
