/*
 * Keeps one off-screen 24-bit bitmap, _rendering, in step with a CompositionModel. The constructor
 * routes the model's change callback to UpdateCurrentRendering, and most setters here redraw as
 * well. Nothing is drawn until SetRenderSize creates the bitmap. Suspend and Resume nest through a
 * counter: while it is above zero, redraws are skipped, and reaching zero redraws once. Freeze
 * reuses the same Draw path into a new bitmap without the highlight. The in-view and can-shift
 * queries work from each layer's DrawRect moved by its delta, ignoring rotation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.RetailPlatform.Gui.WinForm
{
    /// <summary>
    /// Draws a composition model into a bitmap of the render size: a checkered background (ClearColor1/2), the model's layers
    /// bottom first (each draws itself, CompositionModel.Layer.Draw), the canvas frames, then the selected layer's outline and
    /// corner handles in the highlight color, faded in or out as the editor asks, and a veil of the disabled color when the
    /// editor is disabled. It redraws when the model changes, unless visual synchronization is suspended, and tells
    /// RenderingChangedAction. The composition editors (ImaCompositionEditor, WpfImaCompositionEditor) show its rendering.
    /// </summary>
    public class CompositionRenderer
    {
        private readonly CompositionModel _model;
        private Bitmap _rendering;
        /// <summary>
        /// This is the nesting depth of SuspendVisualSynchronization, and it never goes below zero.
        /// </summary>
        private int _suspendCount;
        private bool _enabled = true;
        private bool _selectAllHighlight;
        /// <summary>
        /// This alpha, from 0 to 255, applies to the highlight pen and to the fallback corner fill.
        /// FadeHighlightOut lowers it and FadeHighlightIn sets it back to 255.
        /// </summary>
        private int _highlightAlpha = 255;
        private Color _hilightColor = Color.FromArgb(0, 120, 215);
        /// <summary>
        /// This half-transparent gray is laid over the whole rendering while disabled.
        /// </summary>
        private Color _disabledColor = Color.FromArgb(128, Color.Gray);
        private Pen _highlightPen;
        private double _highlightScaleFactor = 1.0;
        /// <summary>
        /// Corner images are stored per corner. A missing or null entry falls back to a square
        /// filled in the pen color.
        /// </summary>
        private readonly Dictionary<ImaCompositionEditor.LayerCorners, Image> _cornerGraphics = new Dictionary<ImaCompositionEditor.LayerCorners, Image>();

        public CompositionRenderer(CompositionModel model)
        {
            _model = model;
            _model.ModelChangedAction = delegate (bool renderNonSelected)
            {
                UpdateCurrentRendering(renderNonSelected);
            };
            ClearColor1 = Color.White;
            ClearColor2 = Color.FromArgb(0xE0, 0xE0, 0xE0);
            UpdateHighlightPen();
        }

        /// <summary>Told each time the rendering changed.</summary>
        public Action RenderingChangedAction { get; set; }

        /// <summary>The last rendering (null before the render size is set).</summary>
        public Image CurrentRendering { get { return _rendering; } }

        public Color ClearColor1 { get; set; }
        public Color ClearColor2 { get; set; }

        public ImaCompositionEditor.EditMode MouseMode { get; set; }

        public ImaCompositionEditor.PrimaryLayerRenderMethod PrimaryLayerRenderOption
        {
            get { return _model.PrimaryLayerRenderOption; }
            set { _model.PrimaryLayerRenderOption = value; }
        }

        public Color HilightColor
        {
            get { return _hilightColor; }
            // Only the pen changes here; the rendering is not redrawn until the next update.
            set { _hilightColor = value; UpdateHighlightPen(); }
        }

        public Color DisabledColor
        {
            get { return _disabledColor; }
            set { _disabledColor = value; UpdateCurrentRendering(true); }
        }

        /// <summary>Rendering pixels per screen pixel: the highlight keeps its width on the screen.</summary>
        public double HighlightScaleFactor
        {
            get { return _highlightScaleFactor; }
            set
            {
                _highlightScaleFactor = value;
                _model.HighlightScaleFactor = value;
                UpdateHighlightPen();
            }
        }

        public void UpdateHighlightPen()
        {
            if (_highlightPen != null)
                _highlightPen.Dispose();
            // The pen width is the model's highlight width times the scale factor, with a minimum
            // of 1. For example, width 2 at factor 0.25 gives 0.5, which is raised to 1.
            _highlightPen = new Pen(Color.FromArgb(_highlightAlpha, _hilightColor), (float)Math.Max(1.0, _model.HighlightWidth * _highlightScaleFactor));
        }

        public void SetRenderSize(int width, int height)
        {
            _model.SetRenderSize(width, height);
            // The model always gets the new size, but the bitmap is replaced only when its size
            // differs. A full redraw follows either way.
            if (_rendering == null || _rendering.Width != width || _rendering.Height != height)
            {
                if (_rendering != null)
                    _rendering.Dispose();
                // Sizes of zero or less still give a 1×1 bitmap, because Bitmap rejects dimensions
                // below 1.
                _rendering = new Bitmap(Math.Max(1, width), Math.Max(1, height), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            }
            UpdateCurrentRendering(true);
        }

        public bool IsVisualSyncronizationSuspended { get { return _suspendCount > 0; } }

        public void SuspendVisualSynchronization()
        {
            _suspendCount++;
        }

        public void ResumeVisualSynchronization()
        {
            // Extra Resume calls leave the counter at zero, and any call that finds it at zero
            // redraws.
            if (_suspendCount > 0)
                _suspendCount--;
            if (_suspendCount == 0)
                UpdateCurrentRendering(true);
        }

        public void SetEnabled(bool enabled)
        {
            _enabled = enabled;
            UpdateCurrentRendering(true);
        }

        public void EnableControlSelectAllHighlight(bool highlight)
        {
            _selectAllHighlight = highlight;
            UpdateCurrentRendering(true);
        }

        public void SetLayerCornerGraphic(ImaCompositionEditor.LayerCorners key, Image graphic)
        {
            _cornerGraphics[key] = graphic;
            UpdateCurrentRendering(false);
        }

        public void FadeHighlightIn(ImaCompositionEditor.HilightVisibility visibility)
        {
            _highlightAlpha = 255;
            UpdateHighlightPen();
            UpdateCurrentRendering(false);
        }

        public void FadeHighlightOut(ImaCompositionEditor.HilightVisibility visibility, int minimumAlpha)
        {
            // The requested alpha is clamped to 0–255. At 0, Draw skips DrawSelection entirely.
            _highlightAlpha = Math.Max(0, Math.Min(255, minimumAlpha));
            UpdateHighlightPen();
            UpdateCurrentRendering(false);
        }

        /// <summary>Draws the model again (all of it: a layer draws cheaply from its own image) and tells RenderingChangedAction.</summary>
        public void UpdateCurrentRendering(bool renderNonSelected)
        {
            // Before SetRenderSize, or while suspended, nothing is drawn and
            // RenderingChangedAction is not called.
            if (_rendering == null || IsVisualSyncronizationSuspended)
                return;
            using (Graphics g = Graphics.FromImage(_rendering))
                Draw(g, _rendering.Width, _rendering.Height, true, _enabled);
            if (RenderingChangedAction != null)
                RenderingChangedAction();
        }

        /// <summary>A copy of the composition without the highlight (greyed when <paramref name="enabled"/> is false).</summary>
        public Image Freeze(bool enabled)
        {
            // With no rendering yet, the model's size is used, at least 1×1. Each call returns a
            // new bitmap.
            int width = _rendering == null ? Math.Max(1, _model.Width) : _rendering.Width;
            int height = _rendering == null ? Math.Max(1, _model.Height) : _rendering.Height;
            Bitmap frozen = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(frozen))
                Draw(g, width, height, false, enabled);
            return frozen;
        }

        public bool IsSelectedLayerInView()
        {
            return IsLayerInView(_model.SelectedLayerIndex);
        }

        /// <summary>The layer shows and lies at least partly on the canvas.</summary>
        public bool IsLayerInView(int index)
        {
            // Negative or too-large indexes count as not in view.
            if (index < 0 || index >= _model.Layers.Count)
                return false;
            CompositionModel.Layer layer = _model.Layers[index];
            return !layer.Hidden && CanvasBounds(layer).IntersectsWith(new RectangleF(0, 0, _model.Width, _model.Height));
        }

        public void CanShiftSelectedLayer(CompositionModel.CanShiftResults canShift)
        {
            CanShiftLayer(_model.SelectedLayerIndex, canShift);
        }

        /// <summary>A movable layer can be shifted toward each side of the canvas it has not reached.</summary>
        public void CanShiftLayer(int index, CompositionModel.CanShiftResults canShift)
        {
            // All four flags are cleared first, so a bad index or an unmovable layer reports no
            // movement.
            canShift.canMoveUp = canShift.canMoveDown = canShift.canMoveLeft = canShift.canMoveRight = false;
            if (index < 0 || index >= _model.Layers.Count)
                return;
            CompositionModel.Layer layer = _model.Layers[index];
            if (layer.Movability == Movability.NotMovable)
                return;
            RectangleF bounds = CanvasBounds(layer);
            // For example, on an 800-wide canvas, a layer spanning x 0–300 gets canMoveLeft false
            // and canMoveRight true.
            canShift.canMoveLeft = bounds.Left > 0;
            canShift.canMoveUp = bounds.Top > 0;
            canShift.canMoveRight = bounds.Right < _model.Width;
            canShift.canMoveDown = bounds.Bottom < _model.Height;
        }

        private static RectangleF CanvasBounds(CompositionModel.Layer layer)
        {
            RectangleF bounds = layer.DrawRect;
            bounds.Offset(layer.DeltaX, layer.DeltaY);
            return bounds;
        }

        private void Draw(Graphics g, int width, int height, bool withHighlight, bool enabled)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.InterpolationMode = InterpolationMode.HighQualityBilinear;
            g.Clear(ClearColor1);
            // The checker square's side is 1/32 of the shorter side, at least 8. A 640×480
            // rendering gives 15 px squares.
            int square = Math.Max(8, Math.Min(width, height) / 32);
            using (Brush checker = new SolidBrush(ClearColor2))
                for (int y = 0; y < height; y += square)
                    for (int x = (y / square) % 2 == 0 ? 0 : square; x < width; x += 2 * square)
                        g.FillRectangle(checker, x, y, square, square);

            foreach (CompositionModel.Layer layer in _model.Layers)
                layer.Draw(g, width, height, false);

            if (_model.FrameInfoList != null)
                foreach (ImaCompositionEditor.FrameInfo frame in _model.FrameInfoList)
                {
                    // Frame width is a fraction of the shorter side: 0.05 on 640×480 gives 24 px.
                    // The rectangle is inset by half the width, so the centered stroke lies fully
                    // inside.
                    float frameWidth = (float)(frame.NormalizedWidth * Math.Min(width, height));
                    using (Pen pen = new Pen(frame.Color, frameWidth))
                        g.DrawRectangle(pen, frameWidth / 2, frameWidth / 2, width - frameWidth, height - frameWidth);
                }

            // Only the live, enabled rendering gets a highlight, because Freeze passes false.
            if (withHighlight && enabled)
            {
                if (_selectAllHighlight)
                    g.DrawRectangle(_highlightPen, _highlightPen.Width / 2, _highlightPen.Width / 2, width - _highlightPen.Width, height - _highlightPen.Width);
                CompositionModel.Layer selected = _model.SelectedLayer;
                if (selected != null && !selected.Hidden && _highlightAlpha > 0)
                    DrawSelection(g, selected);
            }

            // The veil goes on last, so it covers layers and frames alike.
            if (!enabled)
                using (Brush veil = new SolidBrush(_disabledColor))
                    g.FillRectangle(veil, 0, 0, width, height);
        }

        /// <summary>The selected layer's outline, turned with it, and its active corner handles (or the corner graphics set for them).</summary>
        private void DrawSelection(Graphics g, CompositionModel.Layer layer)
        {
            RectangleF r = layer.DrawRect;
            using (Matrix matrix = new Matrix())
            {
                // The rectangle is rotated about its center, then moved by the layer's delta, then
                // the parent's transforms are applied. Because every step appends, they take
                // effect in this order.
                matrix.RotateAt((float)layer.Angle, new PointF(r.X + r.Width / 2, r.Y + r.Height / 2), MatrixOrder.Append);
                matrix.Translate(layer.DeltaX, layer.DeltaY, MatrixOrder.Append);
                CompositionModel.Layer parent = _model.GetLayerParent(layer);
                if (parent != null)
                    parent.ApplyParentTransforms(matrix, layer);
                // Graphics.Transform hands back a copy, so the saved matrix is set back afterwards
                // and then disposed.
                Matrix old = g.Transform;
                g.Transform = matrix;
                g.DrawRectangle(_highlightPen, r.X, r.Y, r.Width, r.Height);

                // The handle size scales with the factor so it keeps its screen size. Each handle
                // is centered on its corner.
                float handle = (float)(_model.SizeHandleDimension * _highlightScaleFactor);
                ImaCompositionEditor.LayerCorners active = _model.ActiveLayerCorners;
                DrawCorner(g, active, ImaCompositionEditor.LayerCorners.UpperLeft, new RectangleF(r.Left - handle / 2, r.Top - handle / 2, handle, handle));
                DrawCorner(g, active, ImaCompositionEditor.LayerCorners.UpperRight, new RectangleF(r.Right - handle / 2, r.Top - handle / 2, handle, handle));
                DrawCorner(g, active, ImaCompositionEditor.LayerCorners.LowerLeft, new RectangleF(r.Left - handle / 2, r.Bottom - handle / 2, handle, handle));
                DrawCorner(g, active, ImaCompositionEditor.LayerCorners.LowerRight, new RectangleF(r.Right - handle / 2, r.Bottom - handle / 2, handle, handle));
                g.Transform = old;
                old.Dispose();
            }
        }

        private void DrawCorner(Graphics g, ImaCompositionEditor.LayerCorners active, ImaCompositionEditor.LayerCorners corner, RectangleF where)
        {
            // ActiveLayerCorners is a set of flags, and corners not in it get no handle.
            if ((active & corner) == 0)
                return;
            Image graphic;
            if (_cornerGraphics.TryGetValue(corner, out graphic) && graphic != null)
                g.DrawImage(graphic, where);
            else
                using (Brush brush = new SolidBrush(_highlightPen.Color))
                    g.FillRectangle(brush, where);
        }
    }
}
