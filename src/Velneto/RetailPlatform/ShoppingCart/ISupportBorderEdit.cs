/*
 * Exposes, hidden from COM, a call returning an image transform chain for one image hole, plus an
 * end call.
 */
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.ShoppingCart
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public interface ISupportBorderEdit
	{
		ITransform GetChainForBorderEdit(string colorSpace,
			ImageSize res,
			string editExclusions,
			int imageHoleIndex);
        void EndBorderEdit();
	}
}
