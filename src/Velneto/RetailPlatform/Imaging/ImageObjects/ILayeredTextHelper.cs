using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary/>
	public interface ILayeredTextHelper
	{
		/// <summary/>
		double ConvertToTextSize(int fontSizeInPoints, double widthInInches, double heightInInches);
		/// <summary/>
		int ConvertToFontSizeInPoints(double textSize, double widthInInches, double heightInInches);
		/// <summary/>
		void SetTextAlignment(Roi regionI, LayeredTextHorizontalAlignment horizontalAlign, LayeredTextVerticalAlignment verticalAlign);
		/// <summary/>
		void SetTextAlignmentToJustification(Roi region);
	}
}
