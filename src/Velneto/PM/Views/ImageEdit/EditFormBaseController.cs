using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.Views.ImageEdit
{
	public class EditFormBaseController : KioskFormController, Velneto.PM.GUIComponents.KpkFormBase.IController
	{
		// The edit screens (KpkFormBase) follow their controller's media detection while they show; the edit controllers
		// watch no device, so the event is not raised here.
		public event Velneto.PM.GUIComponents.KpkFormBase.MediaDetection MediaDetected;

		private ViewSettings _viewSettings;

		/// <summary>The settings of the view this controller runs (KpkFormBase.IController).</summary>
		public ViewSettings vs
		{
			set { _viewSettings = value; }
		}

		public EditFormBaseController(Navigator navigator)
			: base(navigator)
		{
		}

		/// <summary>
		/// Get the current image
		/// </summary>
		/// <returns></returns>
		[CLSCompliant(false)]
		public virtual IEditImage GetCurrentImage()
		{
			IEditImage img = (IEditImage)State["image-to-edit"];

			return img;
		}

		/// <summary>
		/// Get the current item
		/// </summary>
		/// <returns></returns>
		[CLSCompliant(false)]
		public virtual MIKEObjects.IProductItem GetCurrentItem()
		{
			MIKEObjects.IProductItem item = (MIKEObjects.IProductItem)State["item-to-edit"];
			return item;
		}

		// Make visible to retain "touched" attribute for MIKE
		protected void ApplyRotateToCurrentImage(int degreesCounterclockwise)
		{

			try
			{
				MIKEObjects.MIKE.RotateItem(GetCurrentItem(), degreesCounterclockwise, false);		
			}
			catch (Exception ex)
			{
				throw new Exception("EditFormBaseController:ApplyRotateToCurrentImage - exception call MIKE.RotateItem", ex);
			}
		}
	}
}
