using System;
using System.Collections;
using System.Collections.Generic;
using Velneto.RetailPlatform.ExternalInterfaceAgent;
using Velneto.RetailPlatform.PersistentDataStructures;

namespace Velneto.RetailPlatform.LifePics
{
	/// <summary>
	/// An order the LifePics agent exports: the customer's e-mail address and the ordered products, each with the
	/// picture files it uploads.
	/// </summary>
	[Serializable]
	public class LifePicsOrder : PersistentDataStructure, IOrderToExport
	{
		private readonly List<LifePicsProduct> m_products = new List<LifePicsProduct>();

		public DateTime OrderDateTime { get; set; }
		public uint Priority { get; set; }
		public string ExternalReferenceID { get; set; }
		public string VelnetoExportOrderId { get; set; }
		public object VelnetoOrderId { get; set; }

		public string CustomerEmailAddress { get; set; }

		public void AddProduct(LifePicsProduct product)
		{
			m_products.Add(product);
		}

		public IEnumerable ProductIEnumerable
		{
			get { return m_products; }
		}
	}

	/// <summary>A product of a LifePics order: the picture files it uploads and how many it orders.</summary>
	[Serializable]
	public class LifePicsProduct
	{
		public string[] UploadFilePaths { get; set; }
		public int Quantity { get; set; }
	}

	/// <summary>A print: its size (inches) and finish, which name the LifePics product (Print_HxW_Finish).</summary>
	[Serializable]
	public class LifePicsPrintProduct : LifePicsProduct
	{
		public float Height { get; set; }
		public float Width { get; set; }
		public string Finish { get; set; }
	}
}
