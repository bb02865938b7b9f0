using System;
using System.Collections;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.MIKEObjects
{
	[Serializable]
	public class ProductItem : IProductItem3, IProductItem2, IProductItem, IRecordEdit, IDisposable, ICheckpointObjectSupport, IAdditionalFilesForProduct
	{
		private ProductItemIdentifier _itemIdentifier;
		[NonSerialized]
		private Velneto.PM.Common.Session.ISession _session;
		private string _workflowName;
		private string _productID;
		private string _productDestination;
		private ArrayList _productInstanceIDRefs;
		private InputSourceIdentifier _inputSourceID;
		private Hashtable _clientData;
		private ProductEdits _productEdits;
		protected ArrayList _additionalFilesForProduct;
		private bool _disposed;
		private DateTime _timestamp = DateTime.Now;
		private DateTime _lastEditTime = DateTime.MinValue;
		private bool _itemIsValidForOutput = true;
		private object _lockObject = new object();

		// Constructor
		public ProductItem(InputSourceIdentifier InputSourceID,
			string WorkflowName,
			ProductEdits ProductItemRenderer,
			ProductItemIdentifier ItemIdentifier,
			Velneto.PM.Common.Session.ISession Session)
		{
			// member variables
			_inputSourceID = new InputSourceIdentifier(InputSourceID.SourceID);
			_workflowName = WorkflowName;
			_productEdits = ProductItemRenderer;
			_itemIdentifier = ItemIdentifier;

			_session = Session;

			_productInstanceIDRefs = new ArrayList();
			_additionalFilesForProduct = new ArrayList();
			_clientData = new Hashtable();

			// add the reference to this product in the input source object
			InputSource.AddProductItemID(Identifier);

			SetupForEditReports();
		}

		public void Dispose()
		{
			if (_disposed)
				return;

			if (_productInstanceIDRefs.Count > 0)
				MyLog.LogErr("ProductItem:Dispose() - Product instance ID references to this product item still exist");

			IInputSource inputSrc = InputSource;
			if (inputSrc != null)
			{
				// remove the reference to this product in the input source object
				inputSrc.RemoveProductItemID(Identifier);
			}
			_inputSourceID = null;

			DisconnectFromEditReports();

			IDisposable disposer = null;
			if (_productEdits != null)
			{
				disposer = _productEdits as IDisposable;
				if (disposer != null)
					disposer.Dispose();
				_productEdits = null;
			}
			if (_productInstanceIDRefs != null)
			{
				disposer = _productInstanceIDRefs as IDisposable;
				if (disposer != null)
					disposer.Dispose();
				_productInstanceIDRefs = null;
			}

			if (_clientData != null)
			{
				IDictionaryEnumerator ide = _clientData.GetEnumerator();
				while (ide.MoveNext())
				{
					disposer = ide.Value as IDisposable;
					if (disposer != null)
						disposer.Dispose();
				}
				_clientData.Clear();
				_clientData = null;
			}

			_additionalFilesForProduct.Clear();
			_additionalFilesForProduct = null;
			_disposed = true;
		}



		// IProductItem/PMProductItem virtual methods and/or properties
		#region interface implementations

		public ProductItemIdentifier Identifier
		{
			get { return _itemIdentifier; }
		}

		public Velneto.PM.Common.Session.ISession Session
		{
			get { return _session; }
		}

		public void AddProductRef(ProductInstanceIdentifier instanceID)
		{
			ProductItemReference itemRef = null;

			for (int count_n = 0; count_n < _productInstanceIDRefs.Count; count_n++)
			{
				if (instanceID.Equals(((ProductItemReference)_productInstanceIDRefs[count_n]).InstanceID))
				{
					itemRef = ((ProductItemReference)_productInstanceIDRefs[count_n]);
					break;
				}
			}

			if (itemRef == null)
			{
				itemRef = new ProductItemReference(new ProductInstanceIdentifier(instanceID.InstanceID));
				_productInstanceIDRefs.Add(itemRef);
			}

			itemRef.AddReference();
		}

		public void RemoveProductRef(ProductInstanceIdentifier instanceID)
		{
			ProductItemReference itemRef = null;

			for (int count_n = 0; count_n < _productInstanceIDRefs.Count; count_n++)
			{
				if (instanceID.Equals(((ProductItemReference)_productInstanceIDRefs[count_n]).InstanceID))
				{
					itemRef = ((ProductItemReference)_productInstanceIDRefs[count_n]);
					break;
				}
			}

			if (itemRef != null)
			{
				itemRef.RemoveReference();
				if (itemRef.References == 0)
				{
					int nIndex = _productInstanceIDRefs.IndexOf(itemRef);
					_productInstanceIDRefs.RemoveAt(nIndex);
				}
			}
		}

		public int NumberOfProductRefs(string productID)
		{
			bool checkProductID = false;
			if (productID != null && productID.Length > 0)
				checkProductID = true;

			int totCount = 0;

			for (int count_n = 0; count_n < _productInstanceIDRefs.Count; count_n++)
			{
				if (checkProductID)
				{
					IProductInstance product = GetProductInstanceFromID(((ProductItemReference)_productInstanceIDRefs[count_n]).InstanceID);
					if (product != null)
					{
						if (product.ProductID.Equals(productID))
							totCount += ((ProductItemReference)_productInstanceIDRefs[count_n]).References;
					}
				}
				else
					totCount += ((ProductItemReference)_productInstanceIDRefs[count_n]).References;
			}
			return totCount;
		}

		public IProductInstance[] ProductRefs
		{
			get
			{
				if (_productInstanceIDRefs == null)
					return null;

				IProductInstance[] products = new IProductInstance[_productInstanceIDRefs.Count];
				for (int count_n = 0; count_n < _productInstanceIDRefs.Count; count_n++)
				{
					products[count_n] = GetProductInstanceFromID(((ProductItemReference)_productInstanceIDRefs[count_n]).InstanceID);
				}
				return products;
			}
		}

		public string WorkflowName
		{
			get { return _workflowName; }
		}

		public long Timestamp
		{
			get { return _timestamp.Ticks; }
		}

		public long LastAppliedEditTimestamp
		{
			get { return _lastEditTime.Ticks; }
		}

		#endregion

		// IProductItem2.InputSourceID
		public InputSourceIdentifier InputSourceID
		{
			get
			{
				return new InputSourceIdentifier(_inputSourceID.SourceID);
			}
		}

		// IProductItem2.InputSource
		public IInputSource InputSource
		{
			get
			{
				if (_session == null)
					throw new Exception("ProductItem:InputSource - no session object to use to access the IInputSource object for an ID");

				IConvertIDToObject idToObject = null;
				IInputSource inSrc = null;
				try
				{
					idToObject = (IConvertIDToObject)_session.GetBusinessObject("mike");
				}
				catch (Exception ex)
				{
					throw new Exception("ProductItem:InputSource - exception accessing the IConvertIDToObject object from the session", ex);
				}
				inSrc = idToObject.ConvertInputSourceID(_inputSourceID);
				return inSrc;
			}
		}

		// IProductItem2.ProductID
		public string ProductID
		{
			get { return _productID; }
			set { _productID = value; }
		}

		// IProductItem2.ProductDestination
		public string ProductDestination
		{
			get { return _productDestination; }
			set { _productDestination = value; }
		}

		public virtual bool ProductResolutionOK
		{
			get
			{
				bool bResolutionOK = false;
				if (_itemIsValidForOutput)
				{
					ProductEdits editRenderer = ItemDataSupplier as ProductEdits;
					if (editRenderer != null)
					{
						bResolutionOK = ProductInfo.ResolutionOK(editRenderer, ProductID, ProductDestination, 0);
					}
					else
						bResolutionOK = true;
				}
				else
					bResolutionOK = false;

				return bResolutionOK;
			}
		}

		// public property that tells if the item is valid for output
		public bool ItemIsValidForOutput
		{
			get { return _itemIsValidForOutput; }
			set { _itemIsValidForOutput = value; }
		}

		public IProductItem CreateNewItem(string productID, string productDest, string workflowName, string[] clientSpecifiedEditsToRemove)
		{
			if (_session == null)
				throw new Exception("ProductItem:CreateNewItem - no session object to use to access the MIKE session object");

			IProductItem prodItem = null;
			try
			{
				MIKE mikeObj = (MIKE)_session.GetBusinessObject("mike");
				prodItem = mikeObj.CreateItem((IProductItem)this, InputSource, productID, productDest, workflowName, clientSpecifiedEditsToRemove);
			}
			catch (Exception ex)
			{
				throw new Exception("ProductItem:CreateNewItem - exception accessing the MIKE object from the session", ex);
			}
			return prodItem;
		}

		// IProductItem2.CreateNewItemWithImageEdits
		public IProductItem CreateNewItemWithImageEdits(string productID, string productDest, string workflowName, string[] clientSpecifiedEditsToRemove)
		{
			if (_session == null)
				throw new Exception("ProductItem:CreateNewItemWithImageEdits - no session object to use to access the MIKE session object");

			// get the ProductEdits object out of the supplier chain
			if (_productEdits == null)
				throw new Exception("ProductItem:CreateNewItemWithImageEdits - no ImageEdits object to use in creating the new ProductItem");

			ImageEdits imgEdits = _productEdits.Supplier as ImageEdits;
			if (imgEdits == null)
				throw new Exception("ProductItem:CreateNewItemWithImageEdits - supplier of data to the ProductEdits object for this class is not an ImageEdits object that can be used to create the new ProductItem");

			IProductItem prodItem = null;
			try
			{
				MIKE mikeObj = (MIKE)_session.GetBusinessObject("mike");
				prodItem = mikeObj.CreateItem(imgEdits, InputSource, productID, productDest, workflowName, clientSpecifiedEditsToRemove);
			}
			catch (Exception ex)
			{
				throw new Exception("ProductItem:CreateNewItemWithImageEdits - exception accessing the MIKE object from the session", ex);
			}
			return prodItem;
		}

		// IProductItem2.ItemDataSupplier property
		public IImageDataSupplier ItemDataSupplier
		{
			get
			{
				SetDefaultCrop(0);
				return _productEdits;
			}
		}

		// IProductItem.ItemDataSupplierNoForceDefaultCrop property
		public IImageDataSupplier ItemDataSupplierNoForceDefaultCrop
		{
			get
			{
				return _productEdits;
			}
		}

		// IProductItem3.GetItemDataSupplier()
		public IImageDataSupplier GetItemDataSupplier(int imageHoleIndex)
		{
			SetDefaultCrop(imageHoleIndex);
			return _productEdits;
		}

		// IProductItem2.RenderProductItem()
		public Velneto.RetailPlatform.Input.IRenderable RenderProductItem()
		{
			IRenderable rtnObject = null;
			if (_productEdits != null)
			{
				SetDefaultCrop(0);
				rtnObject = _productEdits;
			}

			return rtnObject;
		}

		// IProductItem2.RenderProductImage()
		public Velneto.RetailPlatform.Input.IRenderable RenderProductImage()
		{
			IRenderable rtnObject = null;
			if (_productEdits != null)
			{
				IImageDataSupplier inputToEdits = _productEdits.Supplier;
				if (inputToEdits != null && inputToEdits is IRenderable)
				{
					rtnObject = (IRenderable)inputToEdits;
				}
			}

			return rtnObject;
		}

		// applies the default crop for the product and print size
		public void SetDefaultCrop(int imageHoleIndex)
		{
			SetDefaultCrop(imageHoleIndex, true);
		}

		// applies the default crop for the product and print size
		public void SetDefaultCrop(int imageHoleIndex, bool bAllowPrintFullImage)
		{
			lock (_lockObject)
			{
				// if the default crop has not been applied and this product is just a place holder for now
				if (ProductEdits != null &&
					!ProductEdits.EditIsInChain(EditNames.CropName)
					&& !ProductEdits.EditIsInChain(EditNames.ProductInputCropName))
				{
					// select product/size not here yet so ignore resolution
					try
					{
						ProductInfo.ApplyDefaultCrop(ProductEdits, _productID, null, _productDestination, imageHoleIndex, false, bAllowPrintFullImage);
					}
					catch (Exception ex)
					{
						MyLog.LogErr("ProductItem:SetDefaultCrop - Could not compute default crop for product item using ProductInfo class.\n\n{0}", ex.ToString());
					}
				}
			}
		}

		// IProductItem2.ClientData
		public Hashtable ClientData
		{
			get { return _clientData; }
		}

		// creates the edit chain
		public void CreateProductEdits()
		{
			if (_productEdits == null && InputSource.Source is ImageSource)
			{
				ProdItemImageEdits imgEdits = new ProdItemImageEdits((ImageSource)InputSource.Source, _session);
				_productEdits = new ProdItemProductEdits(imgEdits, _session);
				SetupForEditReports();
			}
		}

		// IProductItem3.PrepareforCheckpoint method
		public void PrepareForCheckpoint()
		{
			// this is not necessary at this time because we don't need to do any NULLing out of objects from the objects that the Session has been holding as class members variables in a Hashtable
		}

		// IProductItem3.CheckpointRestoreSanityCheck
		public void CheckpointRestoreSanityCheck(Velneto.PM.Common.Session.ISession session)
		{
			// reset the ISession objects
			_session = session;
			if (_productEdits != null && _productEdits is ProdItemProductEdits)
			{
				ProdItemProductEdits prodItemEdits = _productEdits as ProdItemProductEdits;
				prodItemEdits.Session = _session;
				if (prodItemEdits.Supplier != null && prodItemEdits.Supplier is ProdItemImageEdits)
				{
					ProdItemImageEdits imgItemEdits = prodItemEdits.Supplier as ProdItemImageEdits;
					imgItemEdits.Session = _session;
				}
			}

			try
			{
				// after restore check that the input source was not purged from the product item
				IInputSource src = InputSource;
				if (src == null)
				{
					IInputSourceMgmt3 inputMgmtObj = (IInputSourceMgmt3)_session.GetBusinessObject("mike");
					if (inputMgmtObj.WasSourcePurged(_inputSourceID))
					{
						//copy list so we dont modify source array while deleting from it.
						ArrayList inSrcIds = new ArrayList();
						for (int count = 0; count < _productInstanceIDRefs.Count; count++)
							inSrcIds.Add(_productInstanceIDRefs[count]);

						//this should cause the instance to be released and removed and get the object off the retainer list
						for (int count = 0; count < inSrcIds.Count; count++)
							RemoveProductRef(((ProductItemReference)inSrcIds[count]).InstanceID);

						// we will handle the rest further up the Stack...just ID the thing to return
						throw new InvalidOperationException("ProductItem:CheckpointRestoreSanityCheck - input source was purged for item");
					}
					else
						throw new Exception("ProductItem:CheckpointRestoreSanityCheck - unable to access the input source associated with this class");
				}

				// make sure the input source still holds the reference to this product item
				bool addItemID = true;
				for (int index = 0; index < src.NumberOfProductItems; index++)
				{
					if (src[index].Equals(Identifier))
					{
						addItemID = false;
						break;
					}
				}
				if (addItemID)
					src.AddProductItemID(Identifier);

				if (_productEdits != null)
				{
					// set the ProductEdits object to the ImageEdits object, which was checkpointed correctly, but its embedded ISession object has to be set to the new instanciated ISession object
					ImageEdits imgEdits = _productEdits.Supplier as ImageEdits;
					if (imgEdits == null)
						throw new Exception("ProductItem:CheckpointRestoreSanityCheck - unable to access the ImageEdits object in the image chain associated with this class");
					// note that we must set the input source on its way up the image chain, because we must check the database for the edit chunks for this image, which may have changed if we are resuming work
					ImageSource imgSrc = src.Source as ImageSource;
					if (imgSrc == null)
						throw new Exception("ProductItem:CheckpointRestoreSanityCheck - the input source for this object is not an ImageSource object");
					imgEdits.SetSource(imgSrc, true);
				}
			}
			catch (InvalidOperationException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				throw new Exception("ProductItem:CheckpointRestoreSanityCheck - exception when doing the checkpoint restore sanity check", ex);
			}
		}

		protected ProductEdits ProductEdits
		{
			get { return _productEdits; }
		}

		protected LoggingHelper MyLog
		{
			get { return new LoggingHelper("ProductItem"); }
		}

		protected string Filename
		{
			get { return InputSource.Source.OriginalFileName; }
		}

		private void SetupForEditReports()
		{
			if (_productEdits == null)
				return;

			try
			{
				// hook this object up for change notifications from the ProductEdits and ImageEdits objects
				IReportEdit reportObj = _productEdits as IReportEdit;
				if (reportObj != null)
					reportObj.AddEditRecorder(this);
				reportObj = _productEdits.Supplier as IReportEdit;
				if (reportObj != null)
					reportObj.AddEditRecorder(this);
			}
			catch (Exception ex)
			{
				throw new Exception("ProductItem:SetupForEditReports - exception when adding this class to the IReportEdit objects", ex);
			}
		}

		private void DisconnectFromEditReports()
		{
			if (_productEdits == null)
				return;

			try
			{
				// unhook this object from change notifications of the ProductEdits and ImageEdits objects
				IReportEdit reportObj = _productEdits as IReportEdit;
				if (reportObj != null)
					reportObj.RemoveEditRecorder(this);
				reportObj = _productEdits.Supplier as IReportEdit;
				if (reportObj != null)
					reportObj.RemoveEditRecorder(this);
			}
			catch (Exception ex)
			{
				throw new Exception("ProductItem:DisconnectFromEditReports - exception when removing this class from the IReportEdit objects", ex);
			}
		}

		private IProductInstance GetProductInstanceFromID(ProductInstanceIdentifier InstanceID)
		{
			IConvertIDToObject idToObject = null;
			IProductInstance instance = null;
			try
			{
				idToObject = (IConvertIDToObject)_session.GetBusinessObject("mike");
				instance = idToObject.ConvertProductInstanceID(InstanceID);
			}
			catch (Exception ex)
			{
				throw new Exception("ProductItem:ProductRefs - exception thrown accessing a session object", ex);
			}
			return instance;
		}

		// edit reports
		public void RecordEdit(IEditImage editObj, string editName)
		{
			// set this object's time stamp
			_lastEditTime = DateTime.Now;
			ProductItemIdentifier itemID = this.Identifier;

			// for each of the product instances called the NotificationOfEdit() method
			for (int count = 0; count < _productInstanceIDRefs.Count; count++)
			{
				// get the ProductInstanceIdentifier
				ProductItemReference itemRef = (ProductItemReference)_productInstanceIDRefs[count];

				// get the IProductInstance object from the ID
				IProductInstance instance = GetProductInstanceFromID(itemRef.InstanceID);
				if (instance == null)
					throw new Exception("ProductItem:RecordEdit - unable to convert product instance ID = " + itemRef.InstanceID.ToString() + " to an object reference");

				// call the NotificationOfEdit method
				IEditNotification notifySink = instance as IEditNotification;
				if (notifySink != null)
					notifySink.NotificationOfEdit(editName, itemID);
			}
		}

		// additional files for product implementation
		public void AddAdditionalFileForProduct(string filePath)
		{
			// make sure the file is not already in the list, since the list should not allow duplicates
			if (_additionalFilesForProduct.Contains(filePath))
				throw new Exception("ProductInstance:AddAdditionalFileForProduct - the file " + filePath + " is already in the list of files for this product");

			_additionalFilesForProduct.Add(filePath);
		}

		// Routes the request to base function for now
		public void AddAdditionalFileForProduct(string filePath, bool addToExternalFileRef)
		{
			AddAdditionalFileForProduct(filePath);
		}

		public void RemoveAdditionalFileForProduct(string filePath)
		{
			// make sure the file is in the list, since the list should only contain files that will be removed
			if (!_additionalFilesForProduct.Contains(filePath))
				throw new Exception("ProductInstance:RemoveAdditionalFileForProduct - the file " + filePath + " is not in the list of files for this product");

			_additionalFilesForProduct.Remove(filePath);
		}

		public bool FileInAdditionalFilesList(string filePath)
		{
			return _additionalFilesForProduct.Contains(filePath);
		}

		public string[] GetAdditionalFilesForProduct()
		{
			return (string[])_additionalFilesForProduct.ToArray(typeof(string));
		}

		// Replacement for behavior in oversized ProductEdits object return from ItemDataDupplier, HasItemDataSupplier property indicates valid data can be found through \
		// that interface, IProductCompound input can be called to get at the edits to support front-end product movement via drag and drop
		public bool HasItemDataSupplier
		{
			get
			{
				if (_productEdits == null)
					return false;
				return true;
			}
		}

		// Property to support IProductItem3 members in the overloaded case of (already defaulted) compound class that wraps IProductItem to provide this interface
		// support directly to the front-end for product movement from one list to another (via drag / drop)
		public Velneto.RetailPlatform.Imaging.ImageObjects.IProductCompoundInput AsIProductCompoundInput
		{
			// Forced cast of internal ProductEdits object - this is less favorable than return type of ItemDataSuppler
			get
			{
				IProductCompoundInput rtnObj = null;
				if (_productEdits != null)
					rtnObj = _productEdits;

				return rtnObj;
			}
		}
	}
}
