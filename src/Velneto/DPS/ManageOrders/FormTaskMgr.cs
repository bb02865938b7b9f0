using System;
using System.Diagnostics;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Common.Session;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.ManageOrders
{
	/// <summary>
	/// ManageOrders Task Manager form and controller.
	/// </summary>
	public class FormTaskMgr : FormDPSBase, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition
	{
		private System.ComponentModel.IContainer components;
		private LoggingHelper m_log;

		#region Constructor

		public FormTaskMgr(ViewSettings viewSettings):base(viewSettings)
		{
			InitializeComponent();
			m_log = new LoggingHelper("DPSFormTaskMgr");
			m_task = DPSTask.DPSManageOrders;
		}

		#endregion

		#region Public API

		public interface IController
		{
			/// <summary>
			/// Tells the controller to initialize the application (start tasks, etc.).
			/// </summary>
			void InitTasks();

			/// <summary>
			/// Tells the controller to show the named view of the system information task (simple mode alerts).
			/// </summary>
			void NavigateToSystemInfoTaskView(string viewName);
		}

		#endregion

		#region Private members

		private IController MyController
		{
			get {return (IController)Controller;}
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)	
				components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Name = "FormTaskMgr";
		}
		#endregion

		#region IKioskViewTransition Members

		public void KioskViewActivated()
		{
			//Use BeginInvoke to call my controller to initialize things so that the GUI will
			//be done being set up before things start.
			BeginInvoke(new EventHandler(DoInitTasks),new object[]{null,null});
		}

		#endregion

		#region Private members

		private void DoInitTasks(object sender, EventArgs args)
		{
			MyController.InitTasks();
			Hide();
		}

		#endregion
	}

	/// <summary>
	/// Controller for the ManageOrders task manager form.
	/// </summary>
	public class FormTaskMgrController : FormDPSBaseController, FormTaskMgr.IController, ITaskInitializer
	{
		#region Constructor

		public FormTaskMgrController(Navigator navigator):base(navigator)
		{
			m_log = new LoggingHelper("DPSFormTaskMgr");

			// Save the application start time in the session data.
			try 
			{
				ISession oTaskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
				DPSStartupInfo oStartup = (DPSStartupInfo)oTaskSession.GetBusinessObject("startup-info");
				oStartup.StartupTime = DateTime.Now;
			}
			catch (Exception e) 
			{
				m_log.LogErr("An error occurred while putting the startup time in the session data. {0}", e.ToString());
			}
		}	
		#endregion

		#region Public Actions
	
		//Implemented interface method that will be called after the GUI has been 
		//initialized to start all of the tasks.
		public void InitTasks()
		{
			try
			{
				//Tell session manager to resume existing session
				SessionManager.Instance.ContinueSession(this.State.TaskId);

				//Get the session
				ISession oSession = SessionManager.Instance.GetTaskSession(State.TaskId);

				//Get the session startup flags.
				DPSTaskInfo startFlags = (DPSTaskInfo)oSession.GetBusinessObject("task-info");

				//If the task flags have allready been initialized, do not initialize them again.
				if(startFlags.TasksInitialized)
				{
					return;
				}

				//Display start time of this task
				string sMessage = "Starting Manage Orders task : ";
				Trace.WriteLine(sMessage + DateTime.Now.ToLongTimeString());

				//Start the top-level task in this application.
				Guid manageOrdersTaskId = UIPManager.StartNavigationTask(cTaskNameManageOrders, new SessionTask(this));
				startFlags.ManageOrdersTaskID = manageOrdersTaskId;

				//Display start time of next task
				sMessage = "Starting Preview Order task : ";
				Trace.WriteLine(sMessage + DateTime.Now.ToLongTimeString());

				//Preview order 
				Guid previewOrderTaskId = UIPManager.StartNavigationTask(cTaskNamePreviewOrder, new SessionTask(this));
				startFlags.PreviewOrderTaskID = previewOrderTaskId;

				//Manage alarms
				sMessage = "Starting Manage Alarms task : ";
				Trace.WriteLine(sMessage + DateTime.Now.ToLongTimeString());

				Guid manageAlarmsTaskId = UIPManager.StartNavigationTask(cTaskNameManageAlarms, new SessionTask(this));
				startFlags.ManageAlarmsTaskID = manageAlarmsTaskId;

				//Enter order
				sMessage = "Starting Enter Order task : ";
				Trace.WriteLine(sMessage + DateTime.Now.ToLongTimeString());
				Guid enterOrderTaskId = UIPManager.StartNavigationTask(cTaskNameEnterOrder, new SessionTask(this));
				startFlags.EnterOrderTaskID = enterOrderTaskId;

				sMessage = "Application tasks initialized : ";
				Trace.WriteLine(sMessage + DateTime.Now.ToLongTimeString());

				startFlags.TasksInitialized = true;

				//Make top view top task that is currently displayed.
				string ttid = Cfg.GetString(cCfgPathSession + cKeyNameTaskMgr, cValueNameTopTask);

				Trace.WriteLine("Bringing task to top : " + ttid);

				switch (ttid)
				{
					case cTaskNameManageOrders:
						KioskFormViewManager.BringTaskContainerToFront(startFlags.ManageOrdersTaskID);
						break;
					case cTaskNameEnterOrder:
						KioskFormViewManager.BringTaskContainerToFront(startFlags.EnterOrderTaskID);
						break;
					case cTaskNamePreviewOrder:
						KioskFormViewManager.BringTaskContainerToFront(startFlags.PreviewOrderTaskID);
						break;
					case cTaskNameManageAlarms:
						KioskFormViewManager.BringTaskContainerToFront(startFlags.ManageAlarmsTaskID);
						break;
					default:
						KioskFormViewManager.BringTaskContainerToFront(startFlags.ManageOrdersTaskID);
						break;
				}
			}
			catch (Exception e)
			{
				m_log.LogErr("An error occurred while initializing the application. {0}", e.ToString());
			}
		}

		public void NavigateToSystemInfoTaskView(string viewName)
		{
			Navigate(viewName);
		}

		#endregion

		#region ITaskInitalizer Members

		public void TaskInitialize(Guid taskId)
		{
			//This method isn't doing anything but has to be defined. But taskId can be useful
			//if logging is turned on when debugging.
		}

		#endregion

		#region Constants

		// Task names
		private const string cTaskNameManageOrders = "DPSManageOrders";
		private const string cTaskNameEnterOrder   = "DPSEnterOrder";
		private const string cTaskNamePreviewOrder = "DPSPreviewOrder";
		private const string cTaskNameManageAlarms = "DPSManageAlarms";

		// Session configuration info
		private const string cCfgPathSession        = @"Session\";
		private const string cKeyNameTaskMgr        = @"TaskMgr\";
		private const string cValueNameTopTask      = "TopTask";

		#endregion

		private LoggingHelper m_log;
	}
	

	/// <summary>
	/// This class maintains the info needed to determine if this applications needs to create its tasks or not.
	/// </summary>
	public class DPSTaskInfo
	{
		private Guid m_EnterOrderTaskID;
		private Guid m_PreviewOrderTaskID;
		private Guid m_ManageOrdersTaskID;
		private Guid m_ManageAlarmsTaskID;
		private bool m_bTasksInited = false;
		private bool m_bScannerAvailable = true;

		/// <summary>
		/// Keeps track of the PreviewOrderTaskID with SessionManager
		/// </summary>
		public Guid PreviewOrderTaskID  
		{
			get {return m_PreviewOrderTaskID;}
			set {m_PreviewOrderTaskID = value;}
		}
		
		/// <summary>
		/// Keeps track of the EnterOrderTaskID with SessionManager
		/// </summary>
		public Guid EnterOrderTaskID    
		{
			get {return m_EnterOrderTaskID;}
			set {m_EnterOrderTaskID = value;}
		}

		/// <summary>
		/// Keeps track of the ManageOrdersTaskID with SessionManager
		/// </summary>
		public Guid ManageOrdersTaskID
		{
			get {return m_ManageOrdersTaskID;}
			set {m_ManageOrdersTaskID = value;}
		}

		/// <summary>
		/// Keeps track of the ManageAlarmsTaskID with SessionManager
		/// </summary>
		public Guid ManageAlarmsTaskID
		{
			get {return m_ManageAlarmsTaskID;}
			set {m_ManageAlarmsTaskID = value;}
		}

		/// <summary>
		/// Keeps track of the TasksInitialized with SessionManager
		/// </summary>
		public bool TasksInitialized
		{
			get {return m_bTasksInited;}
			set {m_bTasksInited = value;}
		}

		/// <summary>
		/// Keeps track of the ScannerAvailable with SessionManager
		/// </summary>
		public bool ScannerAvailable
		{
			get {return m_bScannerAvailable;}
			set {m_bScannerAvailable = value;}
		}
	}

	public class DPSStartupInfo
	{
		private DateTime m_dtStartup;

		/// <summary>
		/// Keeps track of the StartupTime with the SessionManager.
		/// </summary>
		public DateTime StartupTime
		{
			get {return m_dtStartup;}
			set {m_dtStartup = value;}
		}
	}

}
