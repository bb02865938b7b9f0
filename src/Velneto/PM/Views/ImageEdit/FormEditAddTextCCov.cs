/*
 * Defines a text-editing form that builds on the preview form and widens its controller contract.
 * The wider contract adds page previews, text layers, enable flags for each editing control,
 * suggested font and colour, and the text nodes on the current page. The form reaches this
 * contract through a private property that casts the base class's controller.
 */
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.PhotoBook;

namespace Velneto.PM.Views.ImageEdit
{
	public class FormEditAddTextCCov : FormEditAddTextWithPreview, IKioskViewTransition, ITextEditPanel
	{
	

		public FormEditAddTextCCov (ViewSettings viewSettings) : base (viewSettings)
		{
		}

		/// <summary>
		/// Declared with new, so it hides the base IController name, and any implementer must also
		/// provide every base interface member.
		/// </summary>
		public new interface IController : FormEditAddTextWithPreview.IController
		{
			ViewChange ShouldShowForm();
			int ActiveTextLayer { get; set; }
			Image BackgroundImage { get; set; }
			IPhotoBookPage GetMyPhotoBookPage();
			Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage Editor { get; set; }
			Velneto.RetailPlatform.Imaging.ImageObjects.ILayeredComposite LayeredComposite { get; set; }
			TextNodeContainer.TextAttributes CurrentTextHoleAttrs { get; }
			System.Drawing.Size PreviewSize { set; }
			event PagePreviewReadyHandler PagePreviewReady;
			void GetPreview();
			int CurrentLayer { get; set; }
			bool addingText { get; set; }
			Velneto.RetailPlatform.Imaging.Common.TextJustification Justification2 {get; set; }
			bool ColorEnabled { get; set; }
			bool FontEnabled { get; set; }
			bool AlignmentEnabled { get; set; }
			bool PositionEnabled { get; set; } 
			bool AddTextEnabled { get; set; }
			bool EditTextEnabled { get; set; }
			bool DeleteTextEnabled { get; set; }
			bool SizeUpEnabled { get; set; }
			bool SizeDownEnabled { get; set; }
			/// <summary>
			/// Nullable, so callers must handle the case where no region is returned.
			/// </summary>
			System.Drawing.RectangleF? LocationLimitModeRoi
			{
				get;
			}
			bool HasDefaultCaption();
			string GetDefaultCaption();

			string SuggestedTextFont { get; }

			double[] SuggestedTextColor
			{ get;
			}
			
			int CurrentTextNodeIndex{get;set;}
			System.Collections.Generic.List<string> CurrentPageTextNodeNames {get; set;}
			System.Collections.Generic.Dictionary<string,TextNodeContainer> CurrentPageTextNodes
			{get;set;}
			System.Collections.Generic.List<string> FontNameList{get;}
		}

		public delegate void PagePreviewReadyHandler(int page, IPhotoBookPage pageIfo);

	/// <summary>
	/// The as cast yields null when the assigned controller does not implement this wider
	/// interface.
	/// </summary>
	private FormEditAddTextCCov.IController MyController
		{
			get {return base.Controller as FormEditAddTextCCov.IController;}
		}

        /// <summary>
        /// Adds no cleanup of its own and only forwards to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

	}
}
