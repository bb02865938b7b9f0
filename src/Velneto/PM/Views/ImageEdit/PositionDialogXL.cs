/*
 * A kiosk side panel for moving edited text in four directions and rotating it. Each arrow or
 * rotate press calls the matching method on the ITextEditPanel given to the constructor and then
 * asks it to RenderImage. Afterwards the panel re-reads the controller's move*Enabled flags to
 * decide which arrows stay active. Closing hides the panel and reports its Name back to the same
 * controller.
 */
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Velneto.PM.Views.ImageEdit
{
    public class PositionDialogXL : KioskPanelBaseXL
    {
        private LoggingHelper _logger;
        ITextEditPanel _textPanelController;

        private TransparentLabel doneButton;
        /// <summary>
        /// The four arrow buttons send both Click and AutoClick to the same handler at 10 per
        /// second, so holding an arrow keeps moving the text.
        /// </summary>
        private ImageButton mBtnLeft;
        private ImageButton mBtnDown;
        private ImageButton mBtnRight;
        private ImageButton mBtnUp;
        private TransparentLabel arrowLabel;
        /// <summary>
        /// While true, the rotate, up, right and down handlers return at once without calling the
        /// controller.
        /// </summary>
        private bool _rendering = false;
        private System.ComponentModel.IContainer components;
        private ImageButtonWithLabel mBtnRotate;

        public PositionDialogXL(ITextEditPanel textPanelController, bool slidingPanels)
        {
            InitializeComponent();

            // Docks the panel to the right edge of the primary screen, 89 pixels from the top. For
            // example, a 438-wide panel on a 1920-wide screen lands at X 1482. It must run after
            // InitializeComponent, which sets Location to (0,0).
            this.Location = new Point(Screen.PrimaryScreen.Bounds.Width - this.Width, 89);

            _logger = new LoggingHelper("PositionDialog");

            _textPanelController = textPanelController;

            // Needs _textPanelController already assigned, because UpdateButtons reads its flags.
            UpdateButtons();

            this.setTitle = "Edit.PositionLabel";
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.doneButton = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.mBtnLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mBtnDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mBtnRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mBtnUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.arrowLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.mBtnRotate = new ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // doneButton
            // 
            this.doneButton.DatabaseKey = "Common.Done";
            this.doneButton.Font = new System.Drawing.Font("Arial", 10F);
            this.doneButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Footer;
            this.doneButton.ForeColor = System.Drawing.Color.White;
            this.doneButton.IdentifierForControl = null;
            this.doneButton.Location = new System.Drawing.Point(106, 557);
            this.doneButton.Name = "doneButton";
            this.doneButton.Size = new System.Drawing.Size(128, 20);
            this.doneButton.StaticContentControl = true;
            this.doneButton.TabIndex = 18;
            this.doneButton.Text = "doneButton";
            this.doneButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.doneButton.TextAlignLocked = false;
            this.doneButton.TextColorKey = null;
            this.doneButton.TextDatabaseKey = "Common.Done";
            this.doneButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Footer;
            this.doneButton.TextMargin = 0;
            this.doneButton.TextOpacity = 255;
            this.doneButton.TextTrimming = StringTrimming.Word;
            this.doneButton.TextUseParentText = true;
            this.doneButton.Trimming = StringTrimming.Word;
            // 
            // mBtnLeft
            // 
            this.mBtnLeft.AutoClickEnabled = true;
            this.mBtnLeft.AutoClicksPerSecond = 10F;
            this.mBtnLeft.DatabaseKey = "Common.SmallArrowPrev";
            this.mBtnLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadingsSmall;
            this.mBtnLeft.Hilighted = false;
            this.mBtnLeft.IdentifierForControl = null;
            this.mBtnLeft.Location = new System.Drawing.Point(97, 276);
            this.mBtnLeft.Name = "mBtnLeft";
            this.mBtnLeft.SecureLogging = false;
            this.mBtnLeft.Size = new System.Drawing.Size(46, 71);
            this.mBtnLeft.StaticContentControl = true;
            this.mBtnLeft.TabIndex = 20;
            this.mBtnLeft.Text = null;
            this.mBtnLeft.TextAlignLocked = false;
            this.mBtnLeft.TextColorKey = null;
            this.mBtnLeft.TextDatabaseKey = null;
            this.mBtnLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadingsSmall;
            this.mBtnLeft.TextMargin = 0;
            this.mBtnLeft.TextOpacity = 255;
            this.mBtnLeft.TextTrimming = StringTrimming.Word;
            this.mBtnLeft.TextUseParentText = false;
            this.mBtnLeft.Trimming = StringTrimming.Word;
            this.mBtnLeft.AutoClick += new System.EventHandler(this.mBtnLeft_Click);
            this.mBtnLeft.Click += new System.EventHandler(this.mBtnLeft_Click);
            // 
            // mBtnDown
            // 
            this.mBtnDown.AutoClickEnabled = true;
            this.mBtnDown.AutoClicksPerSecond = 10F;
            this.mBtnDown.DatabaseKey = "Common.SmallArrowDown";
            this.mBtnDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadingsSmall;
            this.mBtnDown.Hilighted = false;
            this.mBtnDown.IdentifierForControl = null;
            this.mBtnDown.Location = new System.Drawing.Point(186, 381);
            this.mBtnDown.Name = "mBtnDown";
            this.mBtnDown.SecureLogging = false;
            this.mBtnDown.Size = new System.Drawing.Size(55, 46);
            this.mBtnDown.StaticContentControl = true;
            this.mBtnDown.TabIndex = 23;
            this.mBtnDown.Text = null;
            this.mBtnDown.TextAlignLocked = false;
            this.mBtnDown.TextColorKey = null;
            this.mBtnDown.TextDatabaseKey = null;
            this.mBtnDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadingsSmall;
            this.mBtnDown.TextMargin = 0;
            this.mBtnDown.TextOpacity = 255;
            this.mBtnDown.TextTrimming = StringTrimming.Word;
            this.mBtnDown.TextUseParentText = false;
            this.mBtnDown.Trimming = StringTrimming.Word;
            this.mBtnDown.AutoClick += new System.EventHandler(this.mBtnDown_Click);
            this.mBtnDown.Click += new System.EventHandler(this.mBtnDown_Click);
            // 
            // mBtnRight
            // 
            this.mBtnRight.AutoClickEnabled = true;
            this.mBtnRight.AutoClicksPerSecond = 10F;
            this.mBtnRight.DatabaseKey = "Common.SmallArrowNext";
            this.mBtnRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadingsSmall;
            this.mBtnRight.Hilighted = false;
            this.mBtnRight.IdentifierForControl = null;
            this.mBtnRight.Location = new System.Drawing.Point(281, 278);
            this.mBtnRight.Name = "mBtnRight";
            this.mBtnRight.SecureLogging = false;
            this.mBtnRight.Size = new System.Drawing.Size(46, 71);
            this.mBtnRight.StaticContentControl = true;
            this.mBtnRight.TabIndex = 21;
            this.mBtnRight.Text = null;
            this.mBtnRight.TextAlignLocked = false;
            this.mBtnRight.TextColorKey = null;
            this.mBtnRight.TextDatabaseKey = null;
            this.mBtnRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadingsSmall;
            this.mBtnRight.TextMargin = 0;
            this.mBtnRight.TextOpacity = 255;
            this.mBtnRight.TextTrimming = StringTrimming.Word;
            this.mBtnRight.TextUseParentText = false;
            this.mBtnRight.Trimming = StringTrimming.Word;
            this.mBtnRight.AutoClick += new System.EventHandler(this.mBtnRight_Click);
            this.mBtnRight.Click += new System.EventHandler(this.mBtnRight_Click);
            // 
            // mBtnUp
            // 
            this.mBtnUp.AutoClickEnabled = true;
            this.mBtnUp.AutoClicksPerSecond = 10F;
            this.mBtnUp.DatabaseKey = "Common.SmallArrowUp";
            this.mBtnUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadingsSmall;
            this.mBtnUp.Hilighted = false;
            this.mBtnUp.IdentifierForControl = null;
            this.mBtnUp.Location = new System.Drawing.Point(186, 197);
            this.mBtnUp.Name = "mBtnUp";
            this.mBtnUp.SecureLogging = false;
            this.mBtnUp.Size = new System.Drawing.Size(55, 46);
            this.mBtnUp.StaticContentControl = true;
            this.mBtnUp.TabIndex = 22;
            this.mBtnUp.Text = null;
            this.mBtnUp.TextAlignLocked = false;
            this.mBtnUp.TextColorKey = null;
            this.mBtnUp.TextDatabaseKey = null;
            this.mBtnUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadingsSmall;
            this.mBtnUp.TextMargin = 0;
            this.mBtnUp.TextOpacity = 255;
            this.mBtnUp.TextTrimming = StringTrimming.Word;
            this.mBtnUp.TextUseParentText = false;
            this.mBtnUp.Trimming = StringTrimming.Word;
            this.mBtnUp.AutoClick += new System.EventHandler(this.mBtnUp_Click);
            this.mBtnUp.Click += new System.EventHandler(this.mBtnUp_Click);
            // 
            // arrowLabel
            // 
            this.arrowLabel.DatabaseKey = "Edit.MoveText";
            this.arrowLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.arrowLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadingsMedium;
            this.arrowLabel.ForeColor = System.Drawing.Color.White;
            this.arrowLabel.IdentifierForControl = null;
            this.arrowLabel.Location = new System.Drawing.Point(104, 439);
            this.arrowLabel.Name = "arrowLabel";
            this.arrowLabel.Size = new System.Drawing.Size(218, 52);
            this.arrowLabel.StaticContentControl = true;
            this.arrowLabel.TabIndex = 32;
            this.arrowLabel.Text = "label";
            this.arrowLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.arrowLabel.TextAlignLocked = false;
            this.arrowLabel.TextColorKey = "Form.SmallButtonLabel";
            this.arrowLabel.TextDatabaseKey = "Edit.MoveText";
            this.arrowLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadingsMedium;
            this.arrowLabel.TextMargin = 0;
            this.arrowLabel.TextOpacity = 255;
            this.arrowLabel.TextTrimming = StringTrimming.Word;
            this.arrowLabel.TextUseParentText = true;
            this.arrowLabel.Trimming = StringTrimming.Word;
            // 
            // mBtnRotate
            // 
            this.mBtnRotate.ButtonSize = new System.Drawing.Size(111, 91);
            this.mBtnRotate.Checked = false;
            this.mBtnRotate.DatabaseKey = "Edit.RotateLeft";
            this.mBtnRotate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadingsMedium;
            this.mBtnRotate.Hilighted = false;
            this.mBtnRotate.IdentifierForControl = null;
            this.mBtnRotate.Location = new System.Drawing.Point(104, 521);
            this.mBtnRotate.Name = "mBtnRotate";
            this.mBtnRotate.SecureLogging = false;
            this.mBtnRotate.Size = new System.Drawing.Size(218, 165);
            this.mBtnRotate.StaticContentControl = true;
            this.mBtnRotate.TabIndex = 84;
            this.mBtnRotate.Text = "mBtnRotate";
            this.mBtnRotate.TextAlignLocked = false;
            this.mBtnRotate.TextColorKey = "Form.SmallButtonLabel";
            this.mBtnRotate.TextDatabaseKey = "Edit.RotateText";
            this.mBtnRotate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadingsMedium;
            this.mBtnRotate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mBtnRotate.TextMargin = 0;
            this.mBtnRotate.TextOpacity = 255;
            this.mBtnRotate.TextTrimming = StringTrimming.Word;
            this.mBtnRotate.TextUseParentText = false;
            this.mBtnRotate.Trimming = StringTrimming.Word;
            this.mBtnRotate.UseVisualStyleBackColor = true;
            this.mBtnRotate.Click += new System.EventHandler(this.mBtnRotate_Click);
            // 
            // PositionDialogXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(438, 981);
            this.ControlBox = false;
            this.Controls.Add(this.mBtnRotate);
            this.Controls.Add(this.arrowLabel);
            this.Controls.Add(this.mBtnLeft);
            this.Controls.Add(this.mBtnDown);
            this.Controls.Add(this.mBtnRight);
            this.Controls.Add(this.mBtnUp);
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimizeBox = false;
            this.Name = "PositionDialogXL";
            this.Text = "PositionDialogXL";
            this.Controls.SetChildIndex(this.mBtnUp, 0);
            this.Controls.SetChildIndex(this.mBtnRight, 0);
            this.Controls.SetChildIndex(this.mBtnDown, 0);
            this.Controls.SetChildIndex(this.mBtnLeft, 0);
            this.Controls.SetChildIndex(this.arrowLabel, 0);
            this.Controls.SetChildIndex(this.mBtnRotate, 0);
            this.ResumeLayout(false);

        }

        #region User_Defined_Methods
        public override void okButton_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            // Hands the controller this panel's Name ("PositionDialogXL") so it can tell which
            // edit panel closed.
            _textPanelController.editPanelClosedNamed(this.Name.ToString());
        }

        void mBtnRotate_Click(object sender, EventArgs e)
        {
            if (_rendering)
                return;
            // The cursor is saved so the finally block can restore it after the wait cursor,
            // whether or not the controller throws.
            Cursor c = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                _textPanelController.RotateText();
                _textPanelController.RenderImage();
            }
            catch (Exception ex)
            {
                // Any exception from the controller is caught and dropped, so the panel stays
                // open.
                string s = ex.Message;
            }
            finally
            {
                Cursor.Current = c;
                // Running in finally means arrows are re-enabled or disabled from the controller's
                // state even after a failed move or render.
                UpdateButtons();
            }
        }


        void mBtnLeft_Click(object sender, EventArgs e)
        {
            Cursor c = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                _textPanelController.MoveLeft();
                _textPanelController.RenderImage();
            }
            catch (Exception ex)
            {
                string s = ex.Message;
            }
            finally
            {
                Cursor.Current = c;
                UpdateButtons();
            }
        }

        void mBtnUp_Click(object sender, EventArgs e)
        {
            if (_rendering)
                return;
            Cursor c = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                _textPanelController.MoveUp();
                _textPanelController.RenderImage();
            }
            catch (Exception ex)
            {
                string s = ex.Message;
            }
            finally
            {
                Cursor.Current = c;
                UpdateButtons();
            }
        }

        void mBtnRight_Click(object sender, EventArgs e)
        {
            if (_rendering)
                return;
            Cursor c = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                _textPanelController.MoveRight();
                _textPanelController.RenderImage();
            }
            catch (Exception ex)
            {
                string s = ex.Message;
            }
            finally
            {
                Cursor.Current = c;
                UpdateButtons();
            }
        }

        void mBtnDown_Click(object sender, EventArgs e)
        {
            if (_rendering)
                return;
            Cursor c = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                _textPanelController.MoveDown();
                _textPanelController.RenderImage();
            }
            catch (Exception ex)
            {
                string s = ex.Message;
            }
            finally
            {
                Cursor.Current = c;
                UpdateButtons();
            }
        }
        
        /// <summary>
        /// Only the four arrows are driven by the controller's flags. The rotate button keeps
        /// whatever Enabled state it has.
        /// </summary>
        public void UpdateButtons()
        {
            mBtnDown.Enabled = _textPanelController.moveDownEnabled;
            mBtnUp.Enabled = _textPanelController.moveUpEnabled;
            mBtnLeft.Enabled = _textPanelController.moveLeftEnabled;
            mBtnRight.Enabled = _textPanelController.moveRightEnabled;
        }
        #endregion
        /// <summary>
        /// A nested contract holding only RenderImage.
        /// </summary>
        public interface IRenderImage
        {
            void RenderImage();
        }
    }

}
