/*
 * Declares slideshow settings: a DVD inclusion flag, seconds per image, and a settable input cap
 * beside a read-only current count. It also holds IProductItem inputs, with a check before adding
 * one.
 */
using Velneto.PM.Common.Session;

namespace Velneto.PM.MIKEObjects {
	/// <summary>
	/// Summary description for ISlideshowSupport.
	/// </summary>
	public interface ISlideshowSupport {
		bool	IncludeSlideshowOnDVD { get; set; }
		int		SecondsToDisplayEachImageInSlideshow { get; set; }
		int		MaxInputsAllowedInSlideshow { get; set; }
		int		CurrentNumberOfSlideshowInputs { get; }
		IProductItem[] SlideshowInputs();
		bool	CanSlideshowInputBeAdded( IProductItem newSlideshowInput );
		void	AddSlideshowInput( IProductItem slideshowInputToAdd );
		void	RemoveSlideshowInput( IProductItem slideshowInputToRemove );
	}

}
