/*
 * Controller behind the DPS base form. It handles a task-switch request in one of two ways: it
 * brings an existing task container to the front using IDs held in the session's "task-info"
 * object, or it starts a new UIP navigation task. It also toggles the display language, reports
 * whether the session's tasks are initialized, and records scanner availability in that same
 * session object. Each session read or write catches and logs its exceptions instead of passing
 * them on.
 */
using System;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.Media;
using Velneto.DPS.AppObjects;
using Velneto.PM.Common.Session;

namespace Velneto.DPS.ManageOrders
{
	public class FormDPSBaseController : KioskFormController, FormDPSBase.IBaseController, ITaskInitializer
	{
		LoggingHelper m_log;
		#region constants

		/// <summary>
		/// Default name, which the constructor replaces with the configured value when one is
		/// found.
		/// </summary>
		private string m_AdminUIPNavTaskName = "DPSAdmin";
		private string m_DPSToolsTaskName = "DPSTools";
		// the simple mode's tab bar (168 FormSimpleBase): its Orders and Passport buttons
		private string m_SimpleOrdersTaskName = "DPSSimpleOrders";
		private string m_SimplePassportTaskName = "DPSSimplePassport";
	
		#endregion
		public FormDPSBaseController(Navigator navigator):base(navigator)
		{
			m_log = new LoggingHelper("DPSFormBase");
			string taskName = null;
			// A failed config lookup is ignored, and a null or empty result also keeps the default
			// name.
			try
			{
				taskName = Cfg.GetString("SetupPrivate\\Constants", "UIPAdminTaskName");
			}
			catch (Exception){}
	
			if (taskName != null && taskName.Length > 0)
			{
				m_AdminUIPNavTaskName = taskName;
			}
		}

		public void SwitchTasks (DPSTask taskNew)
		{
			try
			{
				ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
				DPSTaskInfo taskInfo = (DPSTaskInfo)session.GetBusinessObject("task-info");

				// The first four cases only reorder containers that already exist. Each of the
				// other four cases continues the current session and then starts a new navigation
				// task, passing a SessionTask built from this controller.
				switch(taskNew)
				{
						case DPSTask.DPSEnterOrder:
							KioskFormViewManager.BringTaskContainerToFront(taskInfo.EnterOrderTaskID);
							break;
						case DPSTask.DPSManageOrders:
							KioskFormViewManager.BringTaskContainerToFront(taskInfo.ManageOrdersTaskID);
							break;
						case DPSTask.DPSPreviewOrder:
							KioskFormViewManager.BringTaskContainerToFront(taskInfo.PreviewOrderTaskID);
							break;
						case DPSTask.DPSManageAlarms:
							KioskFormViewManager.BringTaskContainerToFront(taskInfo.ManageAlarmsTaskID);
							break;						
						case DPSTask.DPSAdmin:
							SessionManager.Instance.ContinueSession(State.TaskId);
							UIPManager.StartNavigationTask(m_AdminUIPNavTaskName, new SessionTask(this));
							break;
						case DPSTask.DPSTools:
							SessionManager.Instance.ContinueSession(State.TaskId);
							UIPManager.StartNavigationTask(m_DPSToolsTaskName, new SessionTask(this));
							break;
						case DPSTask.SIMPLEORDERS:
							SessionManager.Instance.ContinueSession(State.TaskId);
							UIPManager.StartNavigationTask(m_SimpleOrdersTaskName, new SessionTask(this));
							break;
						case DPSTask.IDPHOTO:
							SessionManager.Instance.ContinueSession(State.TaskId);
							UIPManager.StartNavigationTask(m_SimplePassportTaskName, new SessionTask(this));
							break;

							//It's not a valid task value; do nothing.
						default:
							break;
				}
				
			}
			catch(Exception err)
			{
				// A missing "task-info" object, or one that is not a DPSTaskInfo, ends up here, so
				// no switch takes place.
				m_log.LogErr("An error occurred while switching active tasks. {0}", err.ToString());
			}
		}

		public void PCMBtnClicked()
		{
			//Do Nothing.  
		}

		public void  LanguageButtonClick()
		{
			// From any non-primary language the click goes back to primary. From primary it moves
			// to secondary unless the secondary is "ICE_LANGUAGE_NONE". For example, primary to
			// "ICE_LANGUAGE_NONE" leaves the language on primary.
			if(!Languages.Current.Equals(Languages.Primary))
				Languages.Current = Languages.Primary;
			else
			{
				if (!Languages.Secondary.Equals("ICE_LANGUAGE_NONE"))
					Languages.Current = Languages.Secondary;
				
			}


			// Runs even when the language did not change, so the label maker always matches
			// Current.
			LabelMakerHelper.SetLanguage(Languages.Current);
		}

		/// <summary>
		/// Names the language a click would normally switch to. When current is primary, it returns
		/// the secondary even if that is "ICE_LANGUAGE_NONE" and a click would change nothing.
		/// </summary>
		public string  LanguageButtonText()
		{		
			if (!Languages.Current.Equals(Languages.Primary ))
				return Languages.Primary;

			else
				return Languages.Secondary;

		}

		public bool IsApplicationInitialized
		{
			get
			{
				try
				{
				
					ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
					DPSTaskInfo taskInfo = (DPSTaskInfo)session.GetBusinessObject("task-info");
					return taskInfo.TasksInitialized;
				}
				catch(Exception err)
				{
					m_log.LogErr("An error occurred while getting session data for initialized tasks. {0}", err.ToString());
				}

				// Any failure to read the session reports the application as not initialized.
				return false;
			}
		}

		public void SetManageScannerFormEnabled(bool bEnabled)
		{
			try
			{
				ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
				DPSTaskInfo taskInfo = (DPSTaskInfo)session.GetBusinessObject("task-info");
				taskInfo.ScannerAvailable = bEnabled;
			}
			catch(Exception err)
			{
				m_log.LogErr("An error occurred while setting session data for scanner availability. {0}", err.ToString());
			}
		}


		#region ITaskInitializer Members

		public void TaskInitialize(Guid taskId)
		{
		}

		#endregion

	}
}
