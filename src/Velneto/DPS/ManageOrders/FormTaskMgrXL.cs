using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.GUIComponents;
using Velneto.DPS.AppObjects;
using Velneto.PM.AppObjects;
using Velneto.DPS.SimpleAlerts;

namespace Velneto.DPS.ManageOrders
{
    public class FormTaskMgrXL : FormDPSBaseXL, IKioskViewTransition
    {
        #region private attributes

        private System.ComponentModel.IContainer components;
        private Velneto.RetailPlatform.Logging.LoggingHelper m_log;
        private bool hideOrderEntry = Cfg.GetBool(@"EnterOrder\", "HideOrderEntry");
        private bool hidePreview = Cfg.GetBool(@"DPSPreview\", "HidePreview");

        #endregion private attributes

        #region constructor/destructor

        public FormTaskMgrXL(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) : base(viewSettings)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

			m_log = new RetailPlatform.Logging.LoggingHelper("DPSFormTaskMgrXL");
			m_task = DPSTask.DPSManageOrders;

            // if we're in simplemode we'll want to know about the simple alarms and react to them accordingly
            if (SimpleModeHelper.Instance.SimpleModeEnabled)
            {
                SimpleAlertHandlerXL.Instance.OnNavigateToSystemInfoTask += new SimpleAlertHandler.NavigateToSystemInfoTaskEvent(OnNavigateToSystemInfoTaskView);
                m_log.LogInfo("In FormTaskMgrXL constructor. SimpleMode enabled.");
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion 

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
			this.SuspendLayout();
			// 
			// FormTaskMgrXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Name = "FormTaskMgrXL";
			((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region IKioskViewTransition Implementation
		
		public void KioskViewActivated()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new EventHandler(DoInitTasks));
			}
			else
			{
				DoInitTasks(null, null);
			}
		}

		#endregion IKioskViewTransition Implementation

		#region private method

		private void DoInitTasks(object sender, EventArgs args)
		{

            if (SimpleModeHelper.Instance.SimpleModeEnabled)
            {
                // preload our simple alarm popup
                SimpleAlarmHelperXL.Instance.Init();
            }

			MyController.InitTasks();
			this.Hide();

            // we have been hiding since the beginning and the alert has been bugging
            // out because it's still in the alert chain. Once we have completed our
            // initialization and "teardown" the task view (to the background) we want to
            // start allowing alarms from the gui. Turn them on here :-)
            if (SimpleModeHelper.Instance.SimpleModeEnabled)
            {
                SimpleAlarmHelperXL.Instance.OkToProcessAlarms = true;
            }

		}

		#endregion 

		FormTaskMgr.IController MyController
		{
			get {return (FormTaskMgr.IController)Controller;}
		}

        /// <summary>
        /// Sent when a new simple alarm is given and want to navigate to system info view
        /// </summary>
        /// <param name="viewName">Name of the view to navigate to</param>
        private void OnNavigateToSystemInfoTaskView(string viewName)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new SimpleAlertHandler.NavigateToSystemInfoTaskEvent(OnNavigateToSystemInfoTaskView), new object[] { viewName });
            }
            else
            {
                m_log.LogInfo("In FormTaskMgrXL.OnNavigateToSystemInfoTaskView. Calling MyController.NavigateToSystemInfoTaskView");
                MyController.NavigateToSystemInfoTaskView(viewName);
            }
        }
	}
}
