/*
 * Builds a tint transform chain fed either by an existing transform or by an image file read
 * through a pooled file-reader transform. GetChain picks the source, checks a tint transform out
 * of TransformPool, links it to that source and copies the supplier's current settings into it. If
 * any step throws, the checked-out tint transform is released and null is returned instead of an
 * exception. GetImage is not supported.
 */
using System;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using IMXIMAGETINTOPERATIONCTRLLib;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.GUIComponents
{
    public class TintRenderable : IRenderable
    {
        private readonly ISupplyTint _tintSupplier;
        private readonly ITransform _transform;
        private readonly string _imagePath;

        public TintRenderable(ITransform transform, ISupplyTint tintSupplier)
        {
            _transform = transform;
            _tintSupplier = tintSupplier;
        }

        public TintRenderable(string imagePath, ISupplyTint tintSupplier)
        {
            _imagePath = imagePath;
            _tintSupplier = tintSupplier;
        }

        public bool SuppliesChain
        {
            get { return true; }
        }

        /// <summary>
        /// The source is chosen by which constructor ran, because the image-path constructor leaves
        /// _transform null.
        /// </summary>
        public ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
        {
            if (_transform == null)
            {
                return GetChainFromImageFile();
            }
            return GetChainFromTransform();
        }

        private ITransform GetChainFromTransform()
        {
            ITransform chain = null;
            try
            {
                chain = TransformPool.CheckOut("TintTransform");
                chain.SetSource(_transform);

                IImxImageTintOperation tt = chain.Xform as IImxImageTintOperation;
                InitializeTintTransform(tt);
            }
            catch
            {
                if (chain != null)
                    chain.Release();
                chain = null;
            }
            return chain;
        }

        private ITransform GetChainFromImageFile()
        {
            FileReaderTransform ft = null;
            ITransform chain = null;
            bool released = false;

            try
            {
                ft = TransformPool.CheckOut("FileSource_sRGB-8") as FileReaderTransform;
                ft.SetupSource(_imagePath, true);

                object xform = ft.Xform;

                chain = TransformPool.CheckOut("TintTransform");
                chain.SetSource(ft); 
                // ft is released as soon as the tint transform has it as its source, and released
                // stops the finally block from releasing it a second time.
                ft.Release();
                released = true;

                IImxImageTintOperation tt = chain.Xform as IImxImageTintOperation;
                InitializeTintTransform(tt);
            }
            catch
            {
                if (chain != null)
                    chain.Release();
                chain = null;

            }
            finally
            {
                // This release runs only when the exception came before the early release, for
                // example in SetupSource or in the tint checkout.
                if (ft != null && !released)
                    ft.Release();
                ft = null;
            }

            return chain;
        }

        private void InitializeTintTransform(IImxImageTintOperation tintXform)
        {
            // Channels go from the 0–255 scale to 0–1, e.g. R = 204 gives 0.8, while opacity and
            // the other settings pass through unchanged.
            tintXform.TintRed = _tintSupplier.R / 255.0;
            tintXform.TintGreen = _tintSupplier.G / 255.0;
            tintXform.TintBlue = _tintSupplier.B / 255.0;
            tintXform.Opacity = _tintSupplier.Opacity;
            tintXform.DesaturateHighlights = _tintSupplier.DesaturateHighlights;
            tintXform.SaturationExponent = _tintSupplier.SaturationExponent;
            // When the flag is off, the Bg values are not set here and keep whatever the pooled
            // transform already holds.
            if (_tintSupplier.UseTintColorAsBackground)
            {
                tintXform.BgRed = _tintSupplier.R / 255.0;
                tintXform.BgGreen = _tintSupplier.G / 255.0;
                tintXform.BgBlue = _tintSupplier.B / 255.0;
            }
        }

        public System.Drawing.Image GetImage(uint maxSize)
        {
            throw new System.NotSupportedException();
        }
    }
}
