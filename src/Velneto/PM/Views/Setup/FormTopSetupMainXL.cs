/*
 * Shows the top-level setup menu as a paged grid of buttons, with its Previous button labelled
 * Exit and routed to start-over. The constructor fixes the grid geometry, KioskViewActivated
 * notifies the controller when the view appears, and the timeout handler does nothing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponentsXL;

using PmController = Velneto.PM.Views.Setup.FormTopSetupMain.IController;

namespace Velneto.PM.Views.Setup
{
	public class FormTopSetupMainXL : SelectionViews.FormGenericWorkflow2XL, IKioskViewTransition, IKioskActionSettings
	{
		#region Controller Definitions
		/// <summary>
		/// Minimal controller whose EnteringForm does nothing, implementing
		/// FormSetupMain.IController on top of KioskFormController.
		/// </summary>
		public class DummyController : KioskFormController, FormSetupMain.IController
		{
			public DummyController(Navigator navigator) : base(navigator) {}
			public void EnteringForm() { }
		}
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Overrides, IKioskActionSettings, and IKioskViewTransition
		public override bool PreviousVisible { get { return true; } }
		public override string PreviousBtnKey { get { return "Navigate.Action.Done"; } }
		public override string PreviousTextKey { get { return "Navigate.Exit"; } }
		public override bool StartOverVisible { get { return true; } }
		public override bool CartEnabled	{ get { return false; }	}

		/// <summary>
		/// No separate action button is shown; Exit and Start Over are the ways off this form.
		/// </summary>
		public bool ActionVisible { get { return false; } }
		public string ActionGraphicKey { get { return ""; } }
		public string ActionTextKey { get { return ""; } }

		public override void KioskViewActivated()
		{
			if (MyController != null)
			{
				MyController.EnteringForm();
			}
		}

		/// <summary>
		/// Always allows start over from this form.
		/// </summary>
		protected override bool VerifyStartOver()
		{
			return true;
		}
		#endregion

		#region Constructor
		public FormTopSetupMainXL() 
		{
			InitializeComponent();
		}

		public FormTopSetupMainXL(ViewSettings settings) : 
			base(settings)
		{
			InitializeComponent();
			ButtonWidth = 270;			
			ButtonHeight = 225;
			FirstButtonX = 200;
			FirstButtonY = 150;
			
			// Four per row and sixteen per page gives four rows per page; vertical spacing equals
			// ButtonHeight, and horizontal spacing is 25 more than ButtonWidth.
			ButtonsPerRow = 4;
			MaxButtonsPerPage = 16;
			
			HorizButtonSpacing = 295;
			VerticalButtonSpacing = 225;
		}
		#endregion

		#region Dispose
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

		#region Properties
		private PmController MyController
		{
			get
			{
				// Null when the controller is not a FormTopSetupMain.IController, which
				// KioskViewActivated checks before use.
				return Controller as PmController;
			}
		}
		#endregion

		#region Handling methods
		/// <summary>
		/// Exit leaves setup through the start-over path rather than going back one step.
		/// </summary>
		public override void HandlePrevious()
		{
			base.HandleStartOver();
		}

		public override void HandleTimeout()
		{
			//Do not do anything for start over timeout of this form.   It should not be affected.
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Windows.Forms designer support.
		/// Do not modify the content of this method.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // FormTopSetupMainXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Name = "FormTopSetupMainXL";
            this.Text = "FormTopSetupMainXL";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
