using System;
using System.Windows.Forms;
using System.Drawing;
using Velneto.RetailPlatform.Gui.WinForm;

/// <summary>
/// Summary description for TransparentFlowLayoutPanel
/// 
/// Description: Transparent FlowLayoutPanel
/// 
/// </summary>
namespace Velneto.PM.GUIComponents
{
	public class TransparentFlowLayoutPanel : FlowLayoutPanel, ITransparencyImageProvider
	{
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        public TransparentFlowLayoutPanel()
		{
            InitializeComponent();
        }

        #region Overriden methods

        /// <summary> 
        /// Paint the background of the control
        /// </summary> 
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // do nothing; the background is drawn in OnPaint
        }

        /// <summary>
        /// Invalidate background image when the move is resized
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            DisposeImage(ref m_background);
            RaiseImageChanged();
            Invalidate();
        }



        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);

            DisposeImage(ref m_background);
            RaiseImageChanged();
            Invalidate();
        }

        /// <summary>
        /// Paints the background image onto the graphics context
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Draw the background image if we have one
            if (Image != null)
            {
                pe.Graphics.DrawImage(Image, 0, 0, Image.Width, Image.Height);
                
            }
            else if (DesignMode)
            {
                pe.Graphics.FillRectangle(Brushes.DarkGreen, 0, 0, Size.Width, Size.Height);
            }

            RaisePaint(pe);
        }

        #endregion Overriden methods



        #region Paint

        public new event PaintEventHandler Paint;
        private void RaisePaint(PaintEventArgs pevent)
        {
            if (Paint != null)
            {
                Paint(this, pevent);
            }
        }

        #endregion Paint

        #region Helper methods

        // Disposes the given image if it has already been allocated
        private static void DisposeImage(ref Image img)
        {
            if (img == null)
            {
                return;
            }

            try
            {
                img.Dispose();
            }
            catch
            {
            }

            img = null;
        }

        #endregion Helper methods
        #region ITransparencyImageProvider Members

        private Image m_background;
        /// <summary>
        /// Return the background
        /// </summary>
        public Image Image
        {
            get
            {
                if (m_background == null)
                {
                    m_background = GuiUtils.GetBackground(this, true);
                }
                return m_background;
            }
        }

        public event EventHandler ImageChanged;
        private void RaiseImageChanged()
        {
            if (ImageChanged != null)
            {
                ImageChanged(this, null);
            }
        }
        #endregion
    }


}
