using System;
using System.Collections;
using System.Text;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentServiceClient;

namespace Velneto.PM.MIKEObjects
{
	public class ProductInstanceFactory : IProductInstanceFactory, IDisposable
	{
		private const string PRODUCTTAGSLISTKEY = "AppObjectsSettings\\ProductInstanceFactory\\ProductTagsList";
		private const string FACTORYKEY = "AppObjectsSettings\\ProductInstanceFactory";

		private ProductInstanceIDGenerator _productInstanceIDGenerator;
		private Hashtable _productConfigData;
		private string _defaultProductName;
		protected LoggingHelper _eventLogger;

		public ProductInstanceFactory(int initialProductInstanceID)
		{
			_productInstanceIDGenerator = new ProductInstanceIDGenerator(initialProductInstanceID);
		}

		public void Dispose()
		{
			_productInstanceIDGenerator = null;
			if (_productConfigData != null)
			{
				IDictionaryEnumerator enumerator = _productConfigData.GetEnumerator();
				while (enumerator.MoveNext())
				{
					IDisposable disposable = enumerator.Value as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				_productConfigData.Clear();
				_productConfigData = null;
			}
		}

		public void Init(string data)
		{
			_productConfigData = new Hashtable();
			string[] productTags = Cfg.GetSubKeyNames(PRODUCTTAGSLISTKEY);
			foreach (string productTag in productTags)
			{
				string productPath = PRODUCTTAGSLISTKEY + "\\" + productTag;
				string productInstanceType = Cfg.GetString(productPath, "Product Instance Type");
				Cfg.GetString(productPath, "Product Image Tag");
				ProductInstanceConfigData configData = new ProductInstanceConfigData();
				configData.ProductInstanceTypeData = productInstanceType;
				configData.ProductConfigDataPath = productPath;
				_productConfigData[productTag] = configData;
			}
			_defaultProductName = Cfg.GetString(FACTORYKEY, "Default Product Name");
		}

		public IProductInstance New(string productID, string productDest, string mediaType, string workflowName, ISession Session, IContentInfo contentInfo) { return New(productID, null, productDest, mediaType, workflowName, Session, contentInfo); }

		public IProductInstance New(string productID, string productIDConfigLookupSuffix, string productDest, string mediaType, string workflowName, ISession Session, IContentInfo contentInfo)
		{
			ProductInstanceIdentifier newProdInstID = null;
			if (_productInstanceIDGenerator == null)
			{
				throw new Exception("ProductInstanceFactory:New - No class to use in computing a product Instance ID");
			}
			lock (_productInstanceIDGenerator)
			{
				newProdInstID = _productInstanceIDGenerator.ProductInstanceID;
			}
			return CreateProductInstance(productID, productIDConfigLookupSuffix, productDest, mediaType, workflowName, Session, newProdInstID, contentInfo);
		}

		/// <summary>
		/// Looks for the product name plus the lookup suffix in the configuration before looking for the product name only.
		/// </summary>
		/// <param name="productID"></param>
		/// <param name="productIDConfigLookupSuffix"></param>
		/// <param name="productDest"></param>
		/// <param name="mediaType"></param>
		/// <param name="workflowName"></param>
		/// <param name="Session"></param>
		/// <param name="ProductInstanceID"></param>
		/// <param name="contentInfo"></param>
		/// <returns></returns>
		private IProductInstance CreateProductInstance(string productID, string productIDConfigLookupSuffix, string productDest, string mediaType, string workflowName, ISession Session, ProductInstanceIdentifier ProductInstanceID, IContentInfo contentInfo)
		{
			ProductInstanceConfigData prodInstConfigData = null;

			StringBuilder productIDLookup = new StringBuilder(productID);
			if (!string.IsNullOrEmpty(productIDConfigLookupSuffix))
			{
				productIDLookup.Append(productIDConfigLookupSuffix);
			}

			if (_productConfigData[productIDLookup.ToString()] != null)
			{
				prodInstConfigData = (ProductInstanceConfigData)_productConfigData[productIDLookup.ToString()];
			}
			else if (_productConfigData[productID] != null)
			{
				// Found remember that this is the data we want to use
				prodInstConfigData = (ProductInstanceConfigData)_productConfigData[productID];
			}
			else
			{
				// Not found, use the default data - if there is some here
				prodInstConfigData = (ProductInstanceConfigData)_productConfigData[_defaultProductName];
			}

			// If still null return, nothing else we can do
			if (prodInstConfigData == null)
				return null;

			// Create the product instance
			object createdProdInstObj = null;
			try
			{
				if (contentInfo == null)
				{
					object[] args = new object[] { productID, productDest, mediaType, workflowName, Session, ProductInstanceID, prodInstConfigData.ProductConfigDataPath };
					Type prodInstType = Type.GetType(prodInstConfigData.ProductInstanceTypeData);

				    createdProdInstObj = Activator.CreateInstance(prodInstType, args);
				}
				else
				{
					object[] args = new object[] { productID, productDest, mediaType, workflowName, Session, ProductInstanceID, prodInstConfigData.ProductConfigDataPath, contentInfo };
					Type prodInstType = Type.GetType(prodInstConfigData.ProductInstanceTypeData);
				    createdProdInstObj = Activator.CreateInstance(prodInstType, args);
				}
			}
			catch (Exception excp)
			{
				EventLogger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Could not create product instance object, exception = " + excp.ToString());
				createdProdInstObj = null;
			}
			return (IProductInstance)createdProdInstObj;
		}

		protected virtual LoggingHelper EventLogger
		{
			get
			{
				if (_eventLogger == null)
				{
					_eventLogger = new LoggingHelper("ProductInstanceFactory");
				}
				return _eventLogger;
			}
		}

		/// <summary>
		/// This inner class is separated out to allow communication over the remoting boundary without pulling along the factory object data storage.  This is necessary since the factory holds on to a fairly heavyweight set of configuration information that should not be perpetuated across the remoting boundary to every server that happens to use this class.
		/// </summary>
		internal class ProductInstanceIDGenerator
		{
			private int _currentProductInstanceID;

			public ProductInstanceIDGenerator(int initialProductInstanceID)
			{
				_currentProductInstanceID = initialProductInstanceID;
			}

			public ProductInstanceIdentifier ProductInstanceID
			{
				get
				{
					return new ProductInstanceIdentifier(++_currentProductInstanceID);
				}
			}
		}

		/// <summary>
		/// This inner class is used to hold per product type configuration information
		/// </summary>
		internal class ProductInstanceConfigData
		{
			private string _productInstanceTypeData;
			private string _productConfigPath;

			public ProductInstanceConfigData()
			{
			}
			public string ProductInstanceTypeData
			{
				get { return _productInstanceTypeData; }
				set { _productInstanceTypeData = value; }
			}

			public string ProductConfigDataPath
			{
				get { return _productConfigPath; }
				set { _productConfigPath = value; }
			}
		}
	}
}
