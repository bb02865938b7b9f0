using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Summary description for KioskMessageBox.
	/// </summary>
	public class KioskMessageBox : DialogBaseForm, IKioskInitializeView
	{
		/// <summary>The buttons of a two-button box by position, as ButtonPressed gives them.</summary>
		public enum ButtonPresses
		{
			ButtonLeft = 0,
			ButtonRight = 1
		}

		// ********* NOTE - don't rename this, it's referenced in other assemblies ********
		[System.CLSCompliant(false)]
		protected System.Drawing.Color _textColor = System.Drawing.Color.Black;
		private int _buttonIndex;
		private int _autoDismissSeconds;
		private int _autoDismissButtonIndex = -1;
		[System.CLSCompliant(false)]
		protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel messageLabel;
		[System.CLSCompliant(false)]
		protected string _buttonKeys;
		[System.CLSCompliant(false)]
		protected string _labelKeys;
		[System.CLSCompliant(false)]
		protected int _cornerRadius = 36;
		private System.Windows.Forms.Timer _autoDismissTimer;
		[System.CLSCompliant(false)]
		protected bool _allowLabelToExpand;
		[System.CLSCompliant(false)]
		protected bool _allowBaselineToMove;

		// Open a log channel to KioskMessageBox
		private LoggingHelper _log = new LoggingHelper("KioskMessageBox");

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		///<summary>
		///  the fields below are used when the label is allowed to expand
		///  feel free to change these to tweak the expanded form
		///</summary>
		// pad dialog-label width expansion
		protected int WidthPadDialogBeyondLabel = 106; 
		// pad dialog-label height expansion
		protected int HeightPadDialogBeyondLabel = 224; 
		// from Height
		protected int BaselineOffsetFromHeight = 84;
		// allowable expansion factor
		protected float ExpansionFactor = 1.1f;  
		// object for logging errors when UIPManager is corrupted
		[System.CLSCompliant(false)]
		protected LoggingHelper m_EventLogger;

		public string ButtonDatabaseKeys
		{
			get { return _buttonKeys; }
			set { _buttonKeys = value; }
		}

		public string LabelDatabaseKeys
		{
			get { return _labelKeys; }
			set { _labelKeys = value; }
		}

		public override void Initialize( TaskArgumentsHolder args, ViewSettings settings )
		{
			base.Initialize(args, settings);
			
			ButtonDatabaseKeys = settings.Navigator.GetAttribute( "ButtonDatabaseKeys", "" );
			if( string.IsNullOrEmpty(ButtonDatabaseKeys) )
				ButtonDatabaseKeys = "small yellow";
			
			LabelDatabaseKeys = settings.Navigator.GetAttribute( "LabelDatabaseKeys", "" );
			if( string.IsNullOrEmpty(LabelDatabaseKeys) )
				LabelDatabaseKeys = "okay";

			MessageDatabaseKey = settings.Navigator.GetAttribute( "MessageDatabaseKey", "" );
			if( string.IsNullOrEmpty(MessageDatabaseKey) )
				MessageDatabaseKey = "error";
			
			// address Base workflow limitations
			string label = settings.Navigator.GetAttribute("TextColor", "");
			if( string.IsNullOrEmpty(label) )
				_textColor = System.Drawing.Color.White;
			else
				_textColor = System.Drawing.Color.FromName(label);

			string timeOut = settings.Navigator.GetAttribute("AutoDismissSeconds", "");
			if( (timeOut != null) && (timeOut.Length > 0) )
				_autoDismissSeconds = int.Parse(timeOut);

			string autoDismissIndex = settings.Navigator.GetAttribute("AutoDismissButtonIndex", "");
			if( (autoDismissIndex != null) && (autoDismissIndex.Length > 0) )
				_autoDismissButtonIndex = int.Parse(autoDismissIndex);

			messageLabel.ForeColor = _textColor;
			SetupButtonsAndCoordinates();
			SetRegion();
		}

		public DialogResult ShowDialog( IWin32Window owner )
		{
			try
			{
				_log.LogInfo("Showing dialog. MessageID=" + MessageDatabaseKey);
				// redo since we are changing arguments after the construction...
				SetupButtonsAndCoordinates();
				StartAutoDismissTimer();
				SetRegion();

			}
			catch (Exception exErr)
			{
				if (m_EventLogger != null)
				{
					m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.Undefined,
						"KioskMessageBox.ShowDialog before the show: " + exErr.ToString());
				}
				throw new Exception("KioskMessageBox.ShowDialog before the show", exErr);
			}

			return base.ShowDialog( owner );
		}

		public new DialogResult ShowDialog()
		{
			try
			{
				_log.LogInfo("Showing dialog. MessageID=" + MessageDatabaseKey
					+ (AutoDismissSeconds == 0 ? "" : (" Dismiss=" + AutoDismissSeconds + " BtnIdx=" + AutoDismissButtonIndex)));
				// redo since we are changing arguments after the construction...
				SetupButtonsAndCoordinates();
				StartAutoDismissTimer();
				SetRegion();
			}
			catch (Exception exErr)
			{
				if (m_EventLogger != null)
				{
					m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.Undefined,
						"KioskMessageBox.ShowDialog before the show: " + exErr.ToString());
				}
				throw new Exception("KioskMessageBox.ShowDialog before the show", exErr);
			}

			return base.ShowDialog();
		}

		// Make this thing pretty for a change!
		private void SetRegion()
		{
			System.Drawing.RectangleF RectForm = new System.Drawing.RectangleF( 0, 0, this.Width, this.Height );
			System.Drawing.RectangleF RectCorner = new System.Drawing.RectangleF( 0, 0, _cornerRadius, _cornerRadius );
			System.Drawing.Drawing2D.GraphicsPath GraphPath = new System.Drawing.Drawing2D.GraphicsPath();
            
			// Top Left
			GraphPath.AddArc( RectCorner, 180, 90 );
			// Move over to Top Right
			RectCorner.X = RectForm.Right - _cornerRadius;
			GraphPath.AddArc( RectCorner, 270, 90 );
			// Bottom Right
			RectCorner.Y = RectForm.Bottom - _cornerRadius;
			GraphPath.AddArc( RectCorner, 0, 90 );
			// Bottom Left
			RectCorner.X = 0;
			GraphPath.AddArc( RectCorner, 90, 90 );
			// Wrap it up.
			GraphPath.CloseFigure();
			this.Region = new Region( GraphPath );
		}

		/// <summary>
		/// Set a message text color
		/// </summary>
		public Color TextColor
		{
			set
			{
				_textColor = value;
				messageLabel.ForeColor = value;
			}
			get
			{
				return _textColor;
			}
		}

		public KioskMessageBox()
		{
			//logger init...
			m_EventLogger = new LoggingHelper("KioskMessageBox");
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Add any constructor code after InitializeComponent call
		}

		public KioskMessageBox( ViewSettings settings ) : base( settings )
		{
			//logger init...
			m_EventLogger = new LoggingHelper("KioskMessageBox");

			if (UIPManager.InvokeRequired())
			{
				m_EventLogger.LogErr("ERROR: Constructing KioskMessageBox while not on the GUI thread. Continuing anyway.");
			}

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Add any constructor code after InitializeComponent call
		}

		public virtual string MessageDatabaseKey
		{
			get 
			{ 
				return messageLabel.DatabaseKey; 
			}
			set 
			{ 
				messageLabel.DatabaseKey = value; 
			}
		}

		public virtual string MessageText
		{
			get
			{
				return messageLabel.Text;
			}
			set
			{
				messageLabel.Text = value;
			}
		}

		/// <summary>
		/// Get/set for auto-dismissal time (zero means don't auto dismiss.
		/// </summary>
		public int AutoDismissSeconds
		{
			get
			{
				return _autoDismissSeconds;
			}
			set
			{
				_autoDismissSeconds = value;
			}
		}

		public int AutoDismissButtonIndex
		{
			get
			{
				return _autoDismissButtonIndex;
			}
			set
			{
				_autoDismissButtonIndex = value;
			}
		}

		public bool AllowLabelToExpand
		{
			get { return _allowLabelToExpand; }
			set { _allowLabelToExpand = value; if (value) { AllowBaselineToMove = value; } }
		}
		public bool AllowBaselineToMove
		{
			get { return _allowBaselineToMove; }
			set { _allowBaselineToMove = value; }
		}

		/// <summary>
		/// Re-layout dialog labels and buttons when database keys change.
		/// </summary>
		public void UpdateButtonsAndLabels()
		{
			// clear out old content
			IList<Control> dust = new List<Control>();
			foreach (Control control in Controls)
			{
				if (control is ImageButton || (control is TransparentLabel && control.Name.StartsWith("buttonLabel")))
				{
					dust.Add(control);
				}
			}
			foreach (Control control in dust)
			{
				Controls.Remove(control);
			}
			// Rebuild
			SetupButtonsAndCoordinates();
			// paint
			Refresh();
		}

	    /// <summary>
	    /// The button made for each of ButtonDatabaseKeys (the XL box makes its own kind).
	    /// </summary>
	    protected virtual ImageButton CreateDialogButton()
	    {
	        return new ImageButton();
	    }

	    /// <summary>
	    /// Setup all of the buttons.
	    /// </summary>
	    protected virtual void SetupButtonsAndCoordinates()
	    {
	        MediaSupport coordSupport = MediaSupport.Instance;
	        Rectangle coord = coordSupport.GetCoords("KioskMessageBox", "CornerRadius");
	        if (coord.X > 0)
	        {
	            _cornerRadius = coord.X;
	        }
	        else if (m_EventLogger != null)
	        {
	            m_EventLogger.LogEvent(EventSeverity.Warning, EventCategory.Undefined,
	                                   "CornerRadius missing from database, using default " + _cornerRadius);
	        }
	        if (_labelKeys == null || _buttonKeys == null)
	        {
	            return;
	        }

	        coord = coordSupport.GetCoords("KioskMessageBox", "LabelSize");
	        int labelWidth = coord.Width == 0 ? 166 : coord.Width;
	        int labelHeight = coord.Height == 0 ? 70 : coord.Height;

	        coord = coordSupport.GetCoords("KioskMessageBox", "ButtonSize");
	        int buttonSize = coord.Width == 0 ? 75 : coord.Width;
	        
            CoordHelper.LocalizeCoords("KioskMessageBox", "MessageSize", messageLabel);
            // move the textcolors and dimensions to proper formats 
            this.LocalizeCoordinates("DialogBaseForm"); // includes skin/color layout processing
            
            // Check if messageLabel allow to expand 
            // then expand label 
            if (AllowLabelToExpand)
            {
                // determine if message label needs to expand
                Graphics graph = messageLabel.CreateGraphics();
                bool expandable = true;
                
                while (expandable)
                {
                    SizeF size = GuiUtils.MeasureText(graph, messageLabel);
                    
                    if (size.Width < messageLabel.Width &&
                        size.Height < messageLabel.Height)
                    {
                        // it fits
                        break;
                    }

                    expandable = false;

                    // check for width expansion
                    int newWidth = (int)(messageLabel.Width * ExpansionFactor);
                    if (newWidth > messageLabel.Width)
                    {

                        // expand 
                        if (newWidth < Screen.PrimaryScreen.Bounds.Width - WidthPadDialogBeyondLabel)
                        {
                            messageLabel.Width = newWidth;
                            expandable = true;
                        }
                    }

                    // check for height expansion
                    int newHeight = (int)(messageLabel.Height * ExpansionFactor);
                    if (newHeight > messageLabel.Height)
                    {
                        // expand 
                        if (newHeight < Screen.PrimaryScreen.Bounds.Height - HeightPadDialogBeyondLabel)
                        {
                            messageLabel.Height = newHeight;
                            expandable = true;
                        }
                    }
                }
                graph.Dispose();
                this.Width = messageLabel.Width + WidthPadDialogBeyondLabel;
                this.Height = messageLabel.Height + HeightPadDialogBeyondLabel;
            }

	        string[] labelKeys = _labelKeys.Split(',');
	        string[] buttonKeys = _buttonKeys.Split(',');
	        // there are equal keys for labels and buttons, but languages will vary...
	        int numButtons = Math.Min(labelKeys.Length, buttonKeys.Length);
	        if (numButtons == 0)
	        {
	            return;
	        }
	        else
	        {
	            // starting point at label corners, make the buttons.
	            int maxButtons = Size.Width/labelWidth;
	            if (numButtons > maxButtons)
	            {
	                numButtons = maxButtons;
	            }

	            // horiz pad and vert pad
	            int hmiddle = Size.Width/2;
	            // where the first button label, then image button will go
	            int itembase = hmiddle - (numButtons*labelWidth/2);
	            // slimmer little buttons will be centered in their space
	            int btnpad = (labelWidth - buttonSize)/2;

	            // draw dialog buttons at the middle horizontally.
                // vertically, baseline comes from the database (default 332)
                // this is also controlled by AllowBaselineToMove
                MediaSupport mediaSupport = MediaSupport.Instance;
                coord = mediaSupport.GetCoords("KioskMessageBox", "ButtonBaseline");
                int baseline = coord.Y == 0 ? 332 : coord.Y;

                // if we allow button to move
                if (AllowBaselineToMove)
                {
                    // baseline = dialog.height - constant
                    baseline = Height - BaselineOffsetFromHeight;
                }

	            for (int i = 0; i < numButtons; i++)
	            {
	                ImageButton ibtn = CreateDialogButton();
	                // get the binary media 
	                ibtn.DatabaseKey = buttonKeys[i];
	                ibtn.Size = new Size(buttonSize, buttonSize);
                    // height seems to be 10 more than anticipated.?
	                ibtn.Location = new Point(itembase + (i*labelWidth) + btnpad, baseline - buttonSize);
                    // keep arbitrary data for event routing - new string for name
	                ibtn.Tag = i;
	                ibtn.Name = buttonKeys[i];

	                ibtn.Click += new EventHandler(button_Click);
	                ibtn.KeyPress += new KeyPressEventHandler(button_KeyPress);
	                ibtn.TabIndex = i;

	                TransparentLabel lb = new TransparentLabel();
	                lb.DatabaseKey = labelKeys[i];
	                lb.Size = new Size(labelWidth, labelHeight);
                    // vertical offset overlapping with button location..
	                lb.Location = new Point(itembase + (i*labelWidth), baseline);
	                lb.FontCategory = TextCategory.Body3; 
	                lb.ForeColor = _textColor;
	                lb.TabStop = false;
	                lb.TextAlign = ContentAlignment.TopCenter;
	                lb.Name = "buttonLabel" + i.ToString();
	                lb.Visible = false;
	                Controls.Add(ibtn);
	                Controls.Add(lb);
	                ibtn.BringToFront();
	                lb.BringToFront();
                    // help to clean up stacking order a bit after reconfiguring the button maker.
	                lb.Visible = true;
	            }
	        }
	    }

		private void StopAutoDismissTimer()
		{
			if (_autoDismissTimer != null)
			{
				_autoDismissTimer.Tick -= new EventHandler(_autoDismissTimer_Tick);
				_autoDismissTimer.Enabled = false;
				_autoDismissTimer.Dispose();
				_autoDismissTimer = null;
			}
		}
		/// <summary>
		/// Start an auto-dismissal timer, if enabled.
		/// </summary>
		private void StartAutoDismissTimer()
		{
			if (AutoDismissSeconds == 0)
			{
				return;
			}

			_autoDismissTimer = new Timer();
			_autoDismissTimer.Interval = AutoDismissSeconds * 1000; // milliseconds
			_autoDismissTimer.Tick += new EventHandler(_autoDismissTimer_Tick);
			_autoDismissTimer.Enabled = true;
		}

		/// <summary>
		/// Re-start the auto dismissal timer.
		/// </summary>
		protected void ResetAutoDismissTimer()
		{
			if (AutoDismissSeconds == 0)
			{
				return;
			}
			_autoDismissTimer.Stop();
			_autoDismissTimer.Start();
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
				if (_autoDismissTimer != null)
				{
					_autoDismissTimer.Tick -= new EventHandler(_autoDismissTimer_Tick);
					_autoDismissTimer.Stop();
					_autoDismissTimer.Dispose();
					_autoDismissTimer = null;
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Windows Form Designer support - do not change
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.messageLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.SuspendLayout();
			// 
			// messageLabel
			// 
			this.messageLabel.DatabaseKey = null;
			this.messageLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.messageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body8;
			this.messageLabel.ForeColor = System.Drawing.Color.White;
			this.messageLabel.IdentifierForControl = null;
			this.messageLabel.Location = new System.Drawing.Point(56, 64);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(560, 192);
			this.messageLabel.StaticContentControl = true;
			this.messageLabel.TabIndex = 1;
			this.messageLabel.TabStop = false;
			this.messageLabel.Text = " ";
			this.messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.messageLabel.TextAlignLocked = false;
			this.messageLabel.TextColorKey = null;
			this.messageLabel.TextDatabaseKey = null;
			this.messageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body8;
			this.messageLabel.TextMargin = 0;
			this.messageLabel.TextOpacity = 255;
			this.messageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.messageLabel.TextUseParentText = true;
			this.messageLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// KioskMessageBox
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(666, 416);
			this.Controls.Add(this.messageLabel);
			this.Name = "KioskMessageBox";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Controls.SetChildIndex(this.messageLabel, 0);
			this.ResumeLayout(false);

		}
		#endregion

		protected virtual void button_Click(object sender, EventArgs e)
		{
			SelectButtonAndClose(sender as ImageButton);
		}

		protected virtual void button_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				SelectButtonAndClose(sender as ImageButton);
			}
		}

		private void SelectButtonAndClose(ImageButton btn)
		{
			StopAutoDismissTimer();
			IController ctrl = Controller as IController;
			if( ctrl != null && btn != null)
			{
				ctrl.DialogButtonPressed( (int) btn.Tag );
			}
			if (ctrl == null && btn != null)
			{
				ButtonPressed = (int)btn.Tag;
			}
			Close();
		}

		public int ButtonPressed
		{
			get { return _buttonIndex; }
			set { _buttonIndex = value; }
		}


		private void _autoDismissTimer_Tick(object sender, EventArgs e)
		{
			StopAutoDismissTimer();
			IController ctrl = Controller as IController;
			if (ctrl != null)
			{
				ctrl.DialogButtonPressed(AutoDismissButtonIndex);
			}
			ButtonPressed = AutoDismissButtonIndex;
			Close();
		}

		#region IKioskInitializeView Members

		public virtual ViewChange InitializeKioskFormView()
		{
			IController ctrl = Controller as IController;
			if (ctrl == null)
				return ViewChange.AcceptShow;

			return ctrl.ShouldShowView();
		}

		#endregion

		/// <summary>
		/// Interface for users who wish to exercise button press callback event.
		/// </summary>
		public interface IController
		{
			void DialogButtonPressed(int index);
			ViewChange ShouldShowView();
		}
	}
}
