using System ;
using System.Drawing ;
using System.Drawing.Imaging ;
using System.ComponentModel ;
using System.Windows.Forms ;
using Microsoft.ApplicationBlocks.UIProcess ;
using Velneto.RetailPlatform.Imaging.ImageObjects ;
using Velneto.RetailPlatform.Imaging.Common ;
using Velneto.RetailPlatform.Imaging.Transforms ;
using Velneto.RetailPlatform.Gui.WinForm ;
using Velneto.PM.MIKEObjects ;
using Velneto.PM.AppObjects ;
using Velneto.PM.GUIComponents ;
using Velneto.RetailPlatform.Media ;
using Velneto.RetailPlatform.BusinessObjects ;

namespace Velneto.PM.Views.Preview
{
[System.CLSCompliant(false)]
public class FormReviewOrderItems : FormBatchSelectTN20
{
	private Container components = null;
	private bool _QtyChanged ;
	private int conversionFactor = 100;
    private bool _thumbsSelectable = true;

	public FormReviewOrderItems(ViewSettings viewSettings) : base(viewSettings)
	{
		InitializeComponent();
		HideBaseFields() ;
	}

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(components != null)
				components.Dispose();
		}
		base.Dispose( disposing );
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.Size = new System.Drawing.Size(300, 300);
		this.Text = "FormReviewOrderItems";
		this.Name = "FormReviewOrderItems" ;
	}
	
	protected virtual void HideBaseFields()
	{
		subButtonPlatform.Visible = false ;
		buttonSelectAll.Visible = false ;
		buttonDeselectAll.Visible = false ;
		changeLayoutButton.Visible = false ;
		buttonDoublePrints.Visible = false ;
		fav1Label.Visible = false ;
		favEnlarge2Button.Visible = false ;
		buttonChangeView1.Visible = false ;
		favEnlarge1Button.Visible = false ;
		labelSelectAll.Visible = false ;
		labelDeselectAll.Visible = false ;
		labelChangeLayout.Visible = false ;
		labelDoublePrints.Visible = false ;
		orderFields.PrintsOrderedVisible = false ; 
		orderFields.TotalPicturesVisible = false ;
	}

	public override string ActionTextKey
	{
		get
		{
			return "Common.Continue" ;
		}
	}

	#region IKioskForm Members

	public override void KioskViewActivated()
	{
		base.KioskViewActivated ();
	
		_QtyChanged = false ;
 
		if (Velneto.PM.AppObjects.PricingHelper.Currency.Equals ("units")) 
			conversionFactor = 1 ;

		orderFields.PrintsOrderedVisible = MyController.ShowYellowCard;
		orderFields.TotalPicturesVisible = MyController.ShowYellowCard ;
		UpdateYellowCard() ;
		MyController.RefreshCartTotals() ;

        _thumbsSelectable = true;
        try
        {
            if (MyController.getState().Contains("FormReviewOrderItems.NoSelectThumbs"))
            {
                _thumbsSelectable = false;
            }
        }
        catch (Exception)
        { 
        }
    }

	#endregion

	public override bool HandleStartOver()
	{
		base.HandlePrevious() ;
		return true;
	}

	protected override bool VerifyPrevious()
	{
		if (_QtyChanged)
			return base.VerifyPrevious() ;

		// no changes. just go back.
		LeavingForm();
		return true ;
	}

	protected override int MaximumImageDimension
	{
		get
		{
			return (100);
		}
	}

	protected override bool ExpandedTouchZeroesQuantity
	{
		get
		{
			return false;
		}
	}

	protected override void InitializeImageCell(IBatchSelectionImageCell3 cell, int index)
	{
		TN20ImageCell c = (TN20ImageCell) cell;
		c.ProductLabelFontCat = TextCategory.ReviewOrderTinyBlackFont;
		c.EditsButtonDatabaseKey = "TN6ImageCell.EditsEnlargements";
		c.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground" + (index + 1);
		c.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnselectedIcon";
		c.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
		c.WarningGlyphDatabaseKey = "TN6ImageCell.WarningGlyph";
		c.EditsButtonVisible = false;
		c.Name = ("imageCell" + index);
	}

	protected override bool EnableChangeViewButton(int viewNumber)
	{
		return false;
	}

	protected override bool ShowDoublePrintsButton()
	{
		return false;
	}

	public override void HandleAction()
	{
		// can't have no items to print.  require at least 1
		int total = 0;
		for(int i = 0; i < MyController.Count; i++)
			total += MyController.GetThumbnailQuantity(i);

		if(total == 0)
		{
			ShowNoItemsWarning() ;
		} 
		else 
		{
			LeavingForm();
			MyController.HandleAction(ContextIndex);
		}
	}

	private void ShowNoItemsWarning() 
	{
		KioskMessageBox npdf = new KioskMessageBox() ;
		npdf.ButtonDatabaseKeys = "Dialog.Button.OK" ;
		npdf.LabelDatabaseKeys = "Common.OK" ;
		npdf.AutoDismissButtonIndex = 0 ;
		npdf.AutoDismissSeconds = 0;
		npdf.MessageDatabaseKey = "FormReviewOrderItems.NoItemsWarning" ;
		npdf.BackgroundDatabaseKey = "Dialog.Background.Info" ;
		npdf.Owner = this ;
		npdf.ShowDialog() ;
	}

	protected override void imageCell_ImageCellTouched(object sender, EventArgs e)
	{
		IBatchSelectionImageCell3 imageCell = sender as IBatchSelectionImageCell3 ;
		if (imageCell == null)
			return ;

        if (!_thumbsSelectable)
        {
            return;
        }
	
		_initialImage = imageCell.CellIndex ;
		IProductInstance curImage = MyController.getProduct(_initialImage) ;
		int curQuantity = imageCell.Quantity ;
		int remainingQuantity = MyController.MaximumPrintCount - MyController.PrintsOrdered ;
		if ((curImage is IDVDProductInstance) || curImage.ProductMediaType == "RemovableDisk"
			|| curImage.ProductMediaType == "FixedDisk")
		{
			if(curQuantity > 0)
			{ // set to 0 no matter what
				remainingQuantity = 0; 
			} 
			else 
			{ // make sure quantity doesn't get bumped up to > 1.
				remainingQuantity = 1 ;
			}
		}
		else if((curImage is IMultiPageProductInstance) && (curImage.ProductID.Contains("PhotoBook")))
		{
			remainingQuantity = ((IMultiPageProductInstance)curImage).MaxProductsInOrder - curQuantity;
		}
		//wide format
		else if (curImage.ProductDestination != null && curImage.ProductDestination.ToLower().Contains("poster"))
		{
			remainingQuantity = MyController.MaximumWidePrintCount - MyController.WidePrintsOrdered;
			imageCell.MaximumQuantity = MyController.MaximumWidePrintCount;
		}
		int incrementFactor = 1 ;

		string productId = curImage.ProductID;
		bool gc=false;
		bool dt=false;
		bool dtFEQET=false;
		MyController.IsGreetingCard( productId, out gc, out dt, out dtFEQET );
		if( gc )
		{
			if( dt ) 
				incrementFactor = GreetingCardsSettings.IncrementFactorDuplexThermal ;
			else if( dtFEQET && GreetingCardsSettings.ForceEvenQuantitiesEnabled)
				incrementFactor = 2; 
			else
				incrementFactor = GreetingCardsSettings.IncrementFactor ;
		}
		FormReviewOrderAdjustItems formImage = new FormReviewOrderAdjustItems(MyController.getState(), MyController.getCurrentBatch(), 
							curImage, remainingQuantity, incrementFactor) ;

		formImage.Update() ;
		DialogResult dr = formImage.ShowDialog() ;
		
		if (dr == DialogResult.OK)
		{
			QuantityChanged() ;
			UpdateOrderTotals() ;
			UpdateYellowCard() ;
			MyController.RefreshCartTotals() ;				
		}

		if (curQuantity != imageCell.Quantity)
			_QtyChanged = true ;
		
		formImage.Dispose() ;

	}

	protected void UpdateYellowCard()
	{
		try
		{
			string gemCardValue = CardDipThread.Instance.GemCardValue;
			if (gemCardValue.Equals(string.Empty))
			{
				gemCardValue = "0";
			}
			orderFields.TotalPictures = PricingHelper.FormatAmount((Convert.ToDecimal(gemCardValue) / conversionFactor));
			orderFields.setTotalPicturesLabel= "Common.KioskCard";

			TransactionSettings.Instance.ItemRemoved(MyController.getState());
			decimal yellowcardAmount = TransactionSettings.Instance.GetOrderTotal(MyController.getState()) - (Convert.ToDecimal(gemCardValue) / conversionFactor);
			if (yellowcardAmount < 0)
			{
				yellowcardAmount = 0;
			}

			orderFields.PrintsOrdered= PricingHelper.FormatAmount(yellowcardAmount);
			orderFields.setPrintsOrderedLabel = "FormReviewOrderItems.amountDue";
		}
		catch 
		{
		}
	}	

	private FormReviewOrderItemsController MyController
	{
		get
		{
			return (FormReviewOrderItemsController) Controller ;
		}
	}

    private bool IsDuplexThermal( string productID )
    {
        bool retVal = false;

        string pid = productID;

        if( pid != null )
        {
            IBOFactory boFactory = new Velneto.RetailPlatform.BusinessObjects.BOFactory();

            IRowCollection rowColl = (IRowCollection)boFactory.GetBO("CategoryToProductXRefCollection", true);
            IRow[] row = rowColl.GetRows(true, "CategoryName = 'ProdCat_GreetingDuplexThermal_SpecialtyProducts'");

            if( row.Length > 0 )
            {
                string id = row[0]["ProductIdentifier"].ToString();
                if( id.Equals( pid ) )
                {
                    retVal = true;
                }
            }
        }              
        return retVal;
    }

	#region Direct Print Methods
	
	// The NGLU service spawns a thread to do direct-print when the virtual folder
	// arrives on the kiosk.  This is done independent of the wizard location
	// (i.e., the service can't wait until the user has navigated to the
	// retailer-controlled menu location where he or she can choose to continue
	// a direct print in progress).
	//
	// Because the menu thread terminates due to the user navigating away from a
	// menu location, the service thread draws a RemovableMediaGone exception (eventually)
	// when it tries to access the media that are not there.  This, of course,
	// fails the DP.
	//
	// The solution is to disable the detection of removable media gone if, and
	// only if, a DP is in progress and the form is one of the
	// menu/selection/review/print/receipt forms.  Re-enable RMG detection for
	// the cart and payment forms.
	// 
	// To implement this solution, the menu/selection/review/print/receipt
	// screens must override the RMG detection start/stop methods.
	//
	public override void KioskViewRemoved()
	{
		base.KioskViewRemoved();

		// The cache was created by the selection form; delete it here.
		MyController.DeleteThumbnailCache(MaximumImageDimension);
	}

	protected override void StartCheckingForMediaGoneIfNeeded()
	{
		// do nothing...
	}

	protected override void StopCheckingForMediaGoneIfNeeded()
	{
		// do nothing...
	}

	#endregion
}
}
