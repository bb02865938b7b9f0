/*
 * Builds a kiosk navigation strip of three image buttons, each with a caption label beneath it,
 * over a background image. Clicks become the OnAction, OnPrevious and OnStartOver events. Hosts
 * choose images and captions through the *Key properties, which write database keys onto the child
 * controls. Every visibility setter ends in SetPanelVisibility, which hides the whole panel only
 * when all three buttons are hidden. Hiding the action button also narrows the panel from the left
 * and slides the children over, tracked by m_actionPlaceGiven so repeated toggles stay balanced.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;


namespace Microsoft.ApplicationBlocks.UIProcess.Views
{
	public class KioskFormNavigationPanel : Velneto.RetailPlatform.Gui.WinForm.KioskUserControlBase
	{
		public event EventHandler OnStartOver;

		public event EventHandler OnPrevious;

		public event EventHandler OnAction;
				
		Velneto.RetailPlatform.Media.IMediaSupport _mm = MediaSupport.Instance;

		public KioskFormNavigationPanel()
		{
			InitializeComponent();
			// Runs after InitializeComponent because it reads the child buttons; with the initial
			// all-true flags it leaves the panel visible and re-applies ActionEnabled to the
			// action button.
			SetPanelVisibility();
		}

		#region Component Designer generated code

		private System.ComponentModel.Container components = null;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton startOverButton;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton previousButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton actionButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel actionLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel previousLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel startOverLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox backgroundImageBox;
		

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.actionButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.previousButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.startOverButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.actionLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.backgroundImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.previousLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.startOverLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.SuspendLayout();
			// 
			// actionButton
			// 
			this.actionButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.EmbeddedAudio;
			this.actionButton.DatabaseKey = "Navigate.Action.Done";
			this.actionButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
			this.actionButton.Hilighted = false;
			this.actionButton.Location = new System.Drawing.Point(14, 24);
			this.actionButton.Name = "actionButton";
			this.actionButton.Size = new System.Drawing.Size(104, 93);
			this.actionButton.TabIndex = 0;
			this.actionButton.Text = "imageButton1";
			this.actionButton.TextAlignLocked = false;
			this.actionButton.TextColorKey = null;
			this.actionButton.TextDatabaseKey = null;
			this.actionButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
			this.actionButton.TextMargin = 0;
			this.actionButton.TextOpacity = 255;
			this.actionButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.actionButton.TextUseParentText = false;
			this.actionButton.Trimming = System.Drawing.StringTrimming.Word;
			this.actionButton.Click += new System.EventHandler(this.actionButton_Click);
			// 
			// previousButton
			// 
			this.previousButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.EmbeddedAudio;
			this.previousButton.DatabaseKey = "Navigate.Previous";
			this.previousButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
			this.previousButton.Hilighted = false;
			this.previousButton.Location = new System.Drawing.Point(124, 36);
			this.previousButton.Name = "previousButton";
			this.previousButton.Size = new System.Drawing.Size(76, 70);
			this.previousButton.TabIndex = 1;
			this.previousButton.Text = "imageButton1";
			this.previousButton.TextAlignLocked = false;
			this.previousButton.TextColorKey = null;
			this.previousButton.TextDatabaseKey = null;
			this.previousButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
			this.previousButton.TextMargin = 0;
			this.previousButton.TextOpacity = 255;
			this.previousButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.previousButton.TextUseParentText = false;
			this.previousButton.Trimming = System.Drawing.StringTrimming.Word;
			this.previousButton.Click += new System.EventHandler(this.previousButton_Click);
			// 
			// startOverButton
			// 
			this.startOverButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.EmbeddedAudio;
			this.startOverButton.DatabaseKey = "Navigate.StartOver";
			this.startOverButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
			this.startOverButton.Hilighted = false;
			this.startOverButton.Location = new System.Drawing.Point(214, 36);
			this.startOverButton.Name = "startOverButton";
			this.startOverButton.Size = new System.Drawing.Size(76, 70);
			this.startOverButton.TabIndex = 2;
			this.startOverButton.Text = "imageButton1";
			this.startOverButton.TextAlignLocked = false;
			this.startOverButton.TextColorKey = "Common.ButtonLabel";
			this.startOverButton.TextDatabaseKey = null;
			this.startOverButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
			this.startOverButton.TextMargin = 0;
			this.startOverButton.TextOpacity = 255;
			this.startOverButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.startOverButton.TextUseParentText = false;
			this.startOverButton.Trimming = System.Drawing.StringTrimming.Word;
			this.startOverButton.Click += new System.EventHandler(this.startOverButton_Click);
			// 
			// actionLabel
			// 
			this.actionLabel.DatabaseKey = null;
			this.actionLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.actionLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.actionLabel.ForeColor = System.Drawing.Color.White;
			this.actionLabel.Location = new System.Drawing.Point(14, 120);
			this.actionLabel.Name = "actionLabel";
			this.actionLabel.Size = new System.Drawing.Size(104, 48);
			this.actionLabel.TabIndex = 3;
			this.actionLabel.Text = "Save";
			this.actionLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.actionLabel.TextAlignLocked = false;
			this.actionLabel.TextColorKey = "NavigationPanel.ButtonLabel";
			this.actionLabel.TextDatabaseKey = null;
			this.actionLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.actionLabel.TextMargin = 0;
			this.actionLabel.TextOpacity = 255;
			this.actionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.actionLabel.TextUseParentText = true;
			this.actionLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// backgroundImageBox
			// 
			this.backgroundImageBox.DatabaseKey = "KioskFormNavigationPanel.Background";
			this.backgroundImageBox.Location = new System.Drawing.Point(0, 0);
			this.backgroundImageBox.Name = "backgroundImageBox";
			this.backgroundImageBox.Size = new System.Drawing.Size(306, 170);
			this.backgroundImageBox.TabIndex = 4;
			// 
			// previousLabel
			// 
			this.previousLabel.DatabaseKey = null;
			this.previousLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.previousLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.previousLabel.ForeColor = System.Drawing.Color.White;
			this.previousLabel.Location = new System.Drawing.Point(124, 112);
			this.previousLabel.Name = "previousLabel";
			this.previousLabel.Size = new System.Drawing.Size(76, 48);
			this.previousLabel.TabIndex = 5;
			this.previousLabel.Text = "Previous";
			this.previousLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.previousLabel.TextAlignLocked = false;
			this.previousLabel.TextColorKey = "NavigationPanel.ButtonLabel";
			this.previousLabel.TextDatabaseKey = null;
			this.previousLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.previousLabel.TextMargin = 0;
			this.previousLabel.TextOpacity = 255;
			this.previousLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.previousLabel.TextUseParentText = true;
			this.previousLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// startOverLabel
			// 
			this.startOverLabel.DatabaseKey = null;
			this.startOverLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.startOverLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.startOverLabel.ForeColor = System.Drawing.Color.White;
			this.startOverLabel.Location = new System.Drawing.Point(214, 112);
			this.startOverLabel.Name = "startOverLabel";
			this.startOverLabel.Size = new System.Drawing.Size(76, 48);
			this.startOverLabel.TabIndex = 6;
			this.startOverLabel.Text = "Start Over";
			this.startOverLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.startOverLabel.TextAlignLocked = false;
			this.startOverLabel.TextColorKey = "NavigationPanel.ButtonLabel";
			this.startOverLabel.TextDatabaseKey = null;
			this.startOverLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.startOverLabel.TextMargin = 0;
			this.startOverLabel.TextOpacity = 255;
			this.startOverLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.startOverLabel.TextUseParentText = true;
			this.startOverLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// KioskFormNavigationPanel
			// 
			this.Controls.Add(this.startOverLabel);
			this.Controls.Add(this.previousLabel);
			this.Controls.Add(this.actionLabel);
			this.Controls.Add(this.startOverButton);
			this.Controls.Add(this.previousButton);
			this.Controls.Add(this.actionButton);
			this.Controls.Add(this.backgroundImageBox);
			this.Name = "KioskFormNavigationPanel";
			this.Size = new System.Drawing.Size(306, 170);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Re-raises the click with the panel, not the button, as sender and passes the original
		/// EventArgs on; with no subscriber the click is dropped.
		/// </summary>
		private void actionButton_Click(object sender, System.EventArgs e)
		{
			if(this.OnAction !=null)
			{
				OnAction(this, e);
			}
		}
		
		private void previousButton_Click(object sender, System.EventArgs e)
		{
			if(this.OnPrevious !=null)
			{
				OnPrevious(this, e);
			}
		}
		
		private void startOverButton_Click(object sender, System.EventArgs e)
		{
			if(this.OnStartOver !=null)
			{
				OnStartOver(this, e);
			}
		}
		#endregion

		/// <summary>
		/// Controls the text showing when the action key is visible.
		/// </summary>
		public string ActionTextKey
		{
			get
			{
				return actionLabel.DatabaseKey;
			}
			set
			{
				actionLabel.DatabaseKey = value;
			}
		}

		/// <summary>
		/// Controls the image showing when the action key is visible.
		/// </summary>
		public string ActionBtnKey
		{
			get
			{
				return actionButton.DatabaseKey;
			}
			set
			{
				actionButton.DatabaseKey = value;
			}
		}

        private bool m_actionVisible = true;
        private bool m_actionEnabled = true;
        /// <summary>
        /// Pixels the panel currently gives up on its left edge for a hidden action button; 0 while
        /// the action is shown.
        /// </summary>
        private int m_actionPlaceGiven = 0;

        public bool ActionVisible
        {
            get { return m_actionVisible; } 
            set 
            {
                actionLabel.Visible = actionButton.Visible = m_actionVisible = value;
                // a hidden action's place is left to the screen under the panel, as the classic screens lay it out
                int shift = (value ? 0 : previousButton.Left - actionButton.Left) - m_actionPlaceGiven;
                m_actionPlaceGiven += shift;
                // Adding shift to Left and taking it from Width keeps the panel's right edge
                // fixed.
                Bounds = new Rectangle(Left + shift, Top, Width - shift, Height);
                // The background image box moves too, so its left 110 pixels fall outside the
                // panel while the action is hidden.
                foreach (Control control in Controls)
                    control.Left -= shift;
                
                SetPanelVisibility();
            }
        }

        public bool ActionEnabled
        {
            get { return m_actionEnabled; }
            // Only the button's enabled state changes; its caption label is left as it is.
            set { actionButton.Enabled = m_actionEnabled = value; }
        }
        private bool m_previousVisible = true;
        private bool m_startoverVisible = true;

        public bool PreviousVisible 
        { 
            get { return m_previousVisible; } 
            set 
            { 
                previousLabel.Visible = previousButton.Visible = value;
                m_previousVisible = value;
                SetPanelVisibility();
            }
        }

        private void SetPanelVisibility()
        {
            // The panel disappears only when previous, start-over and action are all hidden;
            // showing any one of them makes it visible again.
            this.Visible = this.PreviousVisible || this.StartOverVisible || this.ActionVisible;
            if (this.Visible == true)
            {
                // Re-applies the stored ActionEnabled flag whenever the panel ends up visible.
                actionButton.Enabled = this.ActionEnabled;
            }
        }
        
        public bool StartOverVisible 
        { 
            get { return m_startoverVisible; } 
            set 
            { 
                startOverLabel.Visible = startOverButton.Visible = value;
                m_startoverVisible = value;
                SetPanelVisibility();
            } 
        }

		[System.ComponentModel.DefaultValue("ICE_BTN_PREVIOUS")]
		[System.ComponentModel.Category("Kiosk.Previous")]
		public string PreviousTextKey
		{
			get { return this.previousLabel.DatabaseKey; }
			set
			{
				// A null key falls back to the same key named in DefaultValue, so assigning null
				// or resetting the property in the designer restores that key; the other key
				// setters below follow this pattern.
				if (value != null)
				{
					this.previousLabel.DatabaseKey = value;
				}
				else
				{
					this.previousLabel.DatabaseKey = "ICE_BTN_PREVIOUS";
				}
			}
		}

		[System.ComponentModel.DefaultValue("ICE_BTN_STARTOVER")]
		[System.ComponentModel.Category("Kiosk.Previous")]
		public string StartOverTextKey
		{
			get { return this.startOverLabel.DatabaseKey; }
			set
			{
				if (value != null)
				{
					this.startOverLabel.DatabaseKey = value;
				}
				else
				{
					this.startOverLabel.DatabaseKey = "ICE_BTN_STARTOVER";
				}
			}
		}


		[System.ComponentModel.DefaultValue("Navigate.Previous")]
		[System.ComponentModel.Category("Kiosk.Previous")]
		public string PreviousBtnKey
		{
			get { return this.previousButton.DatabaseKey; }
			set
			{
				if (value != null)
				{
					this.previousButton.DatabaseKey = value;
				}
				else
				{
					this.previousButton.DatabaseKey = "Navigate.Previous";
				}
			}
		}

		[System.ComponentModel.DefaultValue("Navigate.StartOver")]
		[System.ComponentModel.Category("Kiosk.StartOver")]
		public string StartOverBtnKey
		{
			get { return this.startOverButton.DatabaseKey; }
			set
			{
				if (value != null)
				{
					this.startOverButton.DatabaseKey = value;
				}
				else
				{
					this.startOverButton.DatabaseKey = "Navigate.StartOver";
				}
			}
		}

		/// <summary>
		/// Left empty so the base class paints no background; backgroundImageBox, added last to
		/// Controls and so lowest in z-order, covers the panel instead.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}
    }
}
