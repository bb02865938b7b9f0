using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// The CKeyTagImage class implements the IEditableMask interface in
	/// terms of a pre-defined tag image.  The edits always take place
	/// immediately on the image from constructor.
	/// </summary>
	public class CKeyTagImage : IEditableMask2
	{
		// The image used for editing the "tag" image
		private Image mTagImage;

		// tag bits
		private const int TagAlreadyOnPList = 0x01;
		private const int TagBg = 0x02;
		private const int TagBgClrKnown = 0x02;
		private const int TagOpaque = 0x04;
		private const int TagDetail = 0x08;
		private const int TagSubjectTinted = 0x10;
		private const int TagSubjectClrKnown = 0x20;
		private const int TagSubject = (TagSubjectTinted | TagSubjectClrKnown);

		private const int EraseSubjectMask = 0x3e;
		private const int EraseSubjectTagValue = 0x12;

		private const int RestoreSubjectMask = 0x36;
		private const int RestoreSubjectTagValue = 0x24;

		// used to erase only the tint of the subject
		private const int RestoreTintMask = 0x34;
		private const int RestoreTintTagValue = 0x24;

		// used to restore only the opaqueness of the subject
		private const int RestoreOpaquenessMask = 0x04;
		private const int RestoreOpaquenessTagValue = 0x04;

		/// <summary>
		/// The CKeyTagImage is constructed with a pre-loaded
		/// System.Drawing.Image.  The EditableCKeyImage holds
		/// a reference to the image, so the caller should hold on to
		/// a reference as well.  
		/// </summary>
		/// <param name="tagImg">A pre-loaded image of the C-Key 
		/// subject mask that can be
		/// edited in place.  The image must also be known in memory by
		/// the code attempting to consume this image (the it 
		/// memory ImageDataSupplier), and that code will
		/// not reload the edited version if this image is just reloaded.
		/// The image could for example be a 32bpp argb image with
		/// 24 bit rgb data where the alpha channel is the mask,
		/// or with 8bit alpha color data</param>
		public CKeyTagImage(Image tagImg)
		{
			mTagImage = tagImg;
		}

		bool mDisposed = false;

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!mDisposed)
			{
				mDisposed = true;
				if (disposing)
				{
					if (mTagImage != null)
					{ // should always be the case
						mTagImage.Dispose();
						mTagImage = null;
					}
				}
			}
		}


		// IEditableMask Interface Definition

		/// <summary>
		/// Gets the definition of the mask.
		/// </summary>
		public System.Drawing.Image Mask
		{
			get { return mTagImage; }
		}

		/// <summary>
		/// EraseSubject removes the subject from the mask within the given rectangle.
		/// </summary>
		public void EraseSubject(System.Drawing.Rectangle rect)
		{
			EraseSubject(new RectangleMaskRegion(rect));
		}

		/// <summary>
		/// RestoreSubject removes any alterations by EraseSubject or opacity editing
		/// Use this routine to restore the subject mask to its original state.
		/// </summary>
		public void RestoreSubject(System.Drawing.Rectangle rect)
		{
			RestoreSubject(new RectangleMaskRegion(rect));
		}

		public void RestoreTint(System.Drawing.Rectangle rect)
		{
			RestoreTint(new RectangleMaskRegion(rect));
		}

		public void RestoreOpaqueness(System.Drawing.Rectangle rect)
		{
			RestoreOpaqueness(new RectangleMaskRegion(rect));
		}

		#region IEditableMask2 Members

		public void EraseSubject(ByteRegion region)
		{
			UpdateMaskRegion(region, EraseSubjectMask, EraseSubjectTagValue, false);
		}

		public void RestoreSubject(ByteRegion region)
		{
			UpdateMaskRegion(region, RestoreSubjectMask, RestoreSubjectTagValue, false);
		}

		public void RestoreTint(ByteRegion region)
		{
			UpdateMaskRegion(region, RestoreTintMask, RestoreTintTagValue, true);
		}

		public void RestoreOpaqueness(ByteRegion region)
		{
			UpdateMaskRegion(region, RestoreOpaquenessMask, RestoreOpaquenessTagValue, true);
		}
		#endregion

		protected unsafe void UpdateMaskRegion(ByteRegion region, int bitmask, int newTagValue, bool bSubjectOnly)
		{
			if (region == null)
				throw new ArgumentNullException("The region to edit cannot be null");

			// first clip the region to fit the onscreen mask
			region = region.ClipToRect(0, 0, mTagImage.Width, mTagImage.Height);

			// lock the image into memory and manipulate the structures
			Bitmap bitmap = mTagImage as Bitmap;
			byte[] maskData = region.ByteStream;
			BitmapData srcData = bitmap.LockBits( region.BoundingBox,
				ImageLockMode.ReadWrite, bitmap.PixelFormat );
			unsafe
			{
				byte * srcRow = (byte *) srcData.Scan0.ToPointer();

				newTagValue &= bitmask;
				bitmask = ~bitmask;

				// the tag is held in the last byte of each pixel (the alpha byte for 32bpp)
				int bytesPerPixel = Image.GetPixelFormatSize(srcData.PixelFormat) / 8;
				int tagOffset = bytesPerPixel - 1;

				if (bSubjectOnly)
				{
					// don't to anything with background approved masks
					for (int y = srcData.Height - 1; y >= 0; y--)
					{
						int maskIndex = y * region.Width;
						for (int x = 0; x < srcData.Width; x++)
						{
							if (maskData != null)
							{
								if (maskData[maskIndex++] == 0)
									continue;
							}
							int tagValue = srcRow[y * srcData.Stride + x * bytesPerPixel + tagOffset];
							if ((tagValue & (TagBg | TagDetail)) != TagBg)
							{
								tagValue &= bitmask;
								tagValue |= newTagValue;

								srcRow[y * srcData.Stride + x * bytesPerPixel + tagOffset] = (byte) tagValue;
							}
						}
					}
				}
				else
				{
					for (int y = srcData.Height - 1; y >= 0; y--)
					{
						int maskIndex = y * region.Width;
						for (int x = 0; x < srcData.Width; x++)
						{
							if (maskData != null)
							{
								if (maskData[maskIndex++] == 0)
									continue;
							}
							int tagValue = srcRow[y * srcData.Stride + x * bytesPerPixel + tagOffset];
							tagValue &= bitmask;
							tagValue |= newTagValue;

							srcRow[y * srcData.Stride + x * bytesPerPixel + tagOffset] = (byte) tagValue;
						}
					}

				}
			}
			bitmap.UnlockBits(srcData);
		}
	}
}
