/*
 * Raised when a product input definition is missing or incomplete; keeps the product id and input
 * index.
 */
using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[ComVisible(false)]
	public class MissingProductInputException: Exception
	{
		#region Public methods

		/// <summary>
		/// For product id 7 and index 2, the message ends "(product id = 7) (input index =  2)",
		/// with two spaces before the 2.
		/// </summary>
		public MissingProductInputException(object productId, int inputIndex)
			:
			base(string.Format("Missing or incomplete product input definition (product id = {0}) (input index =  {1})", productId, inputIndex))
		{
			this.ProductId	= productId;
			this.InputIndex	= inputIndex;
		}

		#endregion

		#region Public properties

		public object ProductId  { get; set; }
		public Int32  InputIndex { get; set; }
		
		#endregion
	}
}
