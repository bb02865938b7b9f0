/*
 * PictureBox that paints with a chosen interpolation mode, bicubic by default, and lets the user
 * drag the image to scroll a container given through SetScrollContainer. A mouse press records its
 * point and starts panning only when a container has been set. Releasing the button ends panning,
 * and each move while panning sets the container's scroll offset from the drag distance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.PM.Views.Preview
{
    public class PictureBoxWithPanning : PictureBox
    {

        #region Data
        private ScrollableControl _scrollableControl;
        private bool _isPanning;
        private Point _lastMouseDownPosition;
        #endregion
        #region Properties
        public System.Drawing.Drawing2D.InterpolationMode InterpolationMode
        {
            get;
            set;
        }
        #endregion
        #region Constructor/Destructor
        public PictureBoxWithPanning()
        {
            this.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
        }

        #endregion
        protected override void OnPaint(PaintEventArgs e)
        {
            // Set before base.OnPaint, so the image drawn by the base uses this mode.
            e.Graphics.InterpolationMode = this.InterpolationMode;
            base.OnPaint(e);
        }

        public void SetScrollContainer(ScrollableControl scrollableControl)
        {
            _scrollableControl = scrollableControl;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _lastMouseDownPosition.X = e.X;
            _lastMouseDownPosition.Y = e.Y;
            if (_scrollableControl != null)
            {
                _isPanning = true;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_scrollableControl != null)
            {
                _isPanning = false;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_isPanning)
            {
                // AutoScrollPosition reads back negative, so Math.Abs gives the current offset,
                // and the setter takes it positive. For example, offset (100,50), pressed at
                // (20,20), moved to (15,30): the new position is (105,40).
                Point pointPos = new Point(Math.Abs(_scrollableControl.AutoScrollPosition.X) + _lastMouseDownPosition.X - e.X
                                                            , Math.Abs(_scrollableControl.AutoScrollPosition.Y) + _lastMouseDownPosition.Y - e.Y);
                _scrollableControl.AutoScrollPosition = pointPos;
            }
        }
    }
}
