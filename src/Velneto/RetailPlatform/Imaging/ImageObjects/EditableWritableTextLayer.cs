/*
 * Adapts a text-block input hole to the editable-layer interfaces, so an editor can treat a text
 * area like any other layer. The constructor checks the hole once and keeps it. After that, the
 * position and size properties read and write the hole's normalized roi, so changes made through
 * the layer land in the hole. Most capabilities are fixed: the layer reports itself not movable,
 * not rotatable and not sizeable, with a full-frame roi, and it drops writes to Roi,
 * RotationAngle, ScaleFactor and Sizeability. The writable caption is kept locally and pushed into
 * the first text box of the hole's input.
 */
using System;
using System.Linq;
using System.Drawing;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// This class serves as a "Facade" around an ITextBoxCollection (at index 0)
    /// to make it look like an IEditbleLayer.
    /// </summary>
    public class EditableWritableTextLayer : IEditableLayer2, IEditableWritableTextLayer
    {
        //--------------------------------------------------------------------------------------------
        private LoggingHelper mLog;

        //--------------------------------------------------------------------------------------------
        private IProductInputHole InputHole
        {
            get;
            set;
        }

        //--------------------------------------------------------------------------------------------
        private LoggingHelper Log
        {
            get
            {
                // Created on first use, so a layer that never logs never allocates a logger; the
                // identifier is the same for every instance.
                if (mLog == null)
                    mLog = new LoggingHelper("EditableWritableTextLayer");  //--  Hard-coded Log identifier.

                return mLog;
            }
        }

        //--------------------------------------------------------------------------------------------
        public EditableWritableTextLayer(IProductInputHole hole)
        {
            // The hole is stored first and then checked in order: hole, its input, its text-block
            // flag, the input's type, then the first text box. Each check only dereferences what
            // an earlier one has already tested.
            InputHole = hole;
            if (InputHole == null)
                Log.LogErrAndThrow(new ArgumentNullException(), "EditableWritableTextLayer: IProductInputHole arg cannot be null");

            if (InputHole.Input == null)
                Log.LogErrAndThrow(new ArgumentNullException(), "EditableWritableTextLayer: ProductInputHole.Input cannot be null");

            if (!InputHole.IsForATextBlock)
                Log.LogErrAndThrow(new ArgumentException(), "EditableWritableTextLayer: ProductInputHole must be for an text block");

            if (!(InputHole.Input is ITextBoxCollection))
                Log.LogErrAndThrow(new InvalidCastException(), "EditableWritableTextLayer: ProductInputHole.Input must implement ITextBoxCollection");

            ITextBoxCollection tbc = InputHole.Input as ITextBoxCollection;
            // Rejects both an empty collection and a null entry at index 0; Count is tested first,
            // so the indexer is never reached on an empty collection.
            if (tbc.Count == 0 || tbc[0] == null)
                Log.LogErrAndThrow(new ArgumentOutOfRangeException(), "EditableWritableTextLayer: ProductInputHole's TextBoxCollection must contain at least one textbox.");
        }

        //--------------------------------------------------------------------------------------------
        public Image GetImageForEditor(int editorMaxSize)
        {
            // This needs to be an image of the correct aspect ratio.
            // We do not have an image, but the aspect ratio is just what
            // the actual EWT renderable would have for it, regardless of
            // whatever might be in it.

            int width = (int)(InputHole.InputNonNormalizedRoi.Width * 100.0);
            int height = (int)(InputHole.InputNonNormalizedRoi.Height * 100.0);

            // Only the aspect ratio matters, so the bitmap is the non-normalized roi scaled by 100
            // and truncated: a 4.25 x 6 roi gives a blank 425 x 600 bitmap. A side whose value
            // times 100 is below 1 truncates to 0, which the Bitmap constructor rejects with an
            // ArgumentException. Each call returns a new bitmap that the caller must dispose.
            Image img = new Bitmap(width, height);
            return img;
        }

        //--------------------------------------------------------------------------------------------
        public int LayerGroup
        {
            get;
            set;
        }

        //--------------------------------------------------------------------------------------------
        public Movability Movability
        {
            get
            {
                return global::Velneto.RetailPlatform.Imaging.ImageObjects.Movability.NotMovable;
            }
        }

        //--------------------------------------------------------------------------------------------
        public RenderRequest.RenderImageType RenderImageType
        {
            get
            {
                return RenderRequest.RenderImageType.ImaView;
            }
        }

        //--------------------------------------------------------------------------------------------
        public Roi Roi
        {
            get
            {
                // Always the unit frame, and the setter discards its value, so a roi set and read
                // back comes out as (0, 0, 1, 1); placement is carried by XLocation, YLocation and
                // the composed size instead.
                return new Roi(0f, 0f, 1f, 1f);
            }
            set
            {
                // no-op
            }
        }

        //--------------------------------------------------------------------------------------------
        public Rotatability Rotatability
        {
            get
            {
                return global::Velneto.RetailPlatform.Imaging.ImageObjects.Rotatability.NotRotatable;
            }
        }

        //--------------------------------------------------------------------------------------------
        public double RotationAngle
        {
            get
            {
                // Mirrors the hole's angle, but writes are dropped, so rotating through this layer
                // has no effect.
                return InputHole.RotationAngle;
            }
            set
            {
                // no-op
            }
        }

        //--------------------------------------------------------------------------------------------
        public RotationAngleLocationMode RotationAngleLocationMode
        {
            get
            {
                return global::Velneto.RetailPlatform.Imaging.ImageObjects.RotationAngleLocationMode.RotateAndUseBoundingBoxLocation;
            }
        }

        //--------------------------------------------------------------------------------------------
        public ScaleApplicationMode ScaleApplicationMode
        {
            get
            {
                return global::Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.ApplyToParentWidth;  //  The ScaleApplicationMode for text must be ApplyToParentWidth.
            }
        }

        //--------------------------------------------------------------------------------------------
        public double ScaleFactor
        {
            get
            {
                // Scale is the hole's normalized width, the same value ComposedWidth returns, and
                // writes are dropped; a hole spanning half of its parent's width reports 0.5.
                // Resizing goes through the ComposedWidth setter.
                return InputHole.InputNormalizedRoi.Width;
            }
            set
            {
                // no-op
            }
        }

        //--------------------------------------------------------------------------------------------
        public Selectability Selectability
        {
            get;
            set;        // has backing store
        }

        //--------------------------------------------------------------------------------------------
        public Sizeability Sizeability
        {
            get
            {
                // Reported as not sizeable, even though the ComposedWidth and ComposedHeight
                // setters still write through to the hole.
                return global::Velneto.RetailPlatform.Imaging.ImageObjects.Sizeability.NotSizeable;
            }
            set
            {
                // no-op
            }
        }

        //--------------------------------------------------------------------------------------------
        public double XLocation
        {
            get
            {
                // Location and composed size go straight to the roi object the hole returns, so
                // each set changes that roi in place rather than a copy kept here.
                return InputHole.InputNormalizedRoi.XLoc;
            }
            set
            {
                InputHole.InputNormalizedRoi.XLoc = value;
            }
        }

        //--------------------------------------------------------------------------------------------
        public double YLocation
        {
            get
            {
                return InputHole.InputNormalizedRoi.YLoc;
            }
            set
            {
                InputHole.InputNormalizedRoi.YLoc = value;
            }
        }

        //--------------------------------------------------------------------------------------------
        public double ComposedHeight
        {
            get
            {
                return InputHole.InputNormalizedRoi.Height;
            }
            set
            {
                InputHole.InputNormalizedRoi.Height = value;
            }
        }

        //--------------------------------------------------------------------------------------------
        public double ComposedWidth
        {
            get
            {
                return InputHole.InputNormalizedRoi.Width;
            }
            set
            {
                InputHole.InputNormalizedRoi.Width = value;
            }
        }

        //--------------------------------------------------------------------------------------------
        public double? MinComposedHeight
        {
            get
            {
                // No minimum composed size applies to the text layer in either direction.
                return null;
            }
        }

        //--------------------------------------------------------------------------------------------
        public double? MinComposedWidth
        {
            get
            {
                return null;
            }
        }

        //--------------------------------------------------------------------------------------------
        public void EndEdit(bool bCommit)
        {
            // no-op
        }

        //--------------------------------------------------------------------------------------------
        private string mWritableCaption;

        //--------------------------------------------------------------------------------------------
        public string WritableCaption
        {
            get
            {
                // Returns the last caption stored here, not the text box's current text, so edits
                // made directly on the text box do not show up in this value.
                return mWritableCaption;
            }
            set
            {
                // When the hole has no input or no text boxes, the value is not stored, and a
                // later get still returns the previous caption.
                if (InputHole == null || InputHole.Input == null || InputHole.Input.TextBoxes == null || InputHole.Input.TextBoxes.Count <= 0)
                    return;

                mWritableCaption = value;
                // A null caption is stored but leaves the text box's text unchanged.
                if (mWritableCaption != null)
                    InputHole.Input.TextBoxes[0].Text = mWritableCaption;
            }
        }

    }
}
