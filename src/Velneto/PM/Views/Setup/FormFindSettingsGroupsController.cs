/*
 * Controller for that form that records a target node and navigates to it on exit.
 */
using System;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Setup
{
	public class FormFindSettingsGroupsController : KioskFormController,
		FormFindSettingsGroups.IController2 
	{
		string nextNode;
		public FormFindSettingsGroupsController(Navigator navigator):base(navigator)
		{
		}
		public virtual void EnteringForm()
		{
		}
		/// <summary>
		/// Goes to the node given by SetNextNode, or to "continue" when none was set or it is
		/// empty.
		/// </summary>
		public virtual void ExitingForm()
		{
			if (nextNode != null && nextNode.Length > 0)
				Navigator.Navigate (nextNode);
			else
				Navigator.Navigate("continue");
		}
		public virtual void SetNextNode (string next)
		{
			nextNode = next;
		}		

		public string GetMedia()
		{
			// Returns the "LoadMedia" state entry as text, or an empty string when it is absent.
			if (State.Contains("LoadMedia"))
			{
				return State["LoadMedia"].ToString();// gets if the form was loaded by media or inputsource
			}
			return "";

		}

		
	}
}
