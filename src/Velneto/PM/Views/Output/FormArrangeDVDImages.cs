using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Output
{
	/// <summary>
	/// Form for arranging the images of a DVD.
	/// </summary>
	public class FormArrangeDVDImages : KioskFormBase
	{
		/// <summary>
		/// The form's controller.
		/// </summary>
		private IController MyController
		{
			get
			{
				return this.Controller as IController;
			}
		}

		/// <summary>
		/// Describes the interface that controllers for 
		/// <see cref="FormArrangeDVDImages"/> need
		/// to implement to be able to display this form.
		/// </summary>
		public interface IController
		{
			int NumberOfThumbnails{get;}
			int PageSize{set;}
			int ThumbnailSize{get;set;}
			int InitialDisplayImageIndex{get;}
			int PrintsOrdered{get;}
			int TotalSelectedImages{get;}
			int MaximumPrintCount{get;}

			void EnteringForm();
			void AllThumbnailsReady();
			void PageChanged(int newPageNumber);
			void NeedThumbnailImage(int index, int maxDimension);
			event ThumbNailReadyHandler ThumbnailReady;
			void RelocateMovieImage(int oldIndex, int newIndex);
			void HandleAction(int index);
			System.Collections.ArrayList CachedImageList{get;}
			string GetThumbnailID(int index);
			event System.EventHandler LeavingForm; 
			string DefaultProductID{get;}
		}
	}
}
