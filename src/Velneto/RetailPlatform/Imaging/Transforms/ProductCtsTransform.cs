using System;
using System.Collections;
using System.Collections.Generic;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.ProductDefinitions;
using Velneto.RetailPlatform.Logging;

using IMXFILESOURCECTRLLib;
using IMXPRODUCTCTSCTRLLib;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
    public class ProductCtsTransform : Transform
    {
        protected ITransform[] mXforms;
        protected string mProductIdentifier;
        protected bool mIgnorePrintFullImage;

        protected LoggingHelper mLog = null;

        // We keep a list of file readers we have passed to the CTS
        // via SetQRCodeImageInHoleById.  We do this so we can AddRef()
        // and Release() these components as this CTS references and
        // un-references them via SetQR...(), and OnReturnToPool.
        //
        // Note that this has THE SAME PURPOSE as the mXforms array above,
        // except that we do NOT need to track the association of index to
        // itself.
        //
        // This list is allocated on demand as this associative functionality
        // is optional for the client.
        //
        protected List<ITransform> mQRCodeFileReaders = null;

        public ProductCtsTransform(object xform, int precedence, string[] inColorSpaces)
            : base(xform, precedence, inColorSpaces, ColorSpaceNames.SameAsInput)
        {
            mProductIdentifier = "";
            if (!(Xform is IImxProductCts))
            {
                throw new Exception("Transform passed to constructor of Velneto.RetailPlatform.Imaging.Transforms.ProductCtsTransform does not implement IImxProductCts");
            }

            mIgnorePrintFullImage = Cfg.GetBool(@"Transforms\" + Label + @"\Setup",
                                                "IgnorePrintFullImage", mIgnorePrintFullImage);
        }

        #region Product Identifier and CTS File Access
        
        public string ProductIdentifier
        {
            get
            {
                return mProductIdentifier;
            }
            set
            {
                Hashtable productDesc = ProductDescriptions.Get(value);
                string filename = "";

                Object ctsFile = productDesc["SpecFileName"];
                if (ctsFile != null)
                {
                    filename = PathAccessor.Qualify((string)ctsFile);
                }

                Setup(value, filename);
            }
        }


        public string CtsFile
        {
            get
            {
                IImxProductCts ctsXform = (IImxProductCts)Xform;
                return ctsXform.Filename;
            }
            set
            {
                Setup("", value);
            }
        }

        #endregion

        #region Image and Text Input access

        public int ImageInputs
        {
            get
            {
                IImxProductCts ctsXform = (IImxProductCts)Xform;
                return ctsXform.NumImageHoles;
            }
        }

        public int TextInputs
        {
            get
            {
                IImxProductCts ctsXform = (IImxProductCts)Xform;
                return ctsXform.NumTextHoles;
            }
        }



        public void SetInputImage(int nIndex, ITransform chain)
        {
            SetInputImage(nIndex, chain, false);
        }


        public void SetInputImage(int nIndex, ITransform chain, bool bPrintFullImage)
        {
            if ((nIndex < 0) || (nIndex >= ImageInputs))
            {
                string err = String.Format("Index ({0}) passed to ProductCtsTransform.SetInputImage is not valid.  Current number of image slots is {1}",
                                           nIndex, ImageInputs);
                throw new Exception(err);
            }

            IImxProductCts2 ctsXform = (IImxProductCts2)Xform;

            //
            // If we already have an image tied into this slot, remove it
            //
            if (mXforms[nIndex] != null)
            {
                ctsXform.SetImageInHoleById(nIndex, "");
                ITransform oldInput = mXforms[nIndex];
                mXforms[nIndex] = null;
                oldInput.Release();
            }

            //
            // Plug in the new image to this slot
            //
            if (chain != null)
            {
                string name = chain.ControlName;
                ctsXform.SetImageInHoleById(nIndex, name);

                mXforms[nIndex] = chain;
                chain.AddRef();

                if (!mIgnorePrintFullImage)
                {
                    try
                    {
                        ctsXform.SetXmlAttributeInImageHoleById(nIndex, "AutoCropValue", (bPrintFullImage ? "F" : "C"), true);
                    }
                    catch (Exception e)
                    {
                        Log.LogWarn("IImxProductCts2::SetXmlAttributeInHoleById({0},\"AutoCropValue\",\"{1}\",true) failed.  Make sure \"AutoCropValue\" has been unlocked in the layer definitions in your CTS file.\n\n{2}",
                                    nIndex, (bPrintFullImage ? "F" : "C"), e.ToString());
                    }
                }
            }
        }


        public ITransform GetInputImage(int nIndex)
        {
            if ((nIndex < 0) || (nIndex >= ImageInputs))
            {
                string err = String.Format("Index ({0}) passed to ProductCtsTransform.GetInputImage is not valid.  Current number of image slots is {1}",
                                           nIndex, ImageInputs);
                throw new Exception(err);
            }

            if (mXforms[nIndex] == null)
            {
                return null;
            }

            ITransform xform = mXforms[nIndex];
            xform.AddRef();
            return xform;
        }



        public void SetInputText(string textHoleName, string textHoleValue)
        {
            if (textHoleName == null)
            {
                return;
            }

            IImxProductCts ctsXform = (IImxProductCts)Xform;

            if (textHoleValue == null)
            {
                textHoleValue = "";
            }
            ctsXform.SetTextInHoleByName(textHoleName, textHoleValue);
        }

        public string GetInputText(string textHoleName)
        {
            if (textHoleName == null)
            {
                return null;
            }

            IImxProductCts ctsXform = (IImxProductCts)Xform;
            string val = ctsXform.GetTextInHoleByName(textHoleName);
            if (val == null)
            {
                return "";
            }
            return val;
        }


        #endregion Image and Text Input access


        #region QR Code Handling

        public void SetQRCodeImageInHoleById(int id, ITransform fileReader)
        {
            // This casting is ugly, but unavoidable due to our architecture
            // ITransform<=wrapper object, and IImagingInterface namespace vs. DIW namespace.
            string controlName;
            IMXPRODUCTCTSCTRLLib.IImxTransform newQrXform = fileReader.Xform as IMXPRODUCTCTSCTRLLib.IImxTransform;
            if (newQrXform == null)
            {
                // EPP/DIW namespace
                IMXFILESOURCECTRLLib.IImxSource newQrSource = fileReader.Xform as IMXFILESOURCECTRLLib.IImxSource;
                controlName = newQrSource.ControlName();
            }
            else
            {
                controlName = newQrXform.ControlName();
            }

            IImxProductCts4 ctsXform = (IImxProductCts4)Xform;
            ctsXform.SetQRCodeImageInHoleById(id, controlName);

            // See the comment on the field declaration above
            if (mQRCodeFileReaders == null)
            {
                mQRCodeFileReaders = new List<ITransform>();
            }
            mQRCodeFileReaders.Add(fileReader);
            fileReader.AddRef();
        }

        public void SetQRCodeImageInHoleByName(string name, ITransform fileReader)
        {
            // This casting is ugly, but unavoidable due to our architecture
            // ITransform<=wrapper object, and IImagingInterface namespace vs. DIW namespace.
            string controlName;
            IMXPRODUCTCTSCTRLLib.IImxTransform newQrXform = fileReader.Xform as IMXPRODUCTCTSCTRLLib.IImxTransform;
            if (newQrXform == null)
            {
                // EPP/DIW namespace
                IMXFILESOURCECTRLLib.IImxSource newQrSource = fileReader.Xform as IMXFILESOURCECTRLLib.IImxSource;
                controlName = newQrSource.ControlName();
            }
            else
            {
                controlName = newQrXform.ControlName();
            }

            IImxProductCts4 ctsXform = (IImxProductCts4)Xform;
            ctsXform.SetQRCodeImageInHoleByName(name, controlName);

            // See the comment on the field declaration above
            if (mQRCodeFileReaders == null)
            {
                mQRCodeFileReaders = new List<ITransform>();
            }
            mQRCodeFileReaders.Add(fileReader);
            fileReader.AddRef();
        }
        #endregion


        #region Infrastructure

        protected override void OnReturnToPool()
        {
			if (mXforms != null)
			{
				for (int i = 0; i < mXforms.Length; i++)
				{
					SetInputImage(i, null);
				}
			}

            RemoveAllQRCodeFileReaders();
        }
        private void RemoveAllQRCodeFileReaders()
        {
            // See the comment on the field declaration above
            // This mimics the logic at the top of "OnReturnToPool()" that does the
            // same thing for mXforms and ImageInputs
            if (mQRCodeFileReaders != null)
            {
                IImxProductCts4 ctsXform = (IImxProductCts4)Xform;

                // Disassociate a CTS QRImageHole from it's image component (i.e: "FileReader.X")
                for (int i = 0, count = ctsXform.NumQRCodeImageHoles ; i < count ; i++ )
                {
                    ctsXform.SetQRCodeImageInHoleById(i, "");
                }

                // Release the mQRCodeFileReaders references
                foreach (ITransform qrImage in mQRCodeFileReaders)
                {
                    qrImage.Release();
                }

                // Release the mQRCodeFileReaders List<>
                mQRCodeFileReaders = null;
            }
        }

        protected LoggingHelper Log
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new LoggingHelper("ProductCtsTransform");
                }
                return mLog;
            }
        }

        protected void Setup(string productIdentifier, string ctsFileName)
        {
            //
            //  Clear out old image inputs
            //

			if (mXforms != null)
			{
				for (int i = 0; i < mXforms.Length; i++)
				{
					SetInputImage(i, null);
				}
			}

            //
            // Clear out QR code inputs
            //
            RemoveAllQRCodeFileReaders();

            //
            // get the new CTS file into place
            //
            IImxProductCts cts = (IImxProductCts)Xform;
            cts.Filename = ctsFileName;
            mProductIdentifier = productIdentifier;

            //
            // Determine the number of image inputs for this CTS file
            // and allocate a matching number of array slots.
            //
            mXforms = new ITransform[cts.NumImageHoles];
        }


        #endregion Infrastructure
    }
}
