using System;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Imaging.Common;
namespace Velneto.RetailPlatform.Imaging.ImageObjects {
	[Serializable]
	public class UserSuppliedTextInfo
	{
		public string Value { get; set; }
		public Roi NormalizedRoi { get; set; }	// nominally (0..1, 0..1)
		public Roi NonNormalizedRoi { get; set; }	// in terms of image dimensions (image could be any size)
		public ITextBox TextBox { get; set; }
	}
}
