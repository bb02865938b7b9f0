/*
 * Declares, nested in FormCanvasPreviewWrapChoice, the contract between a canvas wrap preview form
 * and its controller: print and frame sizes, wrap style and region, the bitmaps to show, which
 * buttons appear, click callbacks, and quantity, pricing and totals. Only the interface is
 * defined, with no behaviour.
 */
using System.Windows;
using System.Drawing;
using System.Windows.Forms;

using Velneto.PM.AppObjects;
using Velneto.PM.Common;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.Views.OnlineHelp;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.Views.Preview
{
	public class FormCanvasPreviewWrapChoice
	{
		public interface IController
		{
			/// <summary>
			/// System.Windows.Size is written out in full because System.Drawing, imported for
			/// Bitmap, has its own Size, so the bare name would be ambiguous.
			/// </summary>
			System.Windows.Size PrintSize { get; set; }
			System.Windows.Size FrameSize { get; set; }
			CanvasWrapCropEditor.WrapStyles WrapStyle { get; set; }

			/// <summary>
			/// Rect resolves to System.Windows.Rect, as System.Drawing has no type of that name.
			/// </summary>
			Rect Roi { get; set; }

			Bitmap SubjectBitmap { get; }
			Bitmap OverlayBitmap { get; }
			Bitmap ProductOverlayBitmap { get; }

			bool ShowRotateButton { get; }

			System.Collections.Generic.List<object> WrapStyleChoices { get; }
			/// <summary>
			/// The selection is read and written as a string id, while WrapStyleChoices is
			/// read-only.
			/// </summary>
			string SelectedWrapStyleId { get; set; }
			void EnteringForm ();
			void LeavingForm ();
			bool ChangesMade { get; }
			int CopiesIncrement { get; }
			void CropButtonClicked ();
			void EditButtonClicked ();
			void EnhanceButtonClicked ();
			void TextButtonClicked ();
			string GetEnhancementText { get; }
			string GetProductInfo ();
			int GetProductQuantity ();
			int MaximumPrintCount { get; }
			int MinimumPrintCount { get; }
			string OrderTotal { get; }
			/// <summary>
			/// Shared object which determines pricing for the order.
			/// </summary>
			PricingHelper PricingHelper { get; }
			int PrintsOrdered { get; }
			string ProductID { get; }
			string QuantityLabelDatabaseKey { get; }
			void RefreshCartTotals ();
			/// <summary>
			/// The interface sets no bounds on n, though MinimumPrintCount and MaximumPrintCount
			/// sit beside it.
			/// </summary>
			void SetProductQuantity (int n);
			bool ShowEnhancementButton { get; }
			bool ShowMoreEditsButton { get; }
			bool ShowOrderTotal { get; }
			bool ShowZoomCropButton { get; }
			bool ShowAddTextButton { get; }
		}
	}
}
