using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.GUIComponents
{
    public partial class PhotoBookPagePreviewXL : UserControl
    {
        public bool LeftCompTouched
        {
            set { _leftCompTouched = value; }
            get { return _leftCompTouched; }
        }
        private bool _leftCompTouched = false;

        // Construction
        public PhotoBookPagePreviewXL()
        {
            InitializeComponent();
            compositionCellLeft.CompositionControl.Location = new Point(7, 0);
            compositionCellRight.CompositionControl.Location = new Point(0, 0);
        }

        public PhotoBookPagePreviewXL(List<CompositionCellXL> cells)
        {
            InitializeComponent();
            compositionCellLeft = cells[0];
            compositionCellLeft.CompositionControl.Location = new Point(7, 0);
            compositionCellRight = cells[1];
            compositionCellRight.CompositionControl.Location = new Point(0, 0);
        }

        public void setPortrait(bool resize)
        {
        }

        /// <summary>
        /// Gets or sets the left composition cell.  Required in constructor, but
        /// can be null in some cases.*/
        /// </summary>
        public CompositionCellXL CompositionCellLeft
        {
            set
            {
                compositionCellLeft = value;
            }
            get
            {
                return compositionCellLeft;
            }
        }

        /// <summary>
        /// Gets or sets the right composition cell.  Required in constructor, but
        /// can be null in some cases.*/
        /// </summary>
        public CompositionCellXL CompositionCellRight
        {
            set
            {
                compositionCellRight = value;
            }
            get
            {
                return compositionCellRight;
            }
        }

        /// <summary>
        /// Gets the composition editor for the left cell.*/
        /// </summary>
        public ImaCompositionEditor CompositionCellLeftCompositionEditor
        {
            get
            {
                return CompositionCellLeft.CompositionControl;
            }
        }

        /// <summary>
        /// Gets the composition editor for the right cell.*/
        /// </summary>
        public ImaCompositionEditor CompositionCellRightCompositionEditor
        {
            get
            {
                return CompositionCellRight.CompositionControl;
            }
        }

        #region Events
        // Transparent panels exist to cover the composition preview and forward
        // all events to PhotoBookPagePreview.

        private void transparentPanelLeft_MouseMove(object sender, MouseEventArgs e)
        {
            this.OnMouseMove(e);
        }

        private void transparentPanelLeft_Click(object sender, EventArgs e)
        {
            LeftCompTouched = true;

            this.OnClick(e);
        }

        private void transparentPanelRight_MouseMove(object sender, MouseEventArgs e)
        {
            this.OnMouseMove(e);
        }

        private void transparentPanelRight_Click(object sender, EventArgs e)
        {
            LeftCompTouched = false;
            this.OnClick(e);
        }

        #endregion

    }
}
