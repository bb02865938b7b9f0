using System.Drawing;

using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    // Defines a layer for the editor / layout document model, which is the topmost DM, above the Resource layer (which is
    // the Input.Input model).
    public interface IEditableLayer
    {
        //---------------------------------------------------------------------
        /// <summary>
        /// Generate an image for display by the layout engine. This could be used to
        /// show a preview or thumb-nail picture for the editlayer representation.
        /// For example, the text layers might render an image with the correct automatic
        /// text size for a given text box.
        /// </summary>
        /// <param name="editorMaxSize">For generating a suitably sized image.</param>
        /// <returns>The image this layer should be displayed as.</returns>
        System.Drawing.Image GetImageForEditor(int editorMaxSize);

        //-----------------------------------------------------------------------
        // Which grouping of layers this Layer belongs to.
        // There is no inherent meaning of layer groups, that's up to the implementation of
        // the editor to determine. It must use integer values.
        int LayerGroup { get; set; }

        //-----------------------------------------------------------------------
        /// <summary>
        /// Get the movability of this layer.
        /// </summary>
        Movability Movability { get; }

        //-----------------------------------------------------------------------
        // How this layer should be rendered (preview or high res)
        RenderRequest.RenderImageType RenderImageType { get; }

        //-----------------------------------------------------------------------
        /// <summary>
        /// This is the (normalized) roi to apply to the user supplied input whenever we reorient
        /// the image. Caller is responsible for normalizing this before attempting to set.
        /// </summary>
        Roi Roi { get; set; }

        //-------------------------------------------------------------------------------------
        /// <summary>
        /// Get the Rotatabily of this layer.
        /// </summary>
        Rotatability Rotatability { get; }

        //-----------------------------------------------------------------------
        /// <summary>
        /// Get or set the rotation angle in Degrees.
        /// </summary>
        double RotationAngle { get; set; }

        //-----------------------------------------------------------------------
        /// <summary>
        /// Get the specification for how the Rotation Angle is used.
        /// </summary>
        RotationAngleLocationMode RotationAngleLocationMode { get; }

        //-----------------------------------------------------------------------
        /// <summary>
        /// Determines which widths our Scale applies to.
        /// </summary>
        ScaleApplicationMode ScaleApplicationMode { get; }

        //-----------------------------------------------------------------------
        /// <summary>
        /// Get or Set the scaling factor for image editing purposes.
        /// Important: This ScaleFactor must be calculated with respect to the INPUT HOLE Layer.
        /// </summary>
        double ScaleFactor { get; set; }

        //-----------------------------------------------------------------------
        // Determines whether the layer can be selected in the editor or not
        Selectability Selectability { get; set; }

        //-----------------------------------------------------------------------
        // Get the sizeability of this layer
        Sizeability Sizeability { get; set; }

        //-----------------------------------------------------------------------
        // These x, y location methods are used primarily for edit layers that are of
        // variable type.  For instance, a user can move an animated gif or a user
        // can translate a static user's image.
        double XLocation { get; set; }

        //-----------------------------------------------------------------------
        double YLocation { get; set; }

        //-----------------------------------------------------------------------
        double ComposedHeight { get; set; } // layer height added to composited printed image px height.

        //-----------------------------------------------------------------------
        double ComposedWidth { get; set; } // layer width added to composited printed image px width.

        //-----------------------------------------------------------------------
        double? MinComposedHeight { get; } // allow rotated bounds to surpass a given threshold - may be null.

        //-----------------------------------------------------------------------
        double? MinComposedWidth { get; } // allow rotated bounds to surpass a given threshold - may be null.

    } // end interface IEditableLayer

}
