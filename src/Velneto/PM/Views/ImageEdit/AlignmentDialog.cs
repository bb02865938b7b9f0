/*
 * A side panel for an image text editor that offers three radio-style toggle buttons for left,
 * center and right text justification. The constructor checks the button that matches the current
 * justification. Each click writes a new TextJustification to the shared ITextEditPanel
 * controller, clears the other two buttons and asks the controller to re-render. Two 5 ms timers
 * animate the panel: timer1 starts enabled and slides the panel in, and okButton_Click switches to
 * timer2, which slides it out and then reports the close to the controller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Micro = Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
namespace Velneto.PM.Views.ImageEdit {
	public class AlignmentPanel : Micro.KioskPanelBase, IAnimateDialog {
		#region -- Instance Variables --
		private LoggingHelper _logger = null;
        /// <summary>
        /// The _text panel controller
        /// </summary>
		private ITextEditPanel _textPanelController = null;
		private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton fontButton1;
		private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton fontButton2;
		private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton fontButton3;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel fontLabel1;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel fontLabel2;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel fontLabel3;
        /// <summary>
        /// While this flag is true, every click handler returns at once and changes neither the
        /// controller nor the buttons.
        /// </summary>
        private bool _rendering = false;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Timer timer2;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// When false, easeOut closes the panel on its first tick without moving it.
		/// </summary>
		private bool _slidingPanels = false;
		#endregion 
		#region -- Constructors and Destructors --
        /// <summary>
        /// Initializes a new instance of the <see cref="AlignmentPanel" /> class.
        /// </summary>
        /// <param name="textPanelController">The text panel controller.</param>
        /// <param name="justify">The justify.</param>
        /// <param name="slidingPanels">if set to <c>true</c> [sliding panels].</param>
		public AlignmentPanel(ITextEditPanel textPanelController, TextJustification justify, bool slidingPanels ) {
			// This must run before the switch because it creates the buttons, all of which the
			// designer leaves unchecked.
			InitializeComponent();
			_logger = new LoggingHelper("AlignmentDialog");
			_textPanelController = textPanelController;
			_slidingPanels = slidingPanels;
            // Exactly one button ends up checked: fontButton1 for left, fontButton2 for center and
            // fontButton3 for right, matching the tags "0" to "2" and the label keys. Any value
            // other than the three constants falls back to center.
            switch (justify.Value)
            {
                case TextJustification.CENTER:
                    fontButton2.Checked = true;
                    fontButton1.Checked = false;
                    fontButton3.Checked = false;
                    break;
                case TextJustification.LEFT:
                    fontButton2.Checked = false;
                    fontButton1.Checked = true;
                    fontButton3.Checked = false; 
                    break;
                case TextJustification.RIGHT:
                    fontButton2.Checked = false;
                    fontButton1.Checked = false;
                    fontButton3.Checked = true;
                    break;
                default:
                    fontButton2.Checked = true;
                    fontButton1.Checked = false;
                    fontButton3.Checked = false;
                    break;
            }
			setTitle = "Edit.AlignmentLabel";
			setBackground = "TextPanel.Background";
			setLabelAlignment = ContentAlignment.MiddleCenter;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// The components container owns both timers, so disposing it also stops and releases
			// them.
			if ( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion 
        #region -- Methods --
        #region -- Windows Form Designer generated code --
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.fontButton3 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.fontButton2 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.fontButton1 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.fontLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.fontLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.fontLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // fontButton3
            // 
            this.fontButton3.Checked = false;
            this.fontButton3.DatabaseKey = "Common.Radio";
            this.fontButton3.FontCategory = RetailPlatform.Media.TextCategory.Label;
            this.fontButton3.Hilighted = false;
            this.fontButton3.IdentifierForControl = null;
            this.fontButton3.Location = new System.Drawing.Point(22, 354);
            this.fontButton3.Name = "fontButton3";
            this.fontButton3.Size = new System.Drawing.Size(62, 62);
            this.fontButton3.StaticContentControl = true;
            this.fontButton3.TabIndex = 4;
            this.fontButton3.Tag = "2";
            this.fontButton3.Text = null;
            this.fontButton3.TextAlignLocked = false;
            this.fontButton3.TextColorKey = null;
            this.fontButton3.TextDatabaseKey = null;
            this.fontButton3.TextFontCategory = RetailPlatform.Media.TextCategory.Label;
            this.fontButton3.TextMargin = 0;
            this.fontButton3.TextOpacity = ((byte)(255));
            this.fontButton3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.fontButton3.TextUseParentText = false;
            this.fontButton3.Trimming = System.Drawing.StringTrimming.Word;
            this.fontButton3.Click += new System.EventHandler(this.fontButton3_click);
            // 
            // fontButton2
            // 
            this.fontButton2.Checked = false;
            this.fontButton2.DatabaseKey = "Common.Radio";
            this.fontButton2.FontCategory = RetailPlatform.Media.TextCategory.Label;
            this.fontButton2.Hilighted = false;
            this.fontButton2.IdentifierForControl = null;
            this.fontButton2.Location = new System.Drawing.Point(22, 261);
            this.fontButton2.Name = "fontButton2";
            this.fontButton2.Size = new System.Drawing.Size(62, 62);
            this.fontButton2.StaticContentControl = true;
            this.fontButton2.TabIndex = 3;
            this.fontButton2.Tag = "1";
            this.fontButton2.Text = null;
            this.fontButton2.TextAlignLocked = false;
            this.fontButton2.TextColorKey = null;
            this.fontButton2.TextDatabaseKey = null;
            this.fontButton2.TextFontCategory = RetailPlatform.Media.TextCategory.Label;
            this.fontButton2.TextMargin = 0;
            this.fontButton2.TextOpacity = ((byte)(255));
            this.fontButton2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.fontButton2.TextUseParentText = false;
            this.fontButton2.Trimming = System.Drawing.StringTrimming.Word;
            this.fontButton2.Click += new System.EventHandler(this.fontButton2_click);
            // 
            // fontButton1
            // 
            this.fontButton1.Checked = false;
            this.fontButton1.DatabaseKey = "Common.Radio";
            this.fontButton1.FontCategory = RetailPlatform.Media.TextCategory.Label;
            this.fontButton1.Hilighted = false;
            this.fontButton1.IdentifierForControl = null;
            this.fontButton1.Location = new System.Drawing.Point(22, 162);
            this.fontButton1.Name = "fontButton1";
            this.fontButton1.Size = new System.Drawing.Size(62, 62);
            this.fontButton1.StaticContentControl = true;
            this.fontButton1.TabIndex = 2;
            this.fontButton1.Tag = "0";
            this.fontButton1.Text = null;
            this.fontButton1.TextAlignLocked = false;
            this.fontButton1.TextColorKey = null;
            this.fontButton1.TextDatabaseKey = null;
            this.fontButton1.TextFontCategory = RetailPlatform.Media.TextCategory.Label;
            this.fontButton1.TextMargin = 0;
            this.fontButton1.TextOpacity = ((byte)(255));
            this.fontButton1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.fontButton1.TextUseParentText = false;
            this.fontButton1.Trimming = System.Drawing.StringTrimming.Word;
            this.fontButton1.Click += new System.EventHandler(this.fontButton1_click);
            // 
            // fontLabel3
            // 
            this.fontLabel3.DatabaseKey = "Edit.TextJustify_right";
            this.fontLabel3.Font = new System.Drawing.Font("Arial", 10F);
            this.fontLabel3.FontCategory = RetailPlatform.Media.TextCategory.Label;
            this.fontLabel3.ForeColor = System.Drawing.Color.White;
            this.fontLabel3.IdentifierForControl = null;
            this.fontLabel3.Location = new System.Drawing.Point(103, 357);
            this.fontLabel3.Name = "fontLabel3";
            this.fontLabel3.Size = new System.Drawing.Size(205, 46);
            this.fontLabel3.StaticContentControl = true;
            this.fontLabel3.TabIndex = 12;
            this.fontLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.fontLabel3.TextAlignLocked = false;
            this.fontLabel3.TextColorKey = null;
            this.fontLabel3.TextDatabaseKey = "Edit.TextJustify_right";
            this.fontLabel3.TextFontCategory = RetailPlatform.Media.TextCategory.Label;
            this.fontLabel3.TextMargin = 0;
            this.fontLabel3.TextOpacity = ((byte)(255));
            this.fontLabel3.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.fontLabel3.TextUseParentText = true;
            this.fontLabel3.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // fontLabel2
            // 
            this.fontLabel2.DatabaseKey = "Edit.TextJustify_center";
            this.fontLabel2.Font = new System.Drawing.Font("Arial", 10F);
            this.fontLabel2.FontCategory = RetailPlatform.Media.TextCategory.Label;
            this.fontLabel2.ForeColor = System.Drawing.Color.White;
            this.fontLabel2.IdentifierForControl = null;
            this.fontLabel2.Location = new System.Drawing.Point(103, 267);
            this.fontLabel2.Name = "fontLabel2";
            this.fontLabel2.Size = new System.Drawing.Size(205, 46);
            this.fontLabel2.StaticContentControl = true;
            this.fontLabel2.TabIndex = 11;
            this.fontLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.fontLabel2.TextAlignLocked = false;
            this.fontLabel2.TextColorKey = null;
            this.fontLabel2.TextDatabaseKey = "Edit.TextJustify_center";
            this.fontLabel2.TextFontCategory = RetailPlatform.Media.TextCategory.Label;
            this.fontLabel2.TextMargin = 0;
            this.fontLabel2.TextOpacity = ((byte)(255));
            this.fontLabel2.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.fontLabel2.TextUseParentText = true;
            this.fontLabel2.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // fontLabel1
            // 
            this.fontLabel1.DatabaseKey = "Edit.TextJustify_left";
            this.fontLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.fontLabel1.FontCategory = RetailPlatform.Media.TextCategory.Label;
            this.fontLabel1.ForeColor = System.Drawing.Color.White;
            this.fontLabel1.IdentifierForControl = null;
            this.fontLabel1.Location = new System.Drawing.Point(103, 163);
            this.fontLabel1.Name = "fontLabel1";
            this.fontLabel1.Size = new System.Drawing.Size(205, 51);
            this.fontLabel1.StaticContentControl = true;
            this.fontLabel1.TabIndex = 10;
            this.fontLabel1.Text = "left";
            this.fontLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.fontLabel1.TextAlignLocked = false;
            this.fontLabel1.TextColorKey = null;
            this.fontLabel1.TextDatabaseKey = "Edit.TextJustify_left";
            this.fontLabel1.TextFontCategory = RetailPlatform.Media.TextCategory.Label;
            this.fontLabel1.TextMargin = 0;
            this.fontLabel1.TextOpacity = ((byte)(255));
            this.fontLabel1.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.fontLabel1.TextUseParentText = true;
            this.fontLabel1.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 5;
            this.timer1.Tick += new System.EventHandler(this.easeIn);
            // 
            // timer2
            // 
            this.timer2.Interval = 5;
            this.timer2.Tick += new System.EventHandler(this.easeOut);
            // 
            // AlignmentPanel
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(320, 689);
            this.ControlBox = false;
            this.Controls.Add(this.fontButton1);
            this.Controls.Add(this.fontButton2);
            this.Controls.Add(this.fontButton3);
            this.Controls.Add(this.fontLabel1);
            this.Controls.Add(this.fontLabel2);
            this.Controls.Add(this.fontLabel3);
            this.Location = new System.Drawing.Point(704, 81);
            this.MinimizeBox = false;
            this.Name = "AlignmentDialog";
            this.Text = "AlignmentDialog";
            this.Controls.SetChildIndex(this.fontLabel3, 0);
            this.Controls.SetChildIndex(this.fontLabel2, 0);
            this.Controls.SetChildIndex(this.fontLabel1, 0);
            this.Controls.SetChildIndex(this.fontButton3, 0);
            this.Controls.SetChildIndex(this.fontButton2, 0);
            this.Controls.SetChildIndex(this.fontButton1, 0);
            this.ResumeLayout(false);
        }
        #endregion
        /// <summary>
        /// Handles the Click event of the ok control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        public override void okButton_Click(object sender, System.EventArgs e)
        {
            // animate
            Visible = false;
            // Disabling timer1 stops an unfinished ease-in from moving the panel left while timer2
            // moves it right.
            timer1.Enabled = false;
            timer2.Enabled = true;
            timer2.Start();
        }
        /// <summary>
        /// Handles the Click event of the fontButton1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void fontButton1_click(object sender, System.EventArgs e)
        {
            // The new justification is ignored while a render is flagged as running.
            if ( _rendering )	{
				return;
			}
			// The cursor in effect before rendering is put back afterwards, so any cursor change
			// made during RenderImage does not persist.
			Cursor savedCursor = Cursor.Current;
			justification = "left";
			TextJustification oldjustify = (TextJustification)_textPanelController.Justification;
            TextJustification justify = new TextJustification(TextJustification.LEFT);
			// The justification must be set on the controller before RenderImage, which renders
			// with whatever value the controller then holds.
			_textPanelController.Justification = justify;
			// Only the other two buttons are cleared here. The clicked button's own Checked state
			// is left to the toggle control.
			fontButton2.Checked = false;
			fontButton3.Checked = false;
			_textPanelController.RenderImage();
			Cursor.Current = savedCursor;
			// Update repaints any invalidated areas of the panel right away.
			this.Update();
		}
        /// <summary>
        /// Handles the Click event of the fontButton2 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void fontButton2_click(object sender, System.EventArgs e)
        {
            // This is the same sequence as fontButton1_click, with CENTER, the string "center" and
            // buttons 1 and 3 cleared.
            if ( _rendering )	{
				return;
			}
			Cursor savedCursor = Cursor.Current;
			justification = "center";
            TextJustification oldjustify = (TextJustification)_textPanelController.Justification;
            TextJustification justify = new TextJustification(TextJustification.CENTER);
			_textPanelController.Justification = justify;
			fontButton1.Checked = false;
			fontButton3.Checked = false;
			_textPanelController.RenderImage();
			Cursor.Current = savedCursor;
			this.Update();
		}
        /// <summary>
        /// Handles the Click event of the fontButton3 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void fontButton3_click(object sender, System.EventArgs e)
        {
            // This is the same sequence as fontButton1_click, with RIGHT, the string "right" and
            // buttons 1 and 2 cleared.
            if (_rendering)	
            {
				return;
			}
			Cursor savedCursor = Cursor.Current;
			justification = "right";
            TextJustification oldjustify = (TextJustification)_textPanelController.Justification;
            TextJustification justify = new TextJustification(TextJustification.RIGHT);
			_textPanelController.Justification = justify;
			fontButton1.Checked = false;
			fontButton2.Checked = false;
			_textPanelController.RenderImage();
			Cursor.Current = savedCursor;
			this.Update();
		}
		/// <summary>
		/// Gets or sets the justification.
		/// </summary>
		/// <value>The justification.</value>
		public string justification {
			// The value stays empty after construction. Only the click handlers set it, to "left",
			// "center" or "right".
			get { 
				return text;
			}
			set { 
				 text = value;
			}
		}
		string text = "";
        /// <summary>
        /// Easeins the specified sender.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs instance containing the event data.</param>
        public void easeIn(System.Object sender, System.EventArgs e)
        {
            // Each tick moves the panel 30 pixels left and pins its bottom edge to the bottom of
            // the screen, snapping to X = screen width minus panel width. For example, with a
            // screen 1024 wide and a panel 320 wide the target is 704. From 760 the panel goes to
            // 730, then 700 is below 704 so it snaps to 704. The next tick takes the else branch
            // and stops timer1.
            if (Location.X > Screen.PrimaryScreen.Bounds.Width - this.Width)
            {
                
                if (this.Location.X - 30 < Screen.PrimaryScreen.Bounds.Width - this.Width)
                {
                    this.Location = new Point(Screen.PrimaryScreen.Bounds.Width - this.Width, Screen.PrimaryScreen.Bounds.Height - this.Height);
                }
                else
                {
                    this.Location = new Point(this.Location.X - 30, Screen.PrimaryScreen.Bounds.Height - this.Height);
                }
            }
            else
            {
               
                if (this.Location.X <= Screen.PrimaryScreen.Bounds.Width - this.Width)
                {
                    timer1.Stop();               
                }
            }
        }
        /// <summary>
        /// Easeouts the specified sender.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs instance containing the event data.</param>
        public void easeOut(System.Object sender, System.EventArgs e)
        {
            // With sliding on, each tick moves the panel 30 pixels right and snaps it to X =
            // screen width, and the following tick closes it. For example, from 704 on a 1024-wide
            // screen there are ten moves to 1004, then 1034 overshoots and snaps to 1024, and the
            // next tick closes the panel.
            if (_slidingPanels)
            {
                if (this.Location.X < Screen.PrimaryScreen.Bounds.Width)
                {
                    if (this.Location.X + 30 > Screen.PrimaryScreen.Bounds.Width)
                    {
                        this.Location = new Point(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height - this.Height);
                    }
                    else
                    {
                        this.Location = new Point(this.Location.X + 30, Screen.PrimaryScreen.Bounds.Height - this.Height);
                    }
                }
                else
                {
                    if (this.Location.X >= Screen.PrimaryScreen.Bounds.Width)
                    {
                        timer2.Stop();
                        // The controller is told the Name set in InitializeComponent,
                        // "AlignmentDialog", not the class name.
                        _textPanelController.editPanelClosedNamed(this.Name.ToString());
                        this.DialogResult = DialogResult.OK;
                        this.Visible = false;
                    }
                }
            }
            else
            {
                // Without sliding, the panel closes on the first tick, with the same notify,
                // DialogResult and hide steps as the animated path.
                timer2.Stop();
                _textPanelController.editPanelClosedNamed(this.Name.ToString());
                this.DialogResult = DialogResult.OK;
                this.Visible = false;
            }
        }
        #region -- Public Interfaces --
        /// <summary>
        /// Interface IRenderImage
        /// </summary>
        public interface IRenderImage {
			/// <summary>
			/// This nested interface declares a parameterless render call of the same shape as the
			/// RenderImage that the handlers call on the controller.
			/// </summary>
			void RenderImage();
		}
		#endregion 
        #endregion                 
    }
}
