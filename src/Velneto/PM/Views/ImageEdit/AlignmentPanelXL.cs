/*
 * Kiosk panel that lets the user pick left, center or right text justification using three
 * radio-style image buttons. The constructor checks the button that matches the incoming
 * justification and keeps the text-edit controller it is given. Each button click builds a
 * TextJustification, stores a lowercase name in the justification property, passes the value to
 * the controller, unchecks the other two buttons and asks the controller to re-render. The OK
 * handler hides the panel and reports its Name to the controller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;   //For LoggingHelper
using Velneto.RetailPlatform.Imaging.Common; //for Color, Text
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Panel for choosing the justification of edited text.
	/// </summary>
	public class AlignmentPanelXL : Velneto.PM.GUIComponents.KioskPanelBaseXL
	{
        #region public interface
        /// <summary>
        /// Nested contract with a single parameterless render call.
        /// </summary>
        public interface IRenderImage
        {
            void RenderImage();
        }
        #endregion

        // logging helper for this class
        protected LoggingHelper _logger = null;

        /// <summary>
        /// Set only by the three-argument constructor, so the click and OK handlers, which
        /// dereference it, need the panel built that way.
        /// </summary>
        protected ITextEditPanel _textPanelController = null;

        /// <summary>
        /// While true, each click handler returns at once and the press changes nothing.
        /// </summary>
        protected bool _rendering = false;
        /// <summary>
        /// By their TextDatabaseKey and handlers, button 1 is left, button 2 is center and button 3
        /// is right.
        /// </summary>
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel fontButton1;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel fontButton2;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel fontButton3;

		#region Windows.Designer Code:
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		protected System.ComponentModel.IContainer components = null;
		#endregion

		#region Default Constructors:
		public AlignmentPanelXL()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Sets the logger and controller and checks exactly one button; the justification property
		/// is not set here and stays empty until a click.
		/// </summary>
		public AlignmentPanelXL(ITextEditPanel textPanelController, TextJustification justify, bool slidingPanels)
		{
			InitializeComponent();

			// Allocate the logging helper.
			_logger = new LoggingHelper("AlignmentPanelXL");

			_textPanelController = textPanelController;

            switch (justify.Value)
            {
                case TextJustification.Justify.Center:
                    fontButton2.Checked = true;
                    fontButton1.Checked = false;
                    fontButton3.Checked = false;
                    break;
                case TextJustification.Justify.Left:
                    fontButton2.Checked = false;
                    fontButton1.Checked = true;
                    fontButton3.Checked = false;
                    break;
                case TextJustification.Justify.Right:
                    fontButton2.Checked = false;
                    fontButton1.Checked = false;
                    fontButton3.Checked = true;
                    break;
                // Any unrecognised value falls back to Center, so one button is always checked
                // after construction.
                default:
                    fontButton2.Checked = true;
                    fontButton1.Checked = false;
                    fontButton3.Checked = false;
                    break;
            }

			// Call our setTitle method to set the panel's caption using the theme string.
			this.setTitle = "Edit.AlignmentLabel";
		}
		#endregion

		#region Class Property Methods:
		/// <summary>
		/// Reads and writes the private text field, which holds "", "left", "center" or "right".
		/// </summary>
		public string justification
		{
            get { return text; }
            set { text = value; }
		}
        #endregion

		#region Component Designer generated code

		/// <summary>
		/// Disposes the designer container only on an explicit dispose, then lets the base class
		/// clean up.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The buttons share one column at x 20 and sit at y 247, 326 and 405, so each
		/// 65-pixel-tall button is followed by a 14-pixel gap.
		/// </summary>
		private void InitializeComponent()
		{
            this.fontButton1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.fontButton2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.fontButton3 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // fontButton1
            // 
            this.fontButton1.ButtonClickTogglesHighlight = true;
            this.fontButton1.ButtonSize = new System.Drawing.Size(65, 65);
            this.fontButton1.Checked = false;
            this.fontButton1.DatabaseKey = "Common.Radio";
            this.fontButton1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AppButtonLabel;
            this.fontButton1.Hilighted = false;
            this.fontButton1.IdentifierForControl = null;
            this.fontButton1.Location = new System.Drawing.Point(20, 247);
            this.fontButton1.Name = "fontButton1";
            this.fontButton1.SecureLogging = false;
            this.fontButton1.Size = new System.Drawing.Size(395, 65);
            this.fontButton1.StaticContentControl = true;
            this.fontButton1.TabIndex = 84;
            this.fontButton1.Text = "fontButton1";
            this.fontButton1.TextAlignLocked = false;
            this.fontButton1.TextColorKey = null;
            this.fontButton1.TextDatabaseKey = "Edit.TextJustify_left";
            this.fontButton1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AppButtonLabel;
            this.fontButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.fontButton1.TextMargin = 0;
            this.fontButton1.TextOpacity = 255;
            this.fontButton1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.fontButton1.TextUseParentText = false;
            this.fontButton1.Trimming = System.Drawing.StringTrimming.Word;
            this.fontButton1.UseVisualStyleBackColor = true;
            this.fontButton1.Click += new System.EventHandler(this.fontButton1_click);
            // 
            // fontButton2
            // 
            this.fontButton2.ButtonClickTogglesHighlight = true;
            this.fontButton2.ButtonSize = new System.Drawing.Size(65, 65);
            this.fontButton2.Checked = false;
            this.fontButton2.DatabaseKey = "Common.Radio";
            this.fontButton2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AppButtonLabel;
            this.fontButton2.Hilighted = false;
            this.fontButton2.IdentifierForControl = null;
            this.fontButton2.Location = new System.Drawing.Point(20, 326);
            this.fontButton2.Name = "fontButton2";
            this.fontButton2.SecureLogging = false;
            this.fontButton2.Size = new System.Drawing.Size(395, 65);
            this.fontButton2.StaticContentControl = true;
            this.fontButton2.TabIndex = 85;
            this.fontButton2.Text = "fontButton2";
            this.fontButton2.TextAlignLocked = false;
            this.fontButton2.TextColorKey = null;
            this.fontButton2.TextDatabaseKey = "Edit.TextJustify_center";
            this.fontButton2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AppButtonLabel;
            this.fontButton2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.fontButton2.TextMargin = 0;
            this.fontButton2.TextOpacity = 255;
            this.fontButton2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.fontButton2.TextUseParentText = false;
            this.fontButton2.Trimming = System.Drawing.StringTrimming.Word;
            this.fontButton2.UseVisualStyleBackColor = true;
            this.fontButton2.Click += new System.EventHandler(this.fontButton2_click);
            // 
            // fontButton3
            // 
            this.fontButton3.ButtonClickTogglesHighlight = true;
            this.fontButton3.ButtonSize = new System.Drawing.Size(65, 65);
            this.fontButton3.Checked = false;
            this.fontButton3.DatabaseKey = "Common.Radio";
            this.fontButton3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AppButtonLabel;
            this.fontButton3.Hilighted = false;
            this.fontButton3.IdentifierForControl = null;
            this.fontButton3.Location = new System.Drawing.Point(20, 405);
            this.fontButton3.Name = "fontButton3";
            this.fontButton3.SecureLogging = false;
            this.fontButton3.Size = new System.Drawing.Size(395, 65);
            this.fontButton3.StaticContentControl = true;
            this.fontButton3.TabIndex = 86;
            this.fontButton3.Text = "fontButton3";
            this.fontButton3.TextAlignLocked = false;
            this.fontButton3.TextColorKey = null;
            this.fontButton3.TextDatabaseKey = "Edit.TextJustify_right";
            this.fontButton3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AppButtonLabel;
            this.fontButton3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.fontButton3.TextMargin = 0;
            this.fontButton3.TextOpacity = 255;
            this.fontButton3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.fontButton3.TextUseParentText = false;
            this.fontButton3.Trimming = System.Drawing.StringTrimming.Word;
            this.fontButton3.UseVisualStyleBackColor = true;
            this.fontButton3.Click += new System.EventHandler(this.fontButton3_click);
            // 
            // AlignmentPanelXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(438, 981);
            this.ControlBox = false;
            this.Controls.Add(this.fontButton3);
            this.Controls.Add(this.fontButton2);
            this.Controls.Add(this.fontButton1);
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimizeBox = false;
            this.Name = "AlignmentPanelXL";
            this.Text = "AlignmentPanelXL";
            this.Controls.SetChildIndex(this.fontButton1, 0);
            this.Controls.SetChildIndex(this.fontButton2, 0);
            this.Controls.SetChildIndex(this.fontButton3, 0);
            this.ResumeLayout(false);

		}

		#endregion

		#region Public Event Handlers:
		/// <summary>
		/// The panel is hidden before the controller is notified, so the controller sees it already
		/// closed.
		/// </summary>
		public override void okButton_Click(object sender, EventArgs e)
		{
			// Hide the Panel.
			this.Visible = false;
			// Call our parent window's editPanelClosedNamed method to process Panel dismissal.
			_textPanelController.editPanelClosedNamed(this.Name.ToString());
		}
		#endregion

		#region Protected Event Handlers:
		/// <summary>
		/// Handler order matters: the controller gets the new justification before RenderImage, so
		/// the render uses it.
		/// </summary>
		protected virtual void fontButton1_click(object sender, EventArgs e)
		{
			if (_rendering)
				return;

			// Get the current cursor.
			Cursor currentCursor = Cursor.Current;

			// Create a TextJustification object for justification value 'Left'.
            TextJustification textJustify = 
                new TextJustification(TextJustification.Justify.Left);
			this.justification = "left";

			// Then set that justify value as the current justify.
			_textPanelController.Justification = textJustify;

            //unpress the other buttons
            fontButton2.Checked = false;
            // Only the other two buttons are cleared; the clicked button's own state is left to
            // the button control.
            fontButton3.Checked = false;

			// Call _textPanelController's RenderImage method to render the image.
			_textPanelController.RenderImage();

			// Restore the cursor.
			Cursor.Current = currentCursor;

			// Cause us to redraw.
			Update();
		}

		/// <summary>
		/// Same sequence as the left handler, using Center and "center".
		/// </summary>
		protected virtual void fontButton2_click(object sender, EventArgs e)
		{
			if (_rendering)
				return;

			// Get the current cursor.
			Cursor currentCursor = Cursor.Current;

			// Create a TextJustification object for justification value 'Center'.
            TextJustification textJustify = 
				new TextJustification(TextJustification.Justify.Center);
			this.justification = "center";

			// Then set that justify value as the current justify.
			_textPanelController.Justification = textJustify;

            //unpress the other buttons
            fontButton1.Checked = false;
            fontButton3.Checked = false;

			// Call _textPanelController's RenderImage method to render the image.
			_textPanelController.RenderImage();

			// Restore the cursor.
			Cursor.Current = currentCursor;

			// Cause us to redraw.
			Update();
		}

		/// <summary>
		/// Same sequence as the left handler, using Right and "right".
		/// </summary>
		protected virtual void fontButton3_click(object sender, EventArgs e)
		{
			if (_rendering)
				return;

			// Get the current cursor.
			Cursor currentCursor = Cursor.Current;

			// Create a TextJustification object for justification value 'Right'.
            TextJustification textJustify =
                new TextJustification(TextJustification.Justify.Right);
            this.justification = "right";

			// Then set that justify value as the current justify.
			_textPanelController.Justification = textJustify;

            //unpress the other buttons
            fontButton1.Checked = false;
            fontButton2.Checked = false;

			// Call _textPanelController's RenderImage method to render the image.
			_textPanelController.RenderImage();

			// Restore the cursor.
			Cursor.Current = currentCursor;

			// Cause us to redraw.
			Update();
		}
		#endregion

        /// <summary>
        /// Starts empty, so justification reads "" until the first click.
        /// </summary>
        private string text = "";
    }
}
