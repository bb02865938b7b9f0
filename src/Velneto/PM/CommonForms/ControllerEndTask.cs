/*
 * Ends the current task with an end option chosen from the view's navigator attributes. The
 * "EndOption" text picks a predefined TaskEndOptions value or builds a named one, and a non-empty
 * "EndData" attribute is attached to it. Missing, unmatched or absent settings fall back to
 * EndKeepData.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.CommonForms
{
	public class ControllerEndTask : KioskFormController, IDummyController
	{
		public ControllerEndTask(Navigator navigator) : base(navigator)
		{
		}

		public void ThinkAndNavigate(ViewSettings viewSettings)
		{
			// Stays in effect when viewSettings is null, when the attribute is absent, or when its
			// text matches none of the names below.
			TaskEndOptions endOption = TaskEndOptions.EndKeepData;
			if (viewSettings != null)
			{
				string endOptionText = viewSettings.Navigator.GetAttribute("EndOption", "") ;
				if (endOptionText != null)
				{
                    // Matches are exact and case-sensitive. "EndAbandon", "LaunchTask" and
                    // "LaunchApp" have no predefined value, so a new option is built from that
                    // name.
                    if (endOptionText.Equals("EndPrevious"))
                        endOption = TaskEndOptions.EndPrevious;
                    else if (endOptionText.Equals("EndStartOver"))
                        endOption = TaskEndOptions.EndStartOver;
                    else if (endOptionText.Equals("EndTimeout"))
                        endOption = TaskEndOptions.EndTimeout;
                    else if (endOptionText.Equals("EndAbandon"))
                        endOption = new TaskEndOptions("EndAbandon");
                    else if (endOptionText.Equals("EndApplication"))
                        endOption = TaskEndOptions.EndApplication;
                    else if (endOptionText.Equals("LaunchTask"))
                        endOption = new TaskEndOptions("LaunchTask");
                    else if (endOptionText.Equals("LaunchApp"))
                    {
                        endOption = new TaskEndOptions("LaunchApp");
                        // Carries whatever State holds under "app-to-launch"; a non-empty EndData
                        // attribute read below replaces it.
                        endOption.EndData = State["app-to-launch"];
                    }
                    else if (endOptionText.Equals("EndTask"))
                        endOption = TaskEndOptions.EndTask;
                    else if (endOptionText.Equals("EndSideTask"))
                        endOption = TaskEndOptions.EndSideTask;
                    else if (endOptionText.Equals("EndError"))
                        endOption = TaskEndOptions.EndError;
                    else if (endOptionText.Equals("EndProductEditTask"))
                        endOption = TaskEndOptions.EndProductEditTask;
                }
				string endData =viewSettings.Navigator.GetAttribute("EndData", "");
				// An empty attribute counts as absent, so it never clears EndData already set,
				// such as the LaunchApp value.
				if( endData != null && endData.Length>0 )
				{
					endOption.EndData = endData;
				}
			}
			// Runs even when viewSettings is null, ending with EndKeepData.
			EndTask(endOption);
		}
	}
}
