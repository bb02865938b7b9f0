/*
 * Holds the string settings and product ID list that describe one panel, with no behavior of its
 * own.
 */
using System.Collections.Generic;

namespace Velneto.PM.WPF.Views.ProductsXL
{
	/// <summary>
	/// Panel Product Definition data class
	/// </summary>
	internal class PanelProductDefinition
	{
		public string ImageKey { get; set; }
		public string TextKey { get; set; }
		public string DescriptionKey { get; set; }
		public string PanelType { get; set; }
		public string Categories { get; set; }
		public string MediaTypes { get; set; }
		/// <summary>
		/// Starts as null until assigned, so callers should check it before use.
		/// </summary>
		public List<string> ProductIDs { get; set; }
	}
}
