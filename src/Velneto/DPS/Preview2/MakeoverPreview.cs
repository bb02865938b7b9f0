using System;
using System.Windows.Forms;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.DPS.Preview2
{
	public partial class MakeoverPreview : FormPreviewBase2withSpinControls, IKioskViewTransition, IKioskViewTransition3
	{
		LoggingHelper _log;
		private System.ComponentModel.IContainer components;
		public MakeoverPreview(ViewSettings viewSettings) : base(viewSettings)
		{
			m_task = DPSTask.makeover;
			InitializeComponent();

			_log = new LoggingHelper("MakeoverPreview");
		}

		#region IKioskViewTransition Interface
		// The IKioskViewTransition interface allows you to 
		// specify methods to be called when the view becomes or is no longer
		// the current view.

		protected MakeoverPreview.IMakeoverPreview MyController
		{
			get{ return Controller as MakeoverPreview.IMakeoverPreview;}
		}

		public void KioskViewActivated()
		{
			MyController.View = TNView.TNView20;
			EnteringForm();
			RefreshForm();
			
			RefreshProductSummary();
		}

		public void KioskViewRemoved()
		{
			ExitingForm();
		}

		#endregion IKioskViewTransition Interface

		#region Form Refresh
		protected override void RefreshForm()
		{
			base.RefreshForm ();
		}

		#endregion Form Refresh

		#region cleanup
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// MakeoverPreview
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Name = "MakeoverPreview";
			this.Text = "MakeoverPreview";
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
	class MakeoverPreviewController : FormPreviewBase2withSpinControlsController, MakeoverPreview.IMakeoverPreview
	{
		LoggingHelper _log;
		public MakeoverPreviewController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator):base(navigator)
		{
			_log = new LoggingHelper("MakeoverPreviewController");
		}

		#region Overridden Methods
		public override bool GetSelectable(int index)
		{
			return true;
		}

		public override bool EnableAccept
		{
			get
			{
				//DCP Bug #2591 - If there are "subspecs", then the parent cannot be accepted because any changes to the sub specs do not affect the quantity of the parent product
				if(_toplevelproducts!=null && _products != _toplevelproducts)
					return false;

				return base.EnableAccept;	
			}
		}
		public override bool EnableReject
		{
			get
			{
				//DCP Bug #15692 - If there are "subspecs", then the parent cannot be rejected for the same reason is in EnableAccept
				if(_toplevelproducts!=null && _products != _toplevelproducts)
					return false;

				return base.EnableReject;
			}
		}
		protected override bool QuantityUpdateable(int index)
		{
			if(_products[index]._multipartpagenum != 0)
				return true;
			else
				return base.QuantityUpdateable (index);
		}
		protected override int GetMaxQuantityForProduct(int index)
		{
			return _products[index]._maxmakeoverqty;
		}
		public override void EnteringForm()
		{
			try
			{
				//Make Over preview is responsible for pulling stuff out of the state.	
				if(State.Contains("Makeover_product_list"))
				{
					//Now grab the list of product image lists
					System.Collections.Generic.List< System.Collections.Generic.List<PreviewProductImage> > product_list = State["Makeover_product_list"] as System.Collections.Generic.List< System.Collections.Generic.List<PreviewProductImage> >;
					if(product_list==null)
						throw new Exception("Makeover Product List Cast Failed");

					//Get out the key into the list for the parent panorama they clicked on..
					if(State.Contains("Makeover_preview_product"))
					{
						int key = (int)State["Makeover_preview_product"];
						//Take our working copy from the list with that key.
						_products=new System.Collections.Generic.List<PreviewProductImage>();
						System.Collections.Generic.List<PreviewProductImage> product_images = product_list[key];
						if(product_images!=null)
						{
							//Check for subspecs!
							foreach(PreviewProductImage ppi in product_images)
							{
								if(ppi._multipartpagenum == 0 || ppi._multipartpagenum == -1)
								{
									_products.Add(ppi);
								}
								else 
								{
									//Add the subspecs instead of the parent
									foreach(PreviewProductImage subppi in ppi._subspecs)
									{
										_products.Add(subppi);
									}
								}
							}
						}
					}
				}
				if(_products==null)
					throw new Exception("Makeover Product Key Cast Failed");

				for(int i=0;i<_products.Count;++i)
				{
					//Deselect them, and reject the ones not previewed yet
					_products[i]._selected=false;
					if(!_products[i]._previewed)
					{
						//DCP bug #17229
						_products[i]._accepted = false;
					}
				}

			}
			catch(Exception e)
			{
				_log.LogErr("Exception caught entering form. " + e.Message + e.StackTrace);
			}
		}

		protected override void LeavingForm()
		{
			base.LeavingForm();

			//Once the form has been quit, do not allow modifications to the
			//_previewed_products_accepted_hastable variable, which will be used by Review Products
			if(!State.Contains("Dont_modify_preview_hastable"))
				State.Add("Dont_modify_preview_hastable", true);
		}
		public override string FormTitle
		{
			get{return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetMetricOrEnglishKey((State["Makeover_preview_product"]).ToString());}
		}
		public override bool EnableCMYDK(int index)
		{
			if(index<0 || index >= _products.Count)
			{
				_log.LogErr("Invalid index in EnableCMYDK(): " + index);
				return false;
			}
			return _products[index]._editable;
		}
		public override System.Collections.Generic.List<FormPreviewBase2.OrderSummaryEntry> OrderSummary
		{
			get
			{
				System.Collections.Generic.List<FormPreviewBase2.OrderSummaryEntry> summaryList = new System.Collections.Generic.List<FormPreviewBase2.OrderSummaryEntry>();

				foreach(PreviewProductImage ppi in _products)
				{
					bool matchfound=false;

					for(int i = 0; i < summaryList.Count  ; i++)
					{
						FormPreviewBase2.OrderSummaryEntry ose = summaryList[i];

						if(ose != null)
						{
							if(ose._displayName==ppi._productName)
							{
								if(ppi._accepted)
									ose._qty+=ppi._currentqty;
								matchfound = true;
								break;
							}
						}						
					}

					if(!matchfound)
					{
						if(ppi._accepted)
							summaryList.Add(new FormPreviewBase2.OrderSummaryEntry(ppi._productName,ppi._currentqty,0));
						else
							summaryList.Add(new FormPreviewBase2.OrderSummaryEntry(ppi._productName,0,0));
					}
				}
				return summaryList;
			}
		}

		/// <summary>
		/// Determine if it is OK to save
		/// </summary>
		public override bool EnableSaveButton
		{
			get
			{
				bool ret = false;
				for(Int32 i = 0;i<_products.Count;++i)
				{
					if(_products[i]._accepted && _products[i]._currentqty > 0)
					{
						ret=true;
						break;
					}
					else ret=false;
				}

				return ret;
			}
		}

		public override void SaveClicked()
		{
			//We mark them as "previewed" so that they are only seen one time...and we
			//save off edits because they should show up in RPO!
			for(Int32 i = 0;i<_products.Count;++i)
			{
				_products[i]._previewed=true;
				_products[i].SaveEdits();
			}
			base.SaveClicked ();
			this.Navigate("continue");
		}

		public override void CancelClicked()
		{
			for(Int32 i = 0;i<_products.Count;++i)
			{
				//We mark them as "accepted" so that they are seen when go back to Review Products
				if(!_products[i]._previewed)
				{
					_products[i]._accepted=true;
				}
				_products[i].ResetEdits();
				foreach(PreviewProductImage sub_ppi in _products[i]._subspecs)
				{
					sub_ppi.ResetEdits();
				}
			}
			base.CancelClicked ();
			this.Navigate("cancel");
		}
		#endregion Overridden Methods
	}
}
