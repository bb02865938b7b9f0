/*
 * A kiosk side panel whose three toggle buttons set left, center or right justification on a
 * text-edit controller and ask it to re-render. The constructor checks the button matching the
 * starting justification, and UpdateButtons resyncs the buttons from the controller's
 * Justification2. timer1 starts enabled and drives easeIn, which slides the panel in from the
 * right. okButton_Click stops timer1 and starts timer2, whose easeOut slides the panel off screen,
 * or skips the slide when sliding is off, and then reports the close to the controller.
 */
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.PM.GUIComponents;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.PM.Views.ImageEdit {
	public class AlignmentPanel2 : Microsoft.ApplicationBlocks.UIProcess.KioskPanelBase, IAnimateDialog {
		public interface IRenderImage {
			void RenderImage();
		}

		private LoggingHelper _logger;
		private ITextEditPanel _textPanelController;

		private ImageToggleButton fontButton1;
		private ImageToggleButton fontButton2;
		private ImageToggleButton fontButton3;

		private TransparentLabel fontLabel1;
		private TransparentLabel fontLabel2;
		private TransparentLabel fontLabel3;

		/// <summary>
		/// Each click handler returns at once while this is true.
		/// </summary>
		private bool _rendering = false;
		private Timer timer1;
		private Timer timer2;
		private IContainer components;
		/// <summary>
		/// When false, easeOut closes the panel on its first tick without moving it.
		/// </summary>
		private bool _slidingPanels;

		public AlignmentPanel2(ITextEditPanel textPanelController, TextJustification justify, bool slidingPanels) {
			InitializeComponent();

			_logger = new LoggingHelper("AlignmentDialog");

			_textPanelController = textPanelController;
			_slidingPanels = slidingPanels;

			// Any value other than left, center or right falls to the default branch and shows
			// center as checked.
			switch (justify.Value) {
			case TextJustification.CENTER_CONTROL:	fontButton2.Checked = true;		fontButton1.Checked = false;	fontButton3.Checked = false;	break;
			case TextJustification.LEFT_CONTROL:	fontButton2.Checked = false;	fontButton1.Checked = true;		fontButton3.Checked = false;	break;
			case TextJustification.RIGHT_CONTROL:	fontButton2.Checked = false;	fontButton1.Checked = false;	fontButton3.Checked = true;		break;
			default:								fontButton2.Checked = true;		fontButton1.Checked = false;	fontButton3.Checked = false;	break;
			}
			// Set local panel attributes
			setTitle = "Edit.AlignmentLabel";
			setBackground = "TextPanel.Background";
			setLabelAlignment = ContentAlignment.MiddleCenter;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Form Designer support.
		/// Do not change the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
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
			this.fontButton3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DIALOGS;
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
			this.fontButton3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DIALOGS;
			this.fontButton3.TextMargin = 0;
			this.fontButton3.TextOpacity = 255;
			this.fontButton3.TextTrimming = System.Drawing.StringTrimming.Word;
			this.fontButton3.TextUseParentText = false;
			this.fontButton3.Trimming = System.Drawing.StringTrimming.Word;
			this.fontButton3.Click += new System.EventHandler(this.fontButton3_click);
			// 
			// fontButton2
			// 
			this.fontButton2.Checked = false;
			this.fontButton2.DatabaseKey = "Common.Radio";
			this.fontButton2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DIALOGS;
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
			this.fontButton2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DIALOGS;
			this.fontButton2.TextMargin = 0;
			this.fontButton2.TextOpacity = 255;
			this.fontButton2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.fontButton2.TextUseParentText = false;
			this.fontButton2.Trimming = System.Drawing.StringTrimming.Word;
			this.fontButton2.Click += new System.EventHandler(this.fontButton2_click);
			// 
			// fontButton1
			// 
			this.fontButton1.Checked = false;
			this.fontButton1.DatabaseKey = "Common.Radio";
			this.fontButton1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DIALOGS;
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
			this.fontButton1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DIALOGS;
			this.fontButton1.TextMargin = 0;
			this.fontButton1.TextOpacity = 255;
			this.fontButton1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.fontButton1.TextUseParentText = false;
			this.fontButton1.Trimming = System.Drawing.StringTrimming.Word;
			this.fontButton1.Click += new System.EventHandler(this.fontButton1_click);
			// 
			// fontLabel3
			// 
			this.fontLabel3.DatabaseKey = "Edit.TextJustify_right";
			this.fontLabel3.Font = new System.Drawing.Font("Arial", 10F);
			this.fontLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DIALOGS;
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
			this.fontLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DIALOGS;
			this.fontLabel3.TextMargin = 0;
			this.fontLabel3.TextOpacity = 255;
			this.fontLabel3.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
			this.fontLabel3.TextUseParentText = true;
			this.fontLabel3.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			// 
			// fontLabel2
			// 
			this.fontLabel2.DatabaseKey = "Edit.TextJustify_center";
			this.fontLabel2.Font = new System.Drawing.Font("Arial", 10F);
			this.fontLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DIALOGS;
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
			this.fontLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DIALOGS;
			this.fontLabel2.TextMargin = 0;
			this.fontLabel2.TextOpacity = 255;
			this.fontLabel2.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
			this.fontLabel2.TextUseParentText = true;
			this.fontLabel2.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			// 
			// fontLabel1
			// 
			this.fontLabel1.DatabaseKey = "Edit.TextJustify_left";
			this.fontLabel1.Font = new System.Drawing.Font("Arial", 10F);
			this.fontLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DIALOGS;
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
			this.fontLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DIALOGS;
			this.fontLabel1.TextMargin = 0;
			this.fontLabel1.TextOpacity = 255;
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
			// AlignmentPanel2
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((byte)(224)), ((byte)(224)), ((byte)(224)));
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
		/// If Justification2 is null, the buttons keep whatever state they already had.
		/// </summary>
		public void UpdateButtons() {
			if (_textPanelController.Justification2 != null) {
				switch (_textPanelController.Justification2.Value) {
				case TextJustification.CENTER_CONTROL:
					fontButton2.Checked = true;
					fontButton1.Checked = false;
					fontButton3.Checked = false;
					break;
				case TextJustification.LEFT_CONTROL:
					fontButton2.Checked = false;
					fontButton1.Checked = true;
					fontButton3.Checked = false;
					break;
				case TextJustification.RIGHT_CONTROL:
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
			}
		}

		/// <summary>
		/// timer1 is disabled first so easeIn cannot keep pulling the panel left while easeOut
		/// pushes it right.
		/// </summary>
		public override void okButton_Click(object sender, System.EventArgs e) {
			Visible = false;
			timer1.Enabled = false;

			timer2.Enabled = true;
			timer2.Start();
		}

		/// <summary>
		/// The three handlers differ only in the value written. Each stores a new TextJustification
		/// on the controller, sets the button to match, then calls RenderImage so the preview
		/// reflects the new value.
		/// </summary>
		private void fontButton1_click(object sender, System.EventArgs e) {
			if (_rendering)
				return;

			Cursor save = Cursor.Current;
			TextJustification orig = _textPanelController.Justification2;
			TextJustification newVal = new TextJustification();
			newVal.Value = TextJustification.LEFT_CONTROL;
			_textPanelController.Justification2 = newVal;
			fontButton1.Checked = true;
			fontButton2.Checked = false;
			fontButton3.Checked = false;
			_textPanelController.RenderImage();
			Cursor.Current = save; Update();
		}

		private void fontButton2_click(object sender, System.EventArgs e) {
			if (_rendering)
				return;

			Cursor save = Cursor.Current;
			TextJustification orig = _textPanelController.Justification2;
			TextJustification newVal = new TextJustification();
			newVal.Value = TextJustification.CENTER_CONTROL;
			_textPanelController.Justification2 = newVal;
			fontButton1.Checked = false;
			fontButton2.Checked = true;
			fontButton3.Checked = false;
			_textPanelController.RenderImage();
			Cursor.Current = save; Update();
		}

		private void fontButton3_click(object sender, System.EventArgs e) {
			if (_rendering)
				return;

			Cursor save = Cursor.Current;
			TextJustification orig = _textPanelController.Justification2;
			TextJustification newVal = new TextJustification();
			newVal.Value = TextJustification.RIGHT_CONTROL;
			_textPanelController.Justification2 = newVal;
			fontButton1.Checked = false;
			fontButton2.Checked = false;
			fontButton3.Checked = true;
			_textPanelController.RenderImage();
			Cursor.Current = save; Update();
		}
		#region IAnimateDialog Members

		/// <summary>
		/// The target X is screen width minus panel width, and Y is kept pinned to the bottom edge.
		/// Each tick moves 30 pixels left and snaps to the target rather than overshooting it. With
		/// a 1024-pixel screen and a 320-pixel panel the target is 704: from X=760 the panel moves
		/// to 730, then snaps to 704 because 700 would pass it, and the next tick stops the timer.
		/// </summary>
		public void easeIn(object sender, System.EventArgs e) {
			if (Location.X > Screen.PrimaryScreen.Bounds.Width-Width) {
				if (Location.X-30 < Screen.PrimaryScreen.Bounds.Width-Width)
					Location = new Point(Screen.PrimaryScreen.Bounds.Width-Width, Screen.PrimaryScreen.Bounds.Height-Height);
				else
					Location = new Point(Location.X-30, Screen.PrimaryScreen.Bounds.Height-Height);
			}
			else if (Location.X <= Screen.PrimaryScreen.Bounds.Width-Width) {
				timer1.Stop();
			}
		}

		/// <summary>
		/// Each tick moves 30 pixels right and clamps at the screen width, so on a 1024-pixel
		/// screen X=1000 snaps to 1024. The following tick stops the timer and finishes the close.
		/// </summary>
		public void easeOut(object sender, System.EventArgs e) {
			if (_slidingPanels) {
				if (Location.X < Screen.PrimaryScreen.Bounds.Width) {
					if (Location.X+30 > Screen.PrimaryScreen.Bounds.Width)
						Location = new Point(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height-Height);
					else
						Location = new Point(Location.X+30, Screen.PrimaryScreen.Bounds.Height-Height);
				}
				else if (Location.X >= Screen.PrimaryScreen.Bounds.Width) {
					timer2.Stop();
					// Name is "AlignmentDialog", as set in InitializeComponent, so this is the
					// name the controller receives.
					this._textPanelController.editPanelClosedNamed(Name.ToString());
					DialogResult = DialogResult.OK;
					Visible = false;
				}
			}
			else {
				timer2.Stop();
				this._textPanelController.editPanelClosedNamed(Name.ToString());
				DialogResult = DialogResult.OK;
				Visible = false;
			}
		}

		#endregion
	}
}
