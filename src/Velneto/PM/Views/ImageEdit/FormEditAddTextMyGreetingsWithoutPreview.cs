/*
 * A text-entry variant of the previewing add-text form that hides the preview and every layout
 * control, leaving only an enlarged message box. The base form's rendering, alignment and sizing
 * hooks are overridden as no-ops or a change flag, and both navigation hooks send the navigator
 * the same "continue" transition.
 */
using System.ComponentModel;
using System.Drawing;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;


namespace Velneto.PM.Views.ImageEdit
{
    public class FormEditAddTextMyGreetingsWithoutPreview : FormEditAddTextWithPreview
    {
        private Container components;
        /// <summary>
        /// Disposes the designer container when disposing managed resources, then lets the base
        /// form release its own.
        /// </summary>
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
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "FormEditAddTextMyGreetingsWithoutPreview";
            this.Name = "FormEditAddTextMyGreetingsWithoutPreview";
        }
        #endregion

        /// <summary>
        /// The base constructor runs first, so the inherited controls exist before this form's
        /// designer setup runs.
        /// </summary>
        public FormEditAddTextMyGreetingsWithoutPreview(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
        }

        protected override void setupTextField()
        {
            base.setupTextField();
        }

        private IController MyController
        {
            get { return Controller as IController; }
        }

        /// <summary>
        /// Both navigation hooks send "continue", so either choice leads to the same next step.
        /// </summary>
        protected override void NavigateOne()
        {
            Navigator.Navigate("continue");
        }

        protected override void NavigateTwo()
        {
            Navigator.Navigate("continue");
        }

        protected override void UpdateAlignment()
        {
        }

        /// <summary>
        /// The size buttons are hidden here, so this only marks the form as changed without
        /// resizing anything.
        /// </summary>
        protected override void UpdateSizeButtons()
        {
            _changesMade = true;
        }

        /// <summary>
        /// Left empty because the preview viewer is hidden in ConfigurePreview, so there is nothing
        /// to draw into.
        /// </summary>
        public override void RenderImage()
        {
        }

        protected override void ConfigurePreview()
        {
            previewViewer.Visible = false;
            arrowLabel.Visible = false;
            mBtnSmaller.Visible = false;
            mBtnLarger.Visible = false;
            mBtnPosition.Visible = false;
            mLblPosition.Visible = false;
            mBtnAlignment.Visible = false;
            mLblAlignment.Visible = false;
            mBtnNextColor.Visible = false;
            mLblNextColor.Visible = false;
            largePreviewButton.Visible = false;
            largePreviewLabel.Visible = false;
            // With the controls beside it hidden, the text area is enlarged and moved to fill the
            // freed space.
            textField.Size = new Size(523, 170);
            textField.Location = new Point(71, 164);
            _field.Size = new Size(460, 120);
            _field.Location = new Point(100, 185);
            _field.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // Swaps the instruction text for the no-preview message.
            MessageTextKey = "FormEditAddTextMyGreetings.MessageNoPreview";
            mBtnNextFont.Visible = false;
            mLblNextFont.Visible = false;
            // Focus goes to the entry box so the user can start typing at once.
            _field.Focus();            
        }


    }
}
