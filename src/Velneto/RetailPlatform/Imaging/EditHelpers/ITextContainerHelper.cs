using System.Drawing;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
	/// <summary>
	/// Summary description for ITextContainerHelper
	/// </summary>
	public interface ITextContainerHelper
	{
		#region 2.1 C_TextHoleHelpers

		/// <summary>
		/// The image width in inches.
		/// </summary>
		double ImageWidth
		{
			get;
			set;
		}
		
		/// <summary>
		/// The image height in inches. 
		/// </summary>
		double ImageHeight
		{
			get;
			set;
		}

		/// <summary>
		/// The language to be used (some fonts don't have full repertoires).
		/// </summary>
		string CurrentLanguage
		{
			get;
			set;
		}

		int Count
		{
			get;			
		}

		int CurrPOTIndex
		{	
			get;
			set;			
		}
		
		void AddPOT();
		void RemovePOT();

		string Caption
		{
			get;
			set;
		}

		Common.Roi RegionOfInterest
		{
			get;
			set;
		}
					
		#region variable controls

		#region 1 Font name
		string FontName
		{
			get;
			set;
		}

		int FontNameIndex
		{
			get;
			set;
		}

		int MaxFontNameIndex
		{
			get;
		}

		/// <summary>
		/// returns the font families (not names) for the installed fonts.
		/// </summary>
		string[] FontNameValues
		{
			get;
		}
		#endregion

		#region 2 Text color
		Color TextColor
		{
			get;
			set;
		}

		int TextColorIndex
		{
			get;
			set;
		}

		int MaxTextColorIndex
		{
			get;
		}

		Color[] TextColorValues
		{
			get;
		}
		#endregion

		#region 3 rotation

		Orientation Orientation
		{
			get;
			set;
		}
		#endregion

		#region 4 justification

		int Justification
		{
			get;
			set;
		}


		#endregion

		#endregion

		/// <summary>
		/// The ratio of the hole's width to height in inches.
		/// </summary>
		double AspectRatio
		{
			get;
		}

		/// <summary>
		/// Calculates the width for the specified height based on product-specific aspect ratio.
		/// The result is expressed in inches.
		/// </summary>
		/// <param name="normalizedHeight">The known height in inches.</param>
		/// <returns>The calculated width in inches.</returns>
		double CalculateWidth(double normalizedHeight);

		/// <summary>
		/// Calculates the height for the specified width based on product-specific aspect ratio.
		/// The result is expressed in inches.
		/// </summary>
		/// <param name="normalizedWidth">The known width in inches</param>
		/// <returns>The calculated height in inches.</returns>
		double CalculateHeight(double normalizedWidth);

		Bitmap GenerateImageOfText(int potIndex, int bitmapWidth);

		#endregion
	}
}
