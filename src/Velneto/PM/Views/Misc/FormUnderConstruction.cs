/*
 * A placeholder kiosk view that shows a configured image with Start Over, Previous and an optional
 * Continue button. Navigator attributes read in the constructor decide which buttons are visible
 * and which navigate value Continue sends. On click, that value is handed to the controller
 * through the nested IController before HandleAction runs, so the controller's ActionNavigateValue
 * reflects it.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;

using Velneto.RetailPlatform.Logging;


namespace Velneto.PM.Views.Misc
{
	public class FormUnderConstruction : KioskFormBase
	{
		System.ComponentModel.Container components = null;
		private ImageBox imageBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		LoggingHelper _logger;

		private IController MyController
		{
			get { return Controller as IController; }
		}

		public FormUnderConstruction(ViewSettings viewSettings)
			: base(viewSettings)
		{
			InitializeComponent();

			
			_logger = new LoggingHelper("FormUnderConstruction");


			//Do we want to display the start over button?
			String showStartOverButton = viewSettings.Navigator.GetAttribute("ShowStartOver","");
			// Only the exact, case-sensitive string "false" hides Start Over; "False" or any other
			// value leaves it visible.
			if( (showStartOverButton != null) 
				&& showStartOverButton.Length > 0
				&& showStartOverButton.Equals("false") )
			{
				button1.Visible = false;
			}			

			//Do we want to display the continue button?
			String showContinueButton = viewSettings.Navigator.GetAttribute("ShowContinue","");
			// Continue starts hidden and is shown only for the exact string "true".
			if( (showContinueButton != null) 
				&& showContinueButton.Length > 0
				&& showContinueButton.Equals("true") )
			{
				button3.Visible = true;
			}			

			//Which navigate value does the continue button use?
			String navigateValue = viewSettings.Navigator.GetAttribute("NavigateValue","");
			if( (navigateValue != null) 
				&& navigateValue.Length > 0 )
			{
				// A null or empty attribute keeps the field's "continue" default, which its
				// initializer sets before this constructor body runs.
				_navigateValue = navigateValue;
			}

		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// imageBox1
			// 
			this.imageBox1.DatabaseKey = "FormUnderConstruction.Image";
			this.imageBox1.Location = new System.Drawing.Point(48, 120);
			this.imageBox1.Name = "imageBox1";
			this.imageBox1.Size = new System.Drawing.Size(800, 600);
			this.imageBox1.TabIndex = 7;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(888, 128);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(104, 96);
			this.button1.TabIndex = 8;
			this.button1.Text = "Start Over";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(888, 248);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(104, 96);
			this.button2.TabIndex = 9;
			this.button2.Text = "Previous";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(888, 368);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(104, 96);
			this.button3.TabIndex = 10;
			this.button3.Text = "Continue";
			this.button3.Visible = false;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// FormUnderConstruction
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ButtonPlatformVisible = false;
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.imageBox1);
			this.MessageTextKey = "";
			this.Name = "FormUnderConstruction";
			this.ShowInTaskbar = false;
			this.Text = "FormUnderConstruction";
			this.Controls.SetChildIndex(this.imageBox1, 0);
			this.Controls.SetChildIndex(this.button1, 0);
			this.Controls.SetChildIndex(this.button2, 0);
			this.Controls.SetChildIndex(this.button3, 0);
			this.ResumeLayout(false);

		}


		public override bool PreviousVisible
		{
			get
			{
				return false;
			}
		}


		public override bool StartOverVisible
		{
			get
			{
				return false;
			}
		}


		public override void HandleAction()
		{
			base.HandleAction ();
		}

		


		private void button1_Click(object sender, System.EventArgs e)
		{
			HandleStartOver();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			HandlePrevious();
		}

		private string _navigateValue = "continue";	// default
		private void button3_Click(object sender, System.EventArgs e)
		{
			// This call must come before HandleAction, because the controller returns this value
			// from ActionNavigateValue. MyController is null if the Controller does not implement
			// IController.
			MyController.SetActionNavigateValue(_navigateValue);
			HandleAction();
		}

		public override bool QueueManagerButtonVisible
		{
			get
			{
				return false;		
			}
		}

		#region IController
		/// <summary>
		/// Defines the API for the Controller
		/// </summary>
		public interface IController
		{
			void SetActionNavigateValue(string navVal);
		}
		#endregion IController

	}
}
