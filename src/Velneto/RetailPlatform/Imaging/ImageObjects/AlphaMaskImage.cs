using System;
using System.Linq;
using Velneto.RetailPlatform.Config;
using System.Drawing;
using System.Drawing.Imaging;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public class AlphaMaskImage : IEditableMask, IDisposable
    {
        #region Fields

        private Image mAlphaMask = null;
        private bool mDisposed = false;

        #endregion

        #region Constructor

        public AlphaMaskImage( Image tagImg )
        {
            mAlphaMask = tagImg;
        }


        #endregion

        #region IDisposable Members

        /// <summary>
        /// Does the deep clean up of the alpha mask.
        /// </summary>
        public void Dispose()
        {
            // Calling dispose is based on the entire object being disposed.
            Dispose( true );

            //  This object will be cleaned up by the Dispose method.
            //  Therefore, you should call GC.SupressFinalize to
            //  take this object off the finalization queue 
            //  and prevent finalization code for this object
            //  from executing a second time.
            GC.SuppressFinalize( this );
        }

        /// <summary>
        /// Actual call to does the deep clean up
        /// </summary>
        /// <param name="disposing">
        /// True if it's a deep clean up. false if it is only on the unmanaged resources
        /// </param>
        protected virtual void Dispose( bool disposing )
        {
            // Only allow cleaning up once
            if( !this.mDisposed )
            {
                this.mDisposed = true;

                // Free all managed and unmanaged resources
                if( disposing )
                {
                    // Clean up all managed objects and values
                    if( mAlphaMask != null )
                    {
                        mAlphaMask.Dispose();
                        mAlphaMask = null;
                    }
                }
            }
        }

        #endregion

        #region IMaskableImageData Members

        public Image Mask
        {
            get
            {
                return mAlphaMask;
            }
        }

        #endregion

        #region IEditableSubjectMask Members

        public void EraseSubject( Rectangle rect )
        {
            UpdateMaskRegion( new RectangleMaskRegion( rect ), 0 );
        }

        public void RestoreSubject( Rectangle rect )
        {
            UpdateMaskRegion( new RectangleMaskRegion( rect ), 255 );
        }


        public void EraseSubject( ByteRegion region )
        {
            UpdateMaskRegion( region, 0 );
        }

        public void RestoreSubject( ByteRegion region )
        {
            UpdateMaskRegion( region, 255 );
        }

        protected unsafe void UpdateMaskRegion( ByteRegion region, int value )
        {
            if( region == null )
            {
                throw new ArgumentNullException("The region to edit cannot be null");
            }

            region = region.ClipToRect( 0, 0, mAlphaMask.Width, mAlphaMask.Height );
            Bitmap bmp = mAlphaMask as Bitmap;
            byte[] bytes = region.ByteStream;
            BitmapData scratchBmpData = bmp.LockBits( region.BoundingBox, ImageLockMode.ReadWrite, bmp.PixelFormat );
            byte* pBmpPixel = (byte*)scratchBmpData.Scan0.ToPointer();
            // setting the selected mask pixels to the given value
            for( int y = scratchBmpData.Height - 1; y >= 0; --y )
            {
                int i = y * region.Width;
                for( int x = 0; x < scratchBmpData.Width; ++x )
                {
                    if( bytes != null )
                    {
                        if( bytes[i++] == 0 )
                        {
                            continue;
                        }
                    }
                    pBmpPixel[y * scratchBmpData.Stride + x] = (byte)value;
                }
            }
            bmp.UnlockBits( scratchBmpData );
        }

        #endregion
    }

}
