/*
 * A text-entry form for greetings with no preview, reusing the FormEditAddTextWithPreviewXL layout
 * but hiding the preview and the formatting buttons so that only the text field remains. The base
 * hooks it overrides shrink to navigation and change tracking: both navigation paths go to
 * "continue", alignment and rendering do nothing, and the size-button hook only marks the text as
 * changed. ConfigurePreview does the layout rearrangement.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using System.ComponentModel;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponentsXL;

namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormEditAddTextMyGreetingsWithoutPreviewXL : FormEditAddTextWithPreviewXL
    {
        private IContainer components;

        public FormEditAddTextMyGreetingsWithoutPreviewXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        protected override void setupTextField()
        {
            base.setupTextField();
        }

        /// <summary>
        /// Uses as, so this yields null rather than throwing when Controller does not implement
        /// IController.
        /// </summary>
        private IController MyController
        {
            get { return Controller as IController; }
        }

        /// <summary>
        /// Both navigation overrides take the same "continue" route, so either path leads to the
        /// same place.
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
        /// The size buttons are hidden in ConfigurePreview, so there is nothing to update here;
        /// only the changed flag is set.
        /// </summary>
        protected override void UpdateSizeButtons()
        {
            _changesMade = true;
        }

        public override void RenderImage()
        {
        }

        protected override void ConfigurePreview()
        {
            // Hides the preview area, its arrow and the size, position, alignment, colour, font
            // and large-preview buttons.
            borderPanel1.Visible = false;
            previewViewer.Visible = false;
            arrowLabel.Visible = false;
            mBtnSmaller.Visible = false;
            mBtnLarger.Visible = false;
            mBtnPosition.Visible = false;
            mBtnAlignment.Visible = false;
            mBtnNextColor.Visible = false;
            largePreviewButton.Visible = false;
            mBtnNextFont.Visible = false;
            // Moves the label and text fields to fixed pixel positions in the space the hidden
            // controls leave.
            yourTextLabel.Location = new System.Drawing.Point(544, 418);
            textField.Location = new System.Drawing.Point(539, 451);
            _field.Location = new System.Drawing.Point(542, 465);
            _field.Font = new Font("Arial Unicode MS", 11.25f, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // Switches the on-screen message to the no-preview wording; the field is focused last,
            // after the layout changes.
            MessageTextKey = "FormEditAddTextMyGreetings.MessageNoPreview";
            _field.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "FormEditAddTextMyGreetingsWithoutPreview";
            this.Name = "FormEditAddTextMyGreetingsWithoutPreview";
        }

        #endregion
    }
}
