using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.ProductDefinitions;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ShoppingCart 
{    
    /// <summary>
    /// The class is used to represent the a list of QRCode instances.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.Guid("3AF7468A-BF21-4F96-81AD-65D43D9EF37B")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class QRCodeCollection : ComplexProductAttributeCollection, IQRCodeCollection
    {
        /// <summary>
        /// The name of complex collection string
        /// </summary>
        internal static string NameOfComplexCollectionStr = "QRCodeCollection";

        /// <summary>
        ///     Load an IQRCodeCollection BO instance from XML.
        /// </summary>
        ///
        /// <remarks>    
        ///     In this method, we forward the call to the base class's Load method 
        ///     and allow it to load the members and internal state of this instance.
        /// </remarks>
        ///
        /// <param name="orderObj">  Order object. </param>
        /// <param name="busObj">    BusObj IQRCodeCollection object. </param>
        /// <param name="tracker">   Progress tracker for multi-threading. </param>
        /// <param name="ld">        Loaded Data </param>
        ///
        /// <returns>   An un-populated collection of QRCode objects. </returns>
        public static object Load(Object orderObj, Object busObj, ITrackLoadProgress tracker, LoadedData ld)
        {
            return ComplexProductAttributeCollection.Load(orderObj, busObj, tracker, ld, delegate { return new QRCodeCollection(); }, NameOfComplexCollectionStr);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QRCodeCollection"/> class.
        /// </summary>
        public QRCodeCollection() : base(NameOfComplexCollectionStr, QRCode.NameOfComplexStr) { }
                        
        /// <summary>
        /// Gets the potential attr name list.
        /// </summary>
        /// <value>The potential attr name list.</value>
        public override System.Collections.Generic.List<string> PotentialAttrNameList
        {
            get
            {
                return QRCode.msPotentialAttrNameList;
            }
        }

        /// <summary>
        /// Gets the create new complex product attribute func.
        /// </summary>
        /// <value>The create new complex product attribute func.</value>
        protected override System.Func<ComplexProductAttribute> CreateNewComplexProductAttributeFunc
        {
            get
            {
                return delegate { return new QRCode(); }; 
            }
        }

        /// <summary>
        /// Sets the suggested order id on each QRCode held in the QRCodeCollection and adds the collection to the order.
        /// </summary>
        ///
        /// <param name="order">         The Order.</param>
        /// <param name="relatedObject"> The related object.</param>
        /// <param name="check">         Conversion info (which includes error logging) </param>
        /// <param name="err">           The default is to return success.</param>
        /// <returns>The Business Object returned by the base class.</returns>
        public override IBusinessObj AddObjectToOrder(IBusinessObj order, IBusinessObj relatedObject, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            foreach (ComplexProductAttribute aNextComplexProductAttribute in mComplexProductAttributes)
            {
                if (check.ConversionCancelled)
                    break;

                ((IQRCode)aNextComplexProductAttribute).SuggestedOrderIdForPermanentFolder = (int)order.Id;
            }

            return base.AddObjectToOrder(order, relatedObject, check, out err);
        }

        /// <summary>
        ///     Analogous to the add of an item to the Collection passed in.
        /// </summary>
        ///
        /// <remarks>   
        /// If the item passed in already exists, then if the item will be updated to the new value.
        /// This corresponds to a new item being an update replacing the old.
        ///
        /// If the item passed in does not already exist in the collection, then the new item 
        /// s appended to the end of the collection.
        /// </remarks>
        ///
        /// <param name="newComplexProductAttribute">   The new IComplexProductAttribute to add. </param>
        /// <returns>   true if it succeeds, false if it fails. </returns>
        public override bool AddComplexProductAttribute(ComplexProductAttribute newComplexProductAttribute)
        {
            if (newComplexProductAttribute == null)
            {
                throw new System.ArgumentNullException("newComplexProductAttribute", "You cannot pass null to QRCodeCollection.AddComplexProductAttribute for " + NameOfComplexCollection);
            }

            int Index = FindComplexProductAttribute(newComplexProductAttribute.GetAttrValue());

            if (Index != -1)
            {
                mComplexProductAttributes[Index] = newComplexProductAttribute;
            }
            else
            {
                mComplexProductAttributes.Add(newComplexProductAttribute);
            }

            return true;
        }

        #region IQRCodeCollection API

        /// <summary>
        /// Gets the <see cref="QRCode"/> at the specified index.
        /// </summary>
        /// <value></value>
        public QRCode this[int index]
        {
            get
            {
                return (QRCode)base[index];
            }
        }

        /// <summary>
        ///     Find the index search for a IQRCode based on its index or its Name.
        /// </summary>
        /// <remarks>
        ///     This method assumes the object contained in the IN arg is one of the potential
        ///     Names which are:  Index (int), Name (string)
        /// </remarks>
        /// <param name="QRCodeIndexOrName">  The query object which is either an int or a string to find in the                                      collection. </param>
        /// <returns>   Index of the IQRCode if found, -1 if not found. </returns>
        public int FindQRCode(object QRCodeIndexOrName)
        {
            return base.FindComplexProductAttribute(QRCodeIndexOrName);
        }

        /// <summary>
        /// Add the IN QRCode arg to the collection.
        /// </summary>
        /// <param name="newQRCode">The new IQRCode to add.</param>
        /// <returns>true if it succeeds, false if it fails.</returns>
        public bool AddQRCode(QRCode newQRCode)
        {
            return AddComplexProductAttribute(newQRCode);
        }

        #endregion IQRCodeCollection API

        /// <summary>
        /// Populates the CtsProduct with QRCode strings from the QRCodeCollection.
        /// </summary>
        ///
        /// <param name="rpCTSXForm">   The cts product to populate. </param>
        /// <returns>   True if success, False if failure. </returns>
        public bool PopulateProductQRCodeInfo( ProductCtsTransform rpCTSXForm)
        {
            if (rpCTSXForm == null)
            {
                Log.LogErr("QRCodeCollection.PopulateProductQRCodeInfo requires a non-nullrpCTSXForm");
                return false; // do not logNotice here, logged by caller
            }

            FileReaderTransform qrCodeFileReaderXForm = null;
            try
            {
                IMXPRODUCTCTSCTRLLib.IImxProductCts4 cts = rpCTSXForm.Xform as IMXPRODUCTCTSCTRLLib.IImxProductCts4;
                if (cts == null)
                {
                    Log.LogErr("QRCodeCollection.PopulateProductQRCodeInfo cts product argument does not support the IImxProductCts4 interface");
                    return false; // do not logNotice here, logged by caller
                }

                // Do nothing if QRCodeCollection is empty
                if (mComplexProductAttributes.Count == 0)
                    return true;

                for (int i = 0; i < mComplexProductAttributes.Count; i++)
                {
                    QRCode QRCodeInfo = (QRCode)mComplexProductAttributes[i];

                    // Populate QRCode string into the CtsProduct
                    if (!string.IsNullOrEmpty(QRCodeInfo.Text) && !string.IsNullOrWhiteSpace(QRCodeInfo.Text))
                    {
                        qrCodeFileReaderXForm = TransformPool.CheckOut("FileSource_sRGB-8") as FileReaderTransform;
                        qrCodeFileReaderXForm.SetupSource(QRCodeInfo.QRCodeFileName, false);

                        if (QRCodeInfo.IndexOrName is Int32)
                        {
                            int nID = Convert.ToInt32(QRCodeInfo.IndexOrName);
                            rpCTSXForm.SetQRCodeImageInHoleById(nID, qrCodeFileReaderXForm);
                        }
                        else if (QRCodeInfo.IndexOrName is string)
                        {
                            string holeName = QRCodeInfo.IndexOrName.ToString();
                            rpCTSXForm.SetQRCodeImageInHoleByName( holeName, qrCodeFileReaderXForm);
                        }
                        else
                        {
                            Log.LogErr("QRCodeCollection.PopulateProductQRCodeInfo - QRCode's IndexOrName property must be a string or int");
                            return false;
                        }
                        qrCodeFileReaderXForm.Release();
                        qrCodeFileReaderXForm = null;

                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in QRCodeCollection.PopulateProductQRCodeInfo: {0}", ex.ToString());
                return false; // do not logNotice here, logged by caller
            }
            finally
            {
                if (qrCodeFileReaderXForm != null)
                    qrCodeFileReaderXForm.Release();
            }
        }

        /// <summary>
        /// Populates the CtsProduct with QRCode strings from the QRCodeCollection.
        /// </summary>
        ///
        /// <param name="ctsProduct">   The cts product to populate. </param>
        /// <returns>   True if success, False if failure. </returns>
        public bool PopulateProductQRCodeInfo2(object ctsProduct)
        {
            if (ctsProduct == null)
            {
                Log.LogErr("QRCodeCollection.PopulateProductQRCodeInfo requires a non-null \"CTS Product\" IMX Control");
                return false; // do not logNotice here, logged by caller
            }

            IMXFILESOURCECTRLLib.IImxFileSource2 qrCodeFileSrcXForm = null;
            try
            {
                IMXPRODUCTCTSCTRLLib.IImxProductCts4 cts = ctsProduct as IMXPRODUCTCTSCTRLLib.IImxProductCts4;
                if (cts == null)
                {
                    Log.LogErr("QRCodeCollection.PopulateProductQRCodeInfo cts product argument does not support the IImxProductCts4 interface");
                    return false; // do not logNotice here, logged by caller
                }

                // Do nothing if QRCodeCollection is empty
                if (mComplexProductAttributes.Count == 0)
                    return true;

                for (int i = 0; i < mComplexProductAttributes.Count; i++)
                {
                    QRCode QRCodeInfo = (QRCode)mComplexProductAttributes[i];

                    // Populate QRCode string into the CtsProduct
                    if (!string.IsNullOrEmpty(QRCodeInfo.Text) && !string.IsNullOrWhiteSpace(QRCodeInfo.Text))
                    {
                        qrCodeFileSrcXForm = new IMXFILESOURCECTRLLib.ImxFileSourceClass();
                        qrCodeFileSrcXForm.Filename = QRCodeInfo.QRCodeFileName;
                        qrCodeFileSrcXForm.UseStripMode = true;

                        if (QRCodeInfo.IndexOrName is Int32)
                        {
                            int nID = Convert.ToInt32(QRCodeInfo.IndexOrName);
                            cts.SetQRCodeImageInHoleById(nID, qrCodeFileSrcXForm.ControlName());
                        }
                        else if (QRCodeInfo.IndexOrName is string)
                        {
                            string holeName = QRCodeInfo.IndexOrName.ToString();
                            cts.SetQRCodeImageInHoleByName( holeName, qrCodeFileSrcXForm.ControlName());
                        }
                        else
                        {
                            Log.LogErr("QRCodeCollection.PopulateProductQRCodeInfo - QRCode's IndexOrName property must be a string or int");
                            return false;
                        }

                        System.Runtime.InteropServices.Marshal.FinalReleaseComObject(qrCodeFileSrcXForm);
                        qrCodeFileSrcXForm = null;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in QRCodeCollection.PopulateProductQRCodeInfo: {0}", ex.ToString());
                return false; // do not logNotice here, logged by caller
            } 
            finally
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(ctsProduct);
                if (qrCodeFileSrcXForm != null)
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(qrCodeFileSrcXForm);
            }
        }
    }
}
