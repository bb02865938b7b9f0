/*
 * A side panel with arrow and rotate buttons that pass each press to an ITextEditPanel controller,
 * which moves or rotates the text and re-renders the image. After each press, the arrow buttons
 * are enabled or disabled from the controller's move flags. From construction, timer1 slides the
 * panel in from the right until it sits at the bottom-right corner of the primary screen. Pressing
 * OK starts timer2, which closes the panel, tells the controller it closed and sets DialogResult
 * to OK.
 */
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;
namespace Velneto.PM.Views.ImageEdit
{
	public class PositionDialog : KioskPanelBase
	{
		public interface IRenderImage
		{
			void RenderImage();
		}
		private LoggingHelper _logger;
		private ITextEditPanel _textPanelController;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel doneButton;
		/// <summary>
		/// Holding an arrow button repeats its click handler ten times a second, because AutoClick
		/// is wired to the same handler as Click.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton mBtnLeft;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton mBtnDown;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton mBtnRight;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton mBtnUp;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel arrowLabel;
		private bool _rendering;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton mBtnRotate;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel rotateButtonLbl;
		/// <summary>
		/// Enabled at construction; drives easeIn every 5 ms.
		/// </summary>
		private Timer timer1;
		/// <summary>
		/// Started only by okButton_Click; drives easeOut every 5 ms.
		/// </summary>
		private Timer timer2;
		private IContainer components;
		/// <summary>
		/// When true, OK slides the panel off the right edge before closing; when false, easeOut
		/// closes on its first tick.
		/// </summary>
		private bool _slidingPanels;
		public PositionDialog(ITextEditPanel textPanelController, bool slidingPanels)
		{
			this.InitializeComponent();
			this._logger = new LoggingHelper("PositionDialog");
			this._textPanelController = textPanelController;
			this._slidingPanels = slidingPanels;
			// Must follow the controller assignment, since UpdateButtons reads its move flags.
			this.UpdateButtons();
			base.setTitle = "Edit.PositionLabel";
			base.setBackground = "TextPanel.Background";
			base.setLabelAlignment = ContentAlignment.MiddleCenter;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.components = new Container();
			this.doneButton = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.mBtnLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.mBtnDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.mBtnRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.mBtnUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.arrowLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.mBtnRotate = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.rotateButtonLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.timer1 = new Timer(this.components);
			this.timer2 = new Timer(this.components);
			base.SuspendLayout();
			this.doneButton.DatabaseKey = "Common.Done";
			this.doneButton.Font = new Font("Arial", 10f);
			this.doneButton.FontCategory = TextCategory.Info;
			this.doneButton.ForeColor = Color.White;
			this.doneButton.IdentifierForControl = null;
			this.doneButton.Location = new Point(106, 557);
			this.doneButton.Name = "doneButton";
			this.doneButton.Size = new Size(128, 20);
			this.doneButton.StaticContentControl = true;
			this.doneButton.TabIndex = 18;
			this.doneButton.Text = "doneButton";
			this.doneButton.TextAlign = ContentAlignment.MiddleCenter;
			this.doneButton.TextAlignLocked = false;
			this.doneButton.TextColorKey = null;
			this.doneButton.TextDatabaseKey = "Common.Done";
			this.doneButton.TextFontCategory = TextCategory.Info;
			this.doneButton.TextMargin = 0;
			this.doneButton.TextOpacity = 255;
			this.doneButton.TextTrimming = StringTrimming.Word;
			this.doneButton.TextUseParentText = true;
			this.doneButton.Trimming = StringTrimming.Word;
			this.mBtnLeft.AutoClickEnabled = true;
			this.mBtnLeft.AutoClicksPerSecond = 10f;
			this.mBtnLeft.DatabaseKey = "Common.SmallArrowPrev";
			this.mBtnLeft.FontCategory = TextCategory.Button;
			this.mBtnLeft.Hilighted = false;
			this.mBtnLeft.IdentifierForControl = null;
			this.mBtnLeft.Location = new Point(87, 184);
			this.mBtnLeft.Name = "mBtnLeft";
			this.mBtnLeft.Size = new Size(43, 75);
			this.mBtnLeft.StaticContentControl = true;
			this.mBtnLeft.TabIndex = 20;
			this.mBtnLeft.Text = null;
			this.mBtnLeft.TextAlignLocked = false;
			this.mBtnLeft.TextColorKey = null;
			this.mBtnLeft.TextDatabaseKey = null;
			this.mBtnLeft.TextFontCategory = TextCategory.Button;
			this.mBtnLeft.TextMargin = 0;
			this.mBtnLeft.TextOpacity = 255;
			this.mBtnLeft.TextTrimming = StringTrimming.Word;
			this.mBtnLeft.TextUseParentText = false;
			this.mBtnLeft.Trimming = StringTrimming.Word;
			this.mBtnLeft.Click += new EventHandler(this.mBtnLeft_Click);
			this.mBtnLeft.AutoClick += new EventHandler(this.mBtnLeft_Click);
			this.mBtnDown.AutoClickEnabled = true;
			this.mBtnDown.AutoClicksPerSecond = 10f;
			this.mBtnDown.DatabaseKey = "Common.SmallArrowDown";
			this.mBtnDown.FontCategory = TextCategory.Button;
			this.mBtnDown.Hilighted = false;
			this.mBtnDown.IdentifierForControl = null;
			this.mBtnDown.Location = new Point(131, 251);
			this.mBtnDown.Name = "mBtnDown";
			this.mBtnDown.Size = new Size(75, 43);
			this.mBtnDown.StaticContentControl = true;
			this.mBtnDown.TabIndex = 23;
			this.mBtnDown.Text = null;
			this.mBtnDown.TextAlignLocked = false;
			this.mBtnDown.TextColorKey = null;
			this.mBtnDown.TextDatabaseKey = null;
			this.mBtnDown.TextFontCategory = TextCategory.Button;
			this.mBtnDown.TextMargin = 0;
			this.mBtnDown.TextOpacity = 255;
			this.mBtnDown.TextTrimming = StringTrimming.Word;
			this.mBtnDown.TextUseParentText = false;
			this.mBtnDown.Trimming = StringTrimming.Word;
			this.mBtnDown.Click += new EventHandler(this.mBtnDown_Click);
			this.mBtnDown.AutoClick += new EventHandler(this.mBtnDown_Click);
			this.mBtnRight.AutoClickEnabled = true;
			this.mBtnRight.AutoClicksPerSecond = 10f;
			this.mBtnRight.DatabaseKey = "Common.SmallArrowNext";
			this.mBtnRight.FontCategory = TextCategory.Button;
			this.mBtnRight.Hilighted = false;
			this.mBtnRight.IdentifierForControl = null;
			this.mBtnRight.Location = new Point(208, 184);
			this.mBtnRight.Name = "mBtnRight";
			this.mBtnRight.Size = new Size(43, 75);
			this.mBtnRight.StaticContentControl = true;
			this.mBtnRight.TabIndex = 21;
			this.mBtnRight.Text = null;
			this.mBtnRight.TextAlignLocked = false;
			this.mBtnRight.TextColorKey = null;
			this.mBtnRight.TextDatabaseKey = null;
			this.mBtnRight.TextFontCategory = TextCategory.Button;
			this.mBtnRight.TextMargin = 0;
			this.mBtnRight.TextOpacity = 255;
			this.mBtnRight.TextTrimming = StringTrimming.Word;
			this.mBtnRight.TextUseParentText = false;
			this.mBtnRight.Trimming = StringTrimming.Word;
			this.mBtnRight.Click += new EventHandler(this.mBtnRight_Click);
			this.mBtnRight.AutoClick += new EventHandler(this.mBtnRight_Click);
			this.mBtnUp.AutoClickEnabled = true;
			this.mBtnUp.AutoClicksPerSecond = 10f;
			this.mBtnUp.DatabaseKey = "Common.SmallArrowUp";
			this.mBtnUp.FontCategory = TextCategory.Button;
			this.mBtnUp.Hilighted = false;
			this.mBtnUp.IdentifierForControl = null;
			this.mBtnUp.Location = new Point(131, 149);
			this.mBtnUp.Name = "mBtnUp";
			this.mBtnUp.Size = new Size(75, 43);
			this.mBtnUp.StaticContentControl = true;
			this.mBtnUp.TabIndex = 22;
			this.mBtnUp.Text = null;
			this.mBtnUp.TextAlignLocked = false;
			this.mBtnUp.TextColorKey = null;
			this.mBtnUp.TextDatabaseKey = null;
			this.mBtnUp.TextFontCategory = TextCategory.Button;
			this.mBtnUp.TextMargin = 0;
			this.mBtnUp.TextOpacity = 255;
			this.mBtnUp.TextTrimming = StringTrimming.Word;
			this.mBtnUp.TextUseParentText = false;
			this.mBtnUp.Trimming = StringTrimming.Word;
			this.mBtnUp.Click += new EventHandler(this.mBtnUp_Click);
			this.mBtnUp.AutoClick += new EventHandler(this.mBtnUp_Click);
			this.arrowLabel.DatabaseKey = "Edit.MoveText";
			this.arrowLabel.Font = new Font("Arial", 10f);
			this.arrowLabel.FontCategory = TextCategory.Info;
			this.arrowLabel.ForeColor = Color.White;
			this.arrowLabel.IdentifierForControl = null;
			this.arrowLabel.Location = new Point(109, 297);
			this.arrowLabel.Name = "arrowLabel";
			this.arrowLabel.Size = new Size(125, 43);
			this.arrowLabel.StaticContentControl = true;
			this.arrowLabel.TabIndex = 32;
			this.arrowLabel.Text = "label";
			this.arrowLabel.TextAlign = ContentAlignment.TopCenter;
			this.arrowLabel.TextAlignLocked = false;
			this.arrowLabel.TextColorKey = null;
			this.arrowLabel.TextDatabaseKey = "Edit.MoveText";
			this.arrowLabel.TextFontCategory = TextCategory.Info;
			this.arrowLabel.TextMargin = 0;
			this.arrowLabel.TextOpacity = 255;
			this.arrowLabel.TextTrimming = StringTrimming.Word;
			this.arrowLabel.TextUseParentText = true;
			this.arrowLabel.Trimming = StringTrimming.Word;
			this.mBtnRotate.DatabaseKey = "Edit.RotateText";
			this.mBtnRotate.FontCategory = TextCategory.Button;
			this.mBtnRotate.Hilighted = false;
			this.mBtnRotate.IdentifierForControl = null;
			this.mBtnRotate.Location = new Point(131, 352);
			this.mBtnRotate.Name = "mBtnRotate";
			this.mBtnRotate.Size = new Size(75, 75);
			this.mBtnRotate.StaticContentControl = true;
			this.mBtnRotate.TabIndex = 33;
			this.mBtnRotate.Text = null;
			this.mBtnRotate.TextAlignLocked = false;
			this.mBtnRotate.TextColorKey = null;
			this.mBtnRotate.TextDatabaseKey = null;
			this.mBtnRotate.TextFontCategory = TextCategory.Button;
			this.mBtnRotate.TextMargin = 0;
			this.mBtnRotate.TextOpacity = 255;
			this.mBtnRotate.TextTrimming = StringTrimming.Word;
			this.mBtnRotate.TextUseParentText = false;
			this.mBtnRotate.Trimming = StringTrimming.Word;
			this.mBtnRotate.Click += new EventHandler(this.mBtnRotate_Click);
			this.rotateButtonLbl.DatabaseKey = "Edit.RotateText";
			this.rotateButtonLbl.Font = new Font("Arial", 10f);
			this.rotateButtonLbl.FontCategory = TextCategory.Info;
			this.rotateButtonLbl.ForeColor = Color.White;
			this.rotateButtonLbl.IdentifierForControl = null;
			this.rotateButtonLbl.Location = new Point(99, 430);
			this.rotateButtonLbl.Name = "rotateButtonLbl";
			this.rotateButtonLbl.Size = new Size(135, 42);
			this.rotateButtonLbl.StaticContentControl = true;
			this.rotateButtonLbl.TabIndex = 34;
			this.rotateButtonLbl.Text = "label";
			this.rotateButtonLbl.TextAlign = ContentAlignment.TopCenter;
			this.rotateButtonLbl.TextAlignLocked = false;
			this.rotateButtonLbl.TextColorKey = null;
			this.rotateButtonLbl.TextDatabaseKey = "Edit.RotateText";
			this.rotateButtonLbl.TextFontCategory = TextCategory.Info;
			this.rotateButtonLbl.TextMargin = 0;
			this.rotateButtonLbl.TextOpacity = 255;
			this.rotateButtonLbl.TextTrimming = StringTrimming.Word;
			this.rotateButtonLbl.TextUseParentText = true;
			this.rotateButtonLbl.Trimming = StringTrimming.Word;
			this.timer1.Enabled = true;
			this.timer1.Interval = 5;
			this.timer1.Tick += new EventHandler(this.easeIn);
			this.timer2.Interval = 5;
			this.timer2.Tick += new EventHandler(this.easeOut);
			base.AutoScaleBaseSize = new Size(5, 13);
			this.BackColor = Color.FromArgb(224, 224, 224);
			base.ClientSize = new Size(320, 689);
			base.ControlBox = false;
			base.Controls.Add(this.rotateButtonLbl);
			base.Controls.Add(this.mBtnRotate);
			base.Controls.Add(this.arrowLabel);
			base.Controls.Add(this.mBtnLeft);
			base.Controls.Add(this.mBtnDown);
			base.Controls.Add(this.mBtnRight);
			base.Controls.Add(this.mBtnUp);
			base.Location = new Point(704, 81);
			base.MinimizeBox = false;
			base.Name = "PositionDialog";
			this.Text = "PositionDialog";
			base.Controls.SetChildIndex(this.mBtnUp, 0);
			base.Controls.SetChildIndex(this.mBtnRight, 0);
			base.Controls.SetChildIndex(this.mBtnDown, 0);
			base.Controls.SetChildIndex(this.mBtnLeft, 0);
			base.Controls.SetChildIndex(this.arrowLabel, 0);
			base.Controls.SetChildIndex(this.mBtnRotate, 0);
			base.Controls.SetChildIndex(this.rotateButtonLbl, 0);
			base.ResumeLayout(false);
		}
		public override void okButton_Click(object sender, EventArgs e)
		{
			base.Visible = false;
			// Stops the slide-in so the two timers never move Location at the same time.
			this.timer1.Enabled = false;
			this.timer2.Enabled = true;
			this.timer2.Start();
		}
		private void mBtnRotate_Click(object sender, EventArgs e)
		{
			// Presses are ignored while _rendering is set.
			if (this._rendering)
			{
				return;
			}
			// The cursor is saved so the finally block restores it even if the controller throws.
			// Exceptions are swallowed, and the button states are refreshed either way.
			Cursor current = Cursor.Current;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				this._textPanelController.RotateText();
				this._textPanelController.RenderImage();
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}
			finally
			{
				Cursor.Current = current;
				this.UpdateButtons();
			}
		}
		private void mBtnLeft_Click(object sender, EventArgs e)
		{
			Cursor current = Cursor.Current;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				this._textPanelController.MoveLeft();
				this._textPanelController.RenderImage();
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}
			finally
			{
				Cursor.Current = current;
				this.UpdateButtons();
			}
		}
		private void mBtnUp_Click(object sender, EventArgs e)
		{
			if (this._rendering)
			{
				return;
			}
			Cursor current = Cursor.Current;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				this._textPanelController.MoveUp();
				this._textPanelController.RenderImage();
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}
			finally
			{
				Cursor.Current = current;
				this.UpdateButtons();
			}
		}
		private void mBtnRight_Click(object sender, EventArgs e)
		{
			if (this._rendering)
			{
				return;
			}
			Cursor current = Cursor.Current;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				this._textPanelController.MoveRight();
				this._textPanelController.RenderImage();
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}
			finally
			{
				Cursor.Current = current;
				this.UpdateButtons();
			}
		}
		private void mBtnDown_Click(object sender, EventArgs e)
		{
			if (this._rendering)
			{
				return;
			}
			Cursor current = Cursor.Current;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				this._textPanelController.MoveDown();
				this._textPanelController.RenderImage();
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}
			finally
			{
				Cursor.Current = current;
				this.UpdateButtons();
			}
		}
		/// <summary>
		/// Moves the panel 30 pixels left per tick, snapping to the target. For example, with a
		/// 1920-wide screen and a 320-wide panel the target X is 1600. From X = 1620, the next step
		/// would be 1590, which is below 1600, so the panel snaps to 1600, and the following tick
		/// stops the timer. Y is always pinned so the panel's bottom meets the screen's bottom.
		/// </summary>
		public void easeIn(object sender, EventArgs e)
		{
			if (base.Location.X <= Screen.PrimaryScreen.Bounds.Width - base.Width)
			{
				this.timer1.Stop();
				return;
			}
			if (base.Location.X - 30 < Screen.PrimaryScreen.Bounds.Width - base.Width)
			{
				base.Location = new Point(Screen.PrimaryScreen.Bounds.Width - base.Width, Screen.PrimaryScreen.Bounds.Height - base.Height);
				return;
			}
			base.Location = new Point(base.Location.X - 30, Screen.PrimaryScreen.Bounds.Height - base.Height);
		}
		/// <summary>
		/// Moves the panel 30 pixels right per tick until X reaches the screen width. For example,
		/// with width 1920, X = 1900 would step past the edge, so it snaps to 1920, and the next
		/// tick stops the timer and closes.
		/// </summary>
		public void easeOut(object sender, EventArgs e)
		{
			if (this._slidingPanels)
			{
				if (base.Location.X >= Screen.PrimaryScreen.Bounds.Width)
				{
					this.timer2.Stop();
					// Passes the form's Name, set to "PositionDialog" in InitializeComponent, so
					// the controller can tell which panel closed.
					this._textPanelController.editPanelClosedNamed(base.Name.ToString());
					base.DialogResult = DialogResult.OK;
					base.Visible = false;
					return;
				}
				if (base.Location.X + 30 > Screen.PrimaryScreen.Bounds.Width)
				{
					base.Location = new Point(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height - base.Height);
					return;
				}
				base.Location = new Point(base.Location.X + 30, Screen.PrimaryScreen.Bounds.Height - base.Height);
				return;
			}
			else
			{
				this.timer2.Stop();
				this._textPanelController.editPanelClosedNamed(base.Name.ToString());
				base.DialogResult = DialogResult.OK;
				base.Visible = false;
			}
		}
		/// <summary>
		/// Only the four arrow buttons follow the controller's flags; the rotate button stays
		/// enabled.
		/// </summary>
		public void UpdateButtons()
		{
			this.mBtnDown.Enabled = this._textPanelController.moveDownEnabled;
			this.mBtnUp.Enabled = this._textPanelController.moveUpEnabled;
			this.mBtnLeft.Enabled = this._textPanelController.moveLeftEnabled;
			this.mBtnRight.Enabled = this._textPanelController.moveRightEnabled;
		}
	}
}
