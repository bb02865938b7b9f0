using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// ApplicationController for the CollagePrints themes.
	/// </summary>
	[System.CLSCompliant(false)]
	public class CollagePrintsAppController : ApplicationControllerBase
	{
		#region Constructors
		/// <summary>
		/// A default constructor
		/// </summary>
		public CollagePrintsAppController()
		{
		}
		#endregion

		#region ApplicationControllerBase variable handlers
		/// <summary>
		/// This method encapsulates the setting of the state values.  Subclasses that have to
		/// us this method should override SetStateValues and not LaunchApplication ...
		/// </summary>
		/// <param name="state">The state object</param>
		protected override void SetStateValues(State state)
		{	
            base.SetStateValues(state);
	
			Velneto.PM.Common.Session.ISession session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(state.TaskId);
			Hashtable sessionState = (Hashtable) session.GetBusinessObject("session-state");
			sessionState["bypass-white-border"] = state.TaskId;
		    state["creative-categories"] = "collages";
            state["ProductUsage"] = "collages";
        }
		#endregion

		/// <summary>
		/// Access the settings.
		/// </summary>
		/// <param name="valName">The name of the setting.</param>
		/// <returns>The setting value or null if it can't be found.</returns>
		public override string this[string valName]
		{
			get
			{
                    return base[valName];
			}
		}
	}
}
