using System;
using System.Collections;

using IMXPRODUCTHOLEFILLERCTRLLib;
using IMXCOMIMAGESOURCECTRLLib;
using IMXIMAGECHAINHOLDERLib;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// Transform that places an image into the hole of a product.
	/// </summary>
	public class HoleFillerTransform : TransientTransform
	{
		// user can choose to scale (crop to size), and what color to fill holes with for empty space around image content
		private bool mCropToFill;		// crop the product to the exact product size
		private string mProductIdentifier;				// for template shapes defines by product
		// Used to calculate output aspect ratio if page width/height are not set

		private double mInputImageWidth = -1; //Input image width
		private double mInputImageHeight = -1; // Input image height

		/// <summary>
		/// Constructor for the Hole Filler Transform (used for templates and products)
		/// </summary>
		/// <param name="xform">The hole-filler transform</param>
		/// <param name="precedence">Precedence of the transform</param>
		/// <param name="inColorSpaces">Input color spaces</param>
		public HoleFillerTransform(Object xform, int precedence, String[] inColorSpaces)
			: base(xform, precedence, inColorSpaces, Common.ColorSpaceNames.SameAsInput)
		{
			// Defaults
			mCropToFill = true;
			mProductIdentifier = "";

			// Make sure we got what we expect
			if (!(this.Xform is IImxProductHoleFiller))
			{
				throw new Exception("Transform passed to constructor of Velneto.RetailPlatform.Imaging.Transforms.HoleFillerTransform does not implement IImxProductHoleFiller");
			}
			this.CropToFill = mCropToFill;
		}

		/// <summary>
		/// The product identifier for the transform
		/// </summary>
        public string ProductIdentifier
        {
            get { return mProductIdentifier; }
            set
			{ 
				if ( value == null )
					mProductIdentifier = "";
				else
				{
					if ( value == mProductIdentifier )
						return;
					
					mProductIdentifier = value;
				}

				if (mProductIdentifier.Length > 0)
				{
					this.SetupHoleFiller(false);
				}
			}
        } // END ProductIdentifier

		/// <summary>
		/// Hole position for normal product
		/// </summary>
		/// <returns>The Main Hole Width</returns>
		public double MainHoleWidth
        {
            get
			{
				// do we even have a product identifier?
				if (mProductIdentifier == null || mProductIdentifier.Length == 0)
				{
					// nope
					return 0;
				} // END if (mProductIdentifier == null || mProductIdentifier.Length == 0)

				// get the Product description
                System.Collections.Hashtable hashTable = ProductDescriptions.Get(mProductIdentifier);

                if (hashTable == null)
                {
					// no hash table - return 0
					return 0;
				} // END if (hashTable == null)

				// Since we made it this far - everything worked out OK so return the product description value
				Double mainHoleWidth = (double)hashTable["MainHoleWidth"]; 
				return mainHoleWidth;
            }
        }
		/// <summary>
		/// Main Hole Height
		/// </summary>
		/// <returns>Return the Main hole height.</returns>
		public double MainHoleHeight
        {
            get
			{
				// do we even have a product identifier?
				if (mProductIdentifier == null || mProductIdentifier.Length == 0)
				{
					// nope
					return 0;
				} // END if (mProductIdentifier == null || mProductIdentifier.Length == 0)

				// get the Product description
                System.Collections.Hashtable hashTable = ProductDescriptions.Get(mProductIdentifier);

                if (hashTable == null)
                {
					// no hash table - return 0
					return 0;
				} // END if (hashTable == null)

				// Since we made it this far - everything worked out OK so return the product description value
				Double mainHoleHeight = (double)hashTable["MainHoleHeight"]; 
				return mainHoleHeight;
            }
        }

 		/// <summary>
		/// Whether the image is cropped to exactly fill the product size.
		/// </summary>
		/// <returns>true or false depending on whether the image should be cropped to fit the paper.</returns>
		public bool CropToFill
		{
			get
			{
				return mCropToFill;
			}
			set
			{
				ImxProductHoleFiller hoTransform = (ImxProductHoleFiller)this.Xform;
				((IImxProductHoleFillerDisp)hoTransform).CropToSize = value;
				mCropToFill = value;
			}
		}

		/// <summary>
		/// Set the background color used to fill holes in the product.
		/// </summary>
		/// <param name="chan0">Red, Cyan, Luminance, etc. channel</param>
		/// <param name="chan1">Green, Magenta etc.</param>
		/// <param name="chan2">Blue, Yellow, etc.</param>
		public void SetBackgroundColor(double chan0, double chan1, double chan2)
		{
			ImxProductHoleFiller hoTransform = (ImxProductHoleFiller)this.Xform;
			((IImxProductHoleFillerDisp)hoTransform).BackgroundCode0 = chan0;
			((IImxProductHoleFillerDisp)hoTransform).BackgroundCode1 = chan1;
			((IImxProductHoleFillerDisp)hoTransform).BackgroundCode2 = chan2;
		} // END public void SetBackgroundColor(double chan0, double chan1, double chan2).

		/// <summary>
		/// Sets up the page size and the single hole of the underlying hole filler from the product description.
		/// If the page width or height is 0 and the hole fills the page, the missing dimension is calculated
		/// from the input image aspect ratio.
		/// </summary>
		/// <param name="bSwapWidthAndHeight">Set to true if you want to swap the width/height values of the product.</param>
		public void SetupHoleFiller(bool bSwapWidthAndHeight)
		{
			if (mProductIdentifier == null || mProductIdentifier.Length == 0)
				throw new Exception("You must set the product identifier before calling HoleFillerTransform.RotateHoleFiller");

            Hashtable pageInfo = ProductDescriptions.Get(mProductIdentifier);

			double pageWidth = 0;
			double pageHeight = 0;
			double holeWidth = 0;
			double holeHeight = 0;
			if (bSwapWidthAndHeight)
			{
				pageWidth = (double)pageInfo["PageHeight"];
				pageHeight = (double)pageInfo["PageWidth"];
				holeWidth = (double)pageInfo["MainHoleHeight"];
				holeHeight = (double)pageInfo["MainHoleWidth"];
			}
			else
			{
				pageWidth = (double)pageInfo["PageWidth"];
				pageHeight = (double)pageInfo["PageHeight"];
				holeWidth = (double)pageInfo["MainHoleWidth"];
				holeHeight = (double)pageInfo["MainHoleHeight"];
			}

			// if we have the input image dimension and page/hole width or height is 0... we have a situation where 1 needs to be calculated
			if (mInputImageHeight > 0 && mInputImageWidth > 0 && (pageWidth == holeWidth) && (pageHeight == holeHeight))
			{
				if (pageWidth == 0 && pageHeight != 0)
				{
					// Calculate width
					if (mInputImageWidth > mInputImageHeight) // Landscape
					{
						pageWidth = pageHeight * (mInputImageWidth / mInputImageHeight);
						holeWidth = pageWidth;
					}
					else // Portrait
					{
						pageWidth = pageHeight;
						holeWidth = pageWidth;
						pageHeight = pageWidth * (mInputImageHeight / mInputImageWidth);
						holeHeight = pageHeight;
					}
				}
				else if (pageHeight == 0 && pageWidth != 0)
				{
					// Calculate Height
					if (mInputImageWidth > mInputImageHeight) // Landscape
					{
						pageHeight = pageWidth;
						holeHeight = pageHeight;
						pageWidth = pageHeight * (mInputImageWidth / mInputImageHeight);
						holeWidth = pageWidth;
					}
					else // Portrait
					{
						pageHeight = pageWidth * (mInputImageHeight / mInputImageWidth);
						holeHeight = pageHeight; 
					}
				}
			}

			double holeLeft = (pageWidth - holeWidth) / 2.0;
			double holeTop = (pageHeight - holeHeight) / 2.0;

			IImxProductHoleFiller2 hfTransform = (IImxProductHoleFiller2)this.Xform;
			hfTransform.RemoveAllHoles();
			hfTransform.ImageWidth = pageWidth;
			hfTransform.ImageHeight = pageHeight;
			hfTransform.UnitOfMeasure = ImxSpatialUnit.omronSU_Inch;
			hfTransform.ResamplingType = ImxResamplingType.omronRT_BILINEAR;
			hfTransform.AddHole(
				holeLeft/pageWidth, holeTop/pageHeight, holeWidth/pageWidth, holeHeight/pageHeight);
		}

		/// <summary>
		/// Input image width - used with input image height to calculate aspect ratio
		/// for use with SetupHoleFiller when the page size is not set
		/// </summary>
		public double InputImageWidth
		{
			get
			{
				return mInputImageWidth;
			}
			set
			{
				mInputImageWidth = value;
			}
		}
		/// <summary>
		/// Input image height - used with input image width to calculate aspect ratio
		/// for use with SetupHoleFiller when the page size is not set
		/// </summary>
		public double InputImageHeight
		{
			get
			{
				return mInputImageHeight;
			}
			set
			{
				mInputImageHeight = value;
			}
		}
		/// <summary>
		/// Clears the product identifier and releases the underlying transform.
		/// </summary>
		internal override void ReleaseImxTransform()
		{
			mProductIdentifier = ""; // we wait until the last minute to empty it out for debugging purposes
			base.ReleaseImxTransform();
		}
	} // End Class HoleFillerTransform
}
