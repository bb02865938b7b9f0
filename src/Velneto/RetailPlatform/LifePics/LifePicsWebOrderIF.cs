/*
 * Sends one order through three steps that share state and must run in order. GetCustomerNumber
 * stores the customer id, UploadFile is called once per picture file and records the service's
 * image id for that path, and SubmitOrder then builds the cart from those ids and submits the
 * order. Every service answer goes through Call, which turns a WebException or an error answer
 * into an EIAException and logs the answer's XML.
 */
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ExternalInterfaceAgent;

namespace Velneto.RetailPlatform.LifePics
{
	/// <summary>
	/// Sends an order to LifePics in a session: the customer number of the configured customer account
	/// (RPLifePicsAgent CustomerEmailAddress), the order's picture files, the cart (each picture with the LifePics
	/// product number of its product, from the dealer product list) and the order itself.
	/// </summary>
	public class LifePicsWebOrderIF : LifePicsCommunicationMgr
	{
		private readonly LifePicsDealerProductListIF m_productListIF;
		private readonly Dictionary<string, string> m_imageIds = new Dictionary<string, string>();
		private string m_customerId;

		public LifePicsWebOrderIF(LifePicsDealerProductListIF productListIF)
		{
			m_productListIF = productListIF;
		}

		public void GetCustomerNumber()
		{
			string email = Cfg.GetString("\\RPLifePicsAgent\\", "CustomerEmailAddress", "");
			// The anonymous delegate captures email, so the service request runs inside Call's
			// error handling.
			XmlNode rootElem = Call("GetCustomerNumber", delegate { return s_secureWS.GetCustomerNumber(m_sessionId, email, "true"); });
			m_customerId = Field(rootElem, "CustomerID");
		}

		public void UploadFile(string filePath)
		{
			byte[] file = File.ReadAllBytes(filePath);
			XmlNode rootElem = Call("UploadFile", delegate { return s_WS.UploadFile(m_sessionId, m_customerId, file, file.Length.ToString(), Path.GetFileName(filePath)); });
			// Keyed by the exact path string, so SubmitOrder finds an image only when it is given
			// the same path; uploading the same path again replaces its id.
			m_imageIds[filePath] = Field(rootElem, "ImageID");
		}

		public void SubmitOrder(LifePicsOrder order)
		{
			StringBuilder images = new StringBuilder("<Images>");
			foreach (LifePicsProduct product in order.ProductIEnumerable)
			{
				// Only the first product code is used, for every file of the product.
				string productNumber = m_productListIF.GetProductCode(product)[0];
				foreach (string filePath in product.UploadFilePaths)
				{
					// A file path that was never uploaded has no entry here, and the indexer
					// throws KeyNotFoundException. Values are escaped because the cart is built as
					// raw XML text. Each image carries the whole product quantity; a product with
					// 2 files and quantity 3 adds two Image entries, each with quantity 3.
					images.Append("<Image><ImageID>").Append(SecurityElement.Escape(m_imageIds[filePath]))
						.Append("</ImageID><ProductNumber>").Append(SecurityElement.Escape(productNumber))
						.Append("</ProductNumber><Quantity>").Append(product.Quantity).Append("</Quantity></Image>");
				}
			}
			images.Append("</Images>");
			Call("AddToCart", delegate { return s_secureWS.AddToCart(m_sessionId, m_customerId, images.ToString()); });

			string orderXml = "<Order><CustomerID>" + SecurityElement.Escape(m_customerId) + "</CustomerID><PartnerOrderID>" +
				SecurityElement.Escape(order.VelnetoExportOrderId) + "</PartnerOrderID></Order>";
			XmlNode rootElem = Call("SubmitOrder", delegate { return s_secureWS.SubmitOrder(m_sessionId, orderXml, "false"); });
			// The service's order id is written back onto the order as its external reference.
			order.ExternalReferenceID = Field(rootElem, "OrderID");
		}

		private delegate XmlNode WebCall();

		// a call of the service: a lost connection and an error answer become the agent's errors
		private static XmlNode Call(string name, WebCall call)
		{
			XmlNode rootElem;
			try
			{
				rootElem = call();
			}
			catch (System.Net.WebException e)
			{
				throw new EIAException(EIAError.c_CommunictationLinkDown, name + " Failed!", e);
			}
			LifePicsWebServicesErrors.CheckForErrors(rootElem);
			Logger.S_LogXmlInfo(XmlNodeConverter.XmlNodeToString(rootElem, 0).ToString());
			return rootElem;
		}

		private static string Field(XmlNode rootElem, string name)
		{
			// The indexer returns the first child element with this name, or null.
			XmlNode field = rootElem[name];
			if (field == null)
			{
				throw new EIAException(EIAError.c_UnknownLifePicsError, "Invalid XML (" + name + ") returned from LifePics!");
			}
			return field.InnerText;
		}
	}
}
