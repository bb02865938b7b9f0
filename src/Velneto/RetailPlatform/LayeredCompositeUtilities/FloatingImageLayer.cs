using System;
using System.Drawing;

using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.RetailPlatform.LayeredCompositeUtilities
{
    /// <summary>
    /// A picture the customer places freely on a creative (a greeting card face, a social print, a collage banner): an
    /// editable layer that the composition editor moves, sizes and rotates. It starts centered on the product, as large
    /// as the creative's floating image hole (holeWidth x holeHeight, fractions of the product) allows while keeping the
    /// picture's aspect ratio; RoiOnProduct is where it stands, ImageHoleAttrs the image hole it makes on the creative.
    /// </summary>
    public class FloatingImageLayer : IEditableLayer
    {
        private readonly double _productAspect;

        /// <param name="picture">The picture the layer shows.</param>
        /// <param name="productAspect">The product's width over its height.</param>
        /// <param name="holeWidth">The floating hole's width, a fraction of the product's width.</param>
        /// <param name="holeHeight">The floating hole's height, a fraction of the product's height.</param>
        public FloatingImageLayer(IImageDataSupplier picture, double productAspect, double holeWidth, double holeHeight)
        {
            _productAspect = productAspect;

            double pictureAspect = picture.Width / picture.Height;
            double holeAspect = holeWidth * productAspect / holeHeight;
            double width = holeWidth;
            double height = holeHeight;
            if (pictureAspect > holeAspect)
                height = holeWidth * productAspect / pictureAspect;
            else
                width = holeHeight * pictureAspect / productAspect;
            Roi = new Roi(0.5 - width / 2.0, 0.5 - height / 2.0, width, height);

            Movability = Movability.Movable;
            Rotatability = Rotatability.Rotatable;
            Selectability = Selectability.Selectable;
            Sizeability = Sizeability.Sizeable;
            ScaleFactor = 1.0;
        }

        /// <summary>Where the layer stands on the product (fractions of the product's width and height).</summary>
        public Roi RoiOnProduct
        {
            get { return Roi; }
        }

        /// <summary>The image hole the layer makes on the creative, at the layer's place.</summary>
        public IImageHoleAttrs ImageHoleAttrs
        {
            get { return new ImageHoleAttrs(new Roi(Roi.XLoc, Roi.YLoc, Roi.Width, Roi.Height), 1.0); }
        }

        /// <summary>A blank image of the layer's shape, its longer side <paramref name="editorMaxSize"/> pixels.</summary>
        public Image GetImageForEditor(int editorMaxSize)
        {
            double aspect = Roi.Width * _productAspect / Roi.Height;
            int width = aspect >= 1.0 ? editorMaxSize : (int)Math.Max(1.0, editorMaxSize * aspect);
            int height = aspect >= 1.0 ? (int)Math.Max(1.0, editorMaxSize / aspect) : editorMaxSize;
            return new Bitmap(width, height);
        }

        public int LayerGroup { get; set; }

        public Movability Movability { get; private set; }

        public RenderRequest.RenderImageType RenderImageType
        {
            get { return RenderRequest.RenderImageType.ImaView; }
        }

        public Roi Roi { get; set; }

        public Rotatability Rotatability { get; private set; }

        public double RotationAngle { get; set; }

        public RotationAngleLocationMode RotationAngleLocationMode
        {
            get { return RotationAngleLocationMode.RotateAndUseBoundingBoxLocation; }
        }

        public ScaleApplicationMode ScaleApplicationMode
        {
            get { return ScaleApplicationMode.ApplyToParentWidth; }
        }

        public double ScaleFactor { get; set; }

        public Selectability Selectability { get; set; }

        public Sizeability Sizeability { get; set; }

        /// <summary>The layer's center, across the product.</summary>
        public double XLocation
        {
            get { return Roi.XLoc + Roi.Width / 2.0; }
            set { Roi = new Roi(value - Roi.Width / 2.0, Roi.YLoc, Roi.Width, Roi.Height); }
        }

        /// <summary>The layer's center, down the product.</summary>
        public double YLocation
        {
            get { return Roi.YLoc + Roi.Height / 2.0; }
            set { Roi = new Roi(Roi.XLoc, value - Roi.Height / 2.0, Roi.Width, Roi.Height); }
        }

        public double ComposedHeight
        {
            get { return Roi.Height; }
            set { Roi = new Roi(Roi.XLoc, Roi.YLoc, Roi.Width, value); }
        }

        public double ComposedWidth
        {
            get { return Roi.Width; }
            set { Roi = new Roi(Roi.XLoc, Roi.YLoc, value, Roi.Height); }
        }

        public double? MinComposedHeight
        {
            get { return null; }
        }

        public double? MinComposedWidth
        {
            get { return null; }
        }
    }
}
