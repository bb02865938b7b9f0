using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary/>
	public interface ITextBoxRois
	{
        /// <summary>outer rectangle of the texbox reservation if exists, otherwise Roi.Empty.IsNullObject() </summary>
		Roi OuterRoi { get; set; }

        /// <summary>inner margin of the texbox if exists, otherwise Roi.Empty.IsNullObject()</summary>
		Roi InnerRoi { get; set; }
	}
}
