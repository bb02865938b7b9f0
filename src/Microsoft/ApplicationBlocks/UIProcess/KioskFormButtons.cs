/*
 * A kiosk user control that lays two image buttons with captions over a background panel and
 * re-raises their clicks as the OnPrevious and OnStartOver events. Each visibility setter shows or
 * hides one button together with its caption, then works out whether the whole control should
 * show, so the control disappears only when both buttons are hidden. The string properties replace
 * the DatabaseKey values on the inner buttons and labels, and fall back to built-in keys when
 * given null. Background painting is suppressed, so only the child controls draw.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Velneto.RetailPlatform.Gui.WinForm;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Short navigation panel holding the Previous and Start Over buttons.
	/// </summary>
	public class KioskFormButtons : KioskUserControlBase
	{
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox shortNavPanel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton previousButton;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton startOverButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel previousLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel startOverLabel;

		private System.ComponentModel.Container components = null;
		public delegate void StartOverEventHandler(object sender, System.EventArgs e);
		public delegate void PreviousEventHandler(object sender, System.EventArgs e);

		public event StartOverEventHandler OnStartOver;
		public event PreviousEventHandler OnPrevious;

		private IMediaSupport _mm = MediaSupport.Instance;

		/// <summary>
		/// Both flags start true, matching the buttons' initial state, so the constructor's
		/// SetPanelVisibility call leaves the control visible.
		/// </summary>
		private bool _previousVisible = true;
		private bool _startOverVisible = true;

		public KioskFormButtons()
		{
			// This call is required by the Win Form Designer.
			InitializeComponent();

			// The caption keys are set after InitializeComponent because the designer code assigns
			// null to both labels' DatabaseKey.
			this.previousLabel.DatabaseKey = "ICE_BTN_PREVIOUS";
			this.startOverLabel.DatabaseKey = "ICE_BTN_STARTOVER";

			// InitializeComponent sets both buttons visible by default, so next
			// we'll check whether panel visiblity is appropriate.
			this.SetPanelVisibility();		
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.shortNavPanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.previousButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.startOverButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.previousLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.startOverLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.SuspendLayout();
			// 
			// shortNavPanel
			// 
			this.shortNavPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(224)), ((System.Byte)(192)));
			this.shortNavPanel.DatabaseKey = "ICE_NAVIGATION_SHORT";
			this.shortNavPanel.Location = new System.Drawing.Point(0, 0);
			this.shortNavPanel.Name = "shortNavPanel";
			this.shortNavPanel.Size = new System.Drawing.Size(108, 296);
			this.shortNavPanel.TabIndex = 8;
			this.shortNavPanel.TabStop = false;
			// 
			// previousButton
			// 
			this.previousButton.DatabaseKey = "ICE_PREVIOUS";
			this.previousButton.Hilighted = false;
			this.previousButton.Location = new System.Drawing.Point(19, 24);
			this.previousButton.Name = "previousButton";
			this.previousButton.Size = new System.Drawing.Size(75, 75);
			this.previousButton.TabIndex = 10;
			this.previousButton.Text = "previousButton";
			this.previousButton.Click += new System.EventHandler(this.previousButton_Click);
			// 
			// startOverButton
			// 
			this.startOverButton.DatabaseKey = "ICE_START_OVER";
			this.startOverButton.Hilighted = false;
			this.startOverButton.Location = new System.Drawing.Point(19, 144);
			this.startOverButton.Name = "startOverButton";
			this.startOverButton.Size = new System.Drawing.Size(75, 75);
			this.startOverButton.TabIndex = 11;
			this.startOverButton.Text = "startoverButton";
			this.startOverButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.startOverButton.Click += new System.EventHandler(this.startOverButton_Click);
			// 
			// previousLabel
			// 
			this.previousLabel.DatabaseKey = null;
			this.previousLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.previousLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BUTTON;
			this.previousLabel.ForeColor = System.Drawing.Color.White;
			this.previousLabel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.previousLabel.Location = new System.Drawing.Point(16, 97);
			this.previousLabel.Name = "previousLabel";
			this.previousLabel.Size = new System.Drawing.Size(81, 40);
			this.previousLabel.TabIndex = 12;
			this.previousLabel.Text = "transparentLabel1";
			this.previousLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// startOverLabel
			// 
			this.startOverLabel.DatabaseKey = null;
			this.startOverLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.startOverLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BUTTON;
			this.startOverLabel.ForeColor = System.Drawing.Color.White;
			this.startOverLabel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.startOverLabel.Location = new System.Drawing.Point(16, 219);
			this.startOverLabel.Name = "startOverLabel";
			this.startOverLabel.Size = new System.Drawing.Size(81, 40);
			this.startOverLabel.TabIndex = 13;
			this.startOverLabel.Text = "transparentLabel1";
			this.startOverLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// KioskFormButtons
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.startOverLabel);
			this.Controls.Add(this.previousLabel);
			this.Controls.Add(this.startOverButton);
			this.Controls.Add(this.previousButton);
			this.Controls.Add(this.shortNavPanel);
			this.Name = "KioskFormButtons";
			this.Size = new System.Drawing.Size(112, 296);
			this.ResumeLayout(false);

		}
		#endregion

		private void previousButton_Click(object sender, System.EventArgs e)
		{
			// The null check skips raising the event when no handler is attached. The sender
			// passed on is this control, not the inner button.
			if (OnPrevious != null)
				OnPrevious(this, e);
		}

		private void startOverButton_Click(object sender, System.EventArgs e)
		{
			if (OnStartOver != null)
				OnStartOver(this, e);
		}

		public bool PreviousVisible
		{
			// The getter reads the button's own Visible property rather than _previousVisible,
			// while SetPanelVisibility uses only the stored flags.
			get 
			{ 
				return previousButton.Visible; 
			}
			set 
			{ 
				// The chained assignment gives the flag, the button and its caption the same value
				// in one step, so they stay in sync.
				this.previousLabel.Visible = this.previousButton.Visible = _previousVisible = value; 
				this.SetPanelVisibility();
			}
		}

		/// <summary>
		/// Sets whether the user control is visible based on the buttons' visibility.
		/// </summary>
		private void SetPanelVisibility()
		{
			// For example, hiding Previous while Start Over stays visible keeps the control shown;
			// hiding both hides the whole control.
			this.Visible = _previousVisible || _startOverVisible;
		}

		public bool StartOverVisible
		{
			get 
			{ 
				return startOverButton.Visible; 
			}
			set 
			{ 
				this.startOverLabel.Visible = this.startOverButton.Visible = _startOverVisible = value; 
				this.SetPanelVisibility();
			}
		}

		[CategoryAttribute("Kiosk.Previous")] 
		[DefaultValueAttribute("ICE_BTN_PREVIOUS")]
		public string PreviousTextKey
		{
			get { return this.previousLabel.DatabaseKey; }
			set 
			{
                // A null value falls back to the same key the constructor assigns and DefaultValue
                // names, so resetting the property restores it.
                if (value != null)
                    this.previousLabel.DatabaseKey = value;
                else
                    this.previousLabel.DatabaseKey = "ICE_BTN_PREVIOUS";
			}
		}

		[CategoryAttribute("Kiosk.Previous")] 
		[DefaultValueAttribute("ICE_BTN_STARTOVER")]
		public string StartOverTextKey
		{
			get { return this.startOverLabel.DatabaseKey; }
			set 
			{
				if (value != null)
					this.startOverLabel.DatabaseKey = value;
				else
					this.startOverLabel.DatabaseKey = "ICE_BTN_STARTOVER";
			}
		}

		[CategoryAttribute("Kiosk.Previous")] 
		[DefaultValueAttribute("ICE_PREVIOUS")]
		public string PreviousBtnKey
		{
			get { return this.previousButton.DatabaseKey; }
			set 
			{
                // A null value falls back to the key InitializeComponent gives the button.
                if (value != null)
                    this.previousButton.DatabaseKey = value;
                else
                    this.previousButton.DatabaseKey = "ICE_PREVIOUS";
			}
		}
        
		[CategoryAttribute("Kiosk.StartOver")] 
		[DefaultValueAttribute("ICE_START_OVER")]
		public string StartOverBtnKey
		{
			get { return this.startOverButton.DatabaseKey; }
			set 
			{
				if (value != null)
					this.startOverButton.DatabaseKey = value;
				else
					this.startOverButton.DatabaseKey = "ICE_START_OVER";
			}
		}

        /// <summary>
        /// We don't want the user control to actually paint, just used for layout
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }
	}
}
