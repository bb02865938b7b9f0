using System;
using System.Runtime.InteropServices;
using System.Xml;

using System.Collections;
using System.Collections.Specialized;
using Velneto.RetailPlatform.ExternalInterfaceAgent;

using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.LifePics
{
	public class LifePicsDealerProductListIF : LifePicsCommunicationMgr
	{
		private HybridDictionary	m_productMap;
		private Object				m_productMapLock;
		private DateTime			m_nextUpdateTime;

		public LifePicsDealerProductListIF ()
		{
			m_productMap		= new HybridDictionary (true);
			m_productMapLock	= new Object ();
			m_nextUpdateTime	= DateTime.Now.AddMinutes (-1);
		}

		public String[] GetProductCode (LifePicsProduct product)
		{
			// Get the hight/width
			if (product is LifePicsPrintProduct)
			{
				LifePicsPrintProduct thePrintProduct = product as LifePicsPrintProduct;
				float height = thePrintProduct.Height;
				float width  = thePrintProduct.Width;

				// Swap height & width if portrait
				if (thePrintProduct.Height > thePrintProduct.Width)
				{
					height = thePrintProduct.Width;
					width  = thePrintProduct.Height;
				}

				// Convert to strings
				String strHeight = Convert.ToString (height);
				String strWidth  = Convert.ToString (width);

				String productLookup = "Print_" + strHeight + "x" + strWidth + "_" + thePrintProduct.Finish.ToString ();

				// Check if the product exists in our map
				String[] result;
				lock (m_productMapLock)
				{
					result = (String[])m_productMap[productLookup];
				}

				if (result == null)
				{
					throw new EIAException (EIAError.e_unknown, "Product lookup failed for '"+
						productLookup+ "'");
				}
				else
				{
					return result;
				}
			}
			else
			{
				throw new EIAException (EIAError.e_unknown, "Invalid LifePics Product Structure Type='"+product.ToString ()+"'");
			}
		}


		public void UpdateProductMap ()
		{
			lock (m_productMapLock)
			{
				if (DateTime.Now > m_nextUpdateTime)
				{
					// Create a session
					BeginTheSession ();

					// Get the product list
					XmlNode dealerProductXML =
						s_secureWS.GetDealerProductList (m_sessionId, LifePicsConfigData.PartnerId);
					LifePicsWebServicesErrors.CheckForErrors (dealerProductXML);
					Logger.S_LogXmlInfo (XmlNodeConverter.XmlNodeToString (dealerProductXML, 0).ToString ());


					// Create a new hash map
					HybridDictionary newProductMap = new HybridDictionary (true);

					// Iterate through the children of the product list
					XmlNodeList productList = dealerProductXML.ChildNodes;
					foreach (XmlNode product in productList)
					{
						// We want to configure received products
						if (product.Name == "Product")
						{
							// Get the product code
							XmlNode productCode = product["PartnerProductCode"];

							// Put only valid product codes into our table
							if (productCode != null && productCode.InnerText != "")
							{
								try
								{
									String[] desc = new String[2];
									desc[0] = product["ProductNumber"].InnerText;
									desc[1] = product["Description"].InnerText;

									// Update our product map
									newProductMap.Add (productCode.InnerText, desc);
								}
								catch (Exception ex)
								{
									throw new EIAException (EIAError.e_unknown,
										"Invalid XML (ProductNumber) returned from LifePics!", ex);
								}
							}
						}
					}

					// Set the next update time
					m_nextUpdateTime = DateTime.Now + LifePicsConfigData.ProductUpdateTimeSpan;

					// Copy over our product map
					m_productMap = newProductMap;

					// Done with session
					EndSession ();

					// Log out productId's -> ProductNumber's
					foreach (DictionaryEntry entry in newProductMap)
					{
						String[] desc = (String[])entry.Value;
						Logger.S_LogInfo (entry.Key.ToString () + " -> " + desc[0] + " -> " + desc[1],
							false);
					}
				}
			}
		}
	}
}
