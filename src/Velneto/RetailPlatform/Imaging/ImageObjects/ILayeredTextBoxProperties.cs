using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary/>
	public interface ILayeredTextBoxProperties : IBaseLayeredText
	{
		/// <summary/>
		float? FontPointSize { get; set; }

        /// <summary>
        /// The returned value is the renderer's best guess at what the font size should be,
        /// so it should have the exact fonts to be used.
        /// </summary>
        /// <returns>The result, if not Null, is how big the text should be for the requirements to
        /// fit in the text box, using just the size of the font.  We do not want the solution to
        /// depend on line wrapping to squeeze out the text as opposed to just using the nomial
        /// requested text size, so we return a size which will fit into the text box without
        /// any line wrapping.
        /// 
        /// Check if the fontPointSizeBestFit property is Null before using this, renderer may not 
        /// know otherwise.
        /// 
        /// There is no guarantee that if the renderer were to use the the text box margins to
        /// fine tune the text alignment and spacing, that the same font size will be
        /// chosen. 
        /// </returns>
        float? FontPointSizeBestFit { get; }

		/// <summary/>
		float? FontPointSizeMax { get; set; }

		/// <summary/>
		float? FontPointSizeMin { get; set; }

		/// <summary/>
		bool IsMovable { get; set; }

		/// <summary/>
		bool IsSizeable { get; set; }

		/// <summary/>
		bool IsRotatable { get; set; }
			
		/// <summary/>
		bool Visible { get; set; }

        /// <summary>
        /// Controls text word-wrapping.
        /// </summary>
        bool WordWrap { get; set; }          
	}
}
