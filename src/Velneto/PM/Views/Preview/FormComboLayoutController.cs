using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.CommonForms;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.Keyboards;
using IMXPRODUCTCTSCTRLLib;

using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Preview
{
  [System.CLSCompliant( false )]
  public class FormComboLayoutController : KioskFormController, FormComboLayout.IController
  {
    private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

    // store the selected images which is original
    System.Collections.ArrayList  m_arrSelectedImageOriginal;

    // store the selected images which has been edited during current controller's life
    System.Collections.ArrayList  m_arrSelectedImageEdited;

    // store the selected images which has been cropped
    System.Collections.ArrayList m_arrSelectedImageCroped;

    // store the selected images which has been cropped corresponding size
    System.Collections.ArrayList m_arrSelectedImageCropSzie;

    // store the current Image index
    int m_iCurrentImageIndex;

    IProductInstance _currentProduct = null;

    ISession _session = null;

    MIKE _mike = null;

    private PricingHelper _pricingHelper = null;

    private State _state;

    private const string _previewSuffix = "_preview";
    private const string _productSuffix = "_product";

    string _applicationName;

    // the _currentProductID stores DefaultPrintSize
    private string _currentProductID;
    private string _mediaType;
    protected BatchInformation _currentBatch; // the current batch, contains only products of type ProductID
    protected int _indexCurrentProduct = -1;
    protected int _iSelectedPic;
    private int _iFocusedHoleIndex = -1;
    private Size _sizeProductImageSzie = new Size( 0, 0 );

    public FormComboLayoutController( Navigator navigator ) : base( navigator )
    {
      _logger = new LoggingHelper( "FormComboLayoutController" );   //Log filter level configuration use '{NAMESPACE}.FormComboLayoutController'

      _state = this.State;
      _applicationName = _state[ "application-name" ].ToString();
      _session = SessionManager.Instance.GetTaskSession( _state.TaskId );
      _mike = _session.GetBusinessObject( "mike" ) as MIKE;
      _mediaType = this.State["media-type"].ToString();//Start -added For HotPackBFS#2

      SetupDefaults();

      BasicSettings settings = new BasicSettings();

      this.State["print-limit"] = settings.PrintLimit;
   }

    /// <summary>
    /// Ovrride StartOver process.
    /// </summary>
    /// <returns></returns>
    public override bool HandleStartOver()
    {
      CancelRenderRequests();
      return base.HandleStartOver();
    }

    /// <summary>
    /// Override button next event.
    /// </summary>
    public override void HandleAction()
    {
      CancelRenderRequests();
      base.HandleAction();
    }

    /// <summary>
    /// When Previous is clicked, reset itself
    /// </summary>
    public override void HandlePrevious()
    {
      CancelRenderRequests();
      RemoveAllProducts();
      _indexCurrentProduct = -1;

      if ( null != _currentProduct )
      {
        _currentProduct = null;
      }
      if ( _currentBatch != null )
      {
        _currentBatch = null;
      }

      if ( this.State.Contains( "CURRENTPRODUCTID" ) )
      {
        this.State.Remove( "CURRENTPRODUCTID" );
      }

      SetupDefaults();

      if ( null != m_arrSelectedImageOriginal )
      {
        m_arrSelectedImageOriginal.Clear(); m_arrSelectedImageOriginal = null;
      }

      if ( null != m_arrSelectedImageEdited )
      {
        ReleaseItems( m_arrSelectedImageEdited );
        m_arrSelectedImageEdited.Clear(); m_arrSelectedImageEdited = null;
      }

      if ( null != m_arrSelectedImageCroped )
      {
        ReleaseItems( m_arrSelectedImageCroped );
        m_arrSelectedImageCroped.Clear(); m_arrSelectedImageCroped = null;
      }

      if ( null != m_arrSelectedImageCropSzie )
      {
        m_arrSelectedImageCropSzie.Clear(); m_arrSelectedImageCropSzie = null;
      }
      
      this.State.Remove( "batch-information" );
      // default back action
      base.HandlePrevious();
    }

    /// <summary>
    /// When the control is entering form, reset it.
    /// </summary>
    public virtual void EnteringForm()
    {
      try
      {
        if ( null == _currentProduct )
        {
          // dissociate the original product instances from current session.
          IProductInstance[] originalProducts = null;
          originalProducts = _mike.GetSelectedProducts();
          originalProducts = FilterProducts( originalProducts );

          // record the count of product pictures
          this._iSelectedPic = originalProducts.Length;

          // initialize
          m_iCurrentImageIndex = 0;

          // init original product item array which is also the benchmark for reseting product item crop size
          m_arrSelectedImageOriginal = CreateOriginalProdItemArray( originalProducts );

          // record mapping
          this.RecordSelectImageFileName();

          // remove all products except selected ones
          this.RemoveAllProducts( originalProducts );

          // array for cache edited async image
          this.m_arrSelectedImageEdited = CreateEmptyItemArray( this.m_arrSelectedImageOriginal.Count );

          // array for cache cropped async image
          this.m_arrSelectedImageCroped = CreateEmptyItemArray( this.m_arrSelectedImageOriginal.Count );

          this.m_arrSelectedImageCropSzie = CreateEmptyItemArray( this.m_arrSelectedImageOriginal.Count );

          // build the first product for init product and image
          PrepareCurrentProduct();
        }
        // user quit from edit ink or change layout task
        else if ( this.State.Contains( "image-to-edit" ) )
        {
          // user quit from crop, cache the cropped image
          if ( this.State.Contains( "crop-size" ) )
          {
            // add cropped item to array
            this.m_arrSelectedImageCroped[ this.m_iCurrentImageIndex ] = 
              this.State[ "item-to-edit" ] as IProductItem;

            this.m_arrSelectedImageCropSzie[ this.m_iCurrentImageIndex ] =
              (Size) this.State[ "crop-size" ];

            this.State.Remove( "crop-size" );
            this.InsetIntoHole();
          }

          // edit result had been cached, remove state value "item-to-edit" to supply rendering
          if ( this.State.Contains( "item-to-edit" ) )
          {
            this.State.Remove( "item-to-edit" );
          }

          this.State.Remove( "image-to-edit" ); // reset state
        }
        // user quit from change layout, check the product instance, if product id
        // changed , new a product and try to keep cropped image
        else if ( this.State.Contains( "CURRENTPRODUCTID" ) )
        {
          string newProductID = this.State[ "CURRENTPRODUCTID" ] as string;
          this.State.Remove( "CURRENTPRODUCTID" );

          // Check if product id changed
          if ( newProductID != _currentProductID )
          {
            // if the product is still 4x6, we should try to keep all holes which are filled
            // with cropped image by user which may in ZoomCrop.
            // and should keep the array of cropped image.
            
            this.RemoveAllProducts();

            // reset cropped image array first before set new productID
            this.ResetCropedImageArray();

            _currentProductID = newProductID;
            this.State[ "default-product" ] = _currentProductID;

            // build the product
            PrepareCurrentProduct();
         }
        }

      }
      catch ( Exception ex )
      {
        _logger.LogEvent( EventSeverity.Error, EventCategory.ControlFlow, "Exception occurred in FormComboLayoutController.EnteringForm() : {0}.", ex.Message );
      }
    }

    /// <summary>
    /// Get previous Item.
    /// Event handler
    /// </summary>
    public virtual void preArrowClicked()
    {
      if ( 0 >= m_iCurrentImageIndex )
      {
        m_iCurrentImageIndex = m_arrSelectedImageOriginal.Count - 1;
      }
      else
      {
        m_iCurrentImageIndex--;
      }
    }

    /// <summary>
    /// Get next Item
    /// Event handler
    /// </summary>
    public virtual void nextArrowClicked()
    {
      if ( m_iCurrentImageIndex >= m_arrSelectedImageOriginal.Count - 1 )
      {
        m_iCurrentImageIndex = 0;
      }
      else
      {
        m_iCurrentImageIndex++;
      }
    }

    /// <summary>
    /// More edits
    /// Event Handler
    /// </summary>
    public virtual void moreEditsClicked()
    {
      // make real edit able
      this.m_arrSelectedImageCroped[ this.m_iCurrentImageIndex ] = null;
      this.m_arrSelectedImageCropSzie[ this.m_iCurrentImageIndex ] = null;

      this.State[ "image-to-edit" ] = (IEditImage)this.CurrentSelectedImageEdited.RenderProductItem();

      // for cancel and reset edit in edit ink, because edit ink modify item directly
      this.State[ "item-to-edit" ] = this.CurrentSelectedImageEdited;


      CancelRenderRequests();

      // go to edit
      this.Navigate( "edit" );
    }

    /// <summary>
    /// Event handler
    /// </summary>
    public virtual void restoreOrigClicked()
    {
      this.m_arrSelectedImageCroped[ this.m_iCurrentImageIndex ] = null;
      this.m_arrSelectedImageCropSzie[ this.m_iCurrentImageIndex ] = null;

      IProductItem clonedItem = CloneProductItem( (IProductItem)this.m_arrSelectedImageOriginal[ this.m_iCurrentImageIndex ] );
      ResetProductItemCrop( ref clonedItem );
      this.m_arrSelectedImageEdited[ this.m_iCurrentImageIndex ] = clonedItem;
    }

    /// <summary>
    /// Rotate  current zoomview picture.
    /// Event Handler
    /// </summary>
    public virtual void rotatePicClicked()
    {
      int iRotationAngle = 90;

      // just rotate it
      try
      {
        MIKE.RotateItem( this.CurrentSelectedImageEdited, iRotationAngle, true );
      }
      catch ( Exception ex )
      {
        throw new Exception( "Exception setting the rotation on an item", ex );
      }

      this.m_arrSelectedImageCroped[ this.m_iCurrentImageIndex ] = null;
      this.m_arrSelectedImageCropSzie[ this.m_iCurrentImageIndex ] = null;
    }

    /// <summary>
    /// Required when acting as inetrface provider IController
    /// </summary>
    public event FormComboLayout.PreviewReadyHandler PreviewReady;
    public event FormComboLayout.ProductReadyHandler ProductReady;

    //start added for BFS#2
	public void changeLayout()
    {
      State[ "categories" ] = "ProdCat_PhotoId";
      State[ "CURRENTPRODUCTID" ] = _currentProductID;

      CancelRenderRequests();

      this.Navigate( "ChangeLayout" );
    }

    /// <summary>
    /// remove current hole picture.
    /// </summary>
    public void removePic()
    {
      int iCurrentHoleIndex = GetCurrentHoleIndex();
      if ( iCurrentHoleIndex >= 0 && iCurrentHoleIndex < _currentProduct.MaxItems )
      {
        // remove item at current hole index
        _currentProduct[ iCurrentHoleIndex ] = null;
      }
    }

    /// <summary>
    /// Fill all empty holes with either current image or current cropped image
    /// for user's increasing and time saving.
    /// </summary>
    public void fillEmptyHoles()
    {
      int iEmptyHolesIndex = GetFirstEmptyHoleIndex();
      if ( -1 == iEmptyHolesIndex )
      {
        return;
      }

      if ( !IsEmptyHolesSameSize() )
      {
        for ( int i = 0; i < _currentProduct.MaxItems; i++ )
        {
          if ( IsHoleEmpty( i ) )
          {
            if ( IsCurrentImageCroped() )
            {
              _currentProduct[ i ] = (IProductItem)m_arrSelectedImageCroped[ m_iCurrentImageIndex ];
            }
            else
            {
              _currentProduct[ i ] = CurrentSelectedImageEdited;
            }
          }
        }
        return;
      }

      if ( IsCurrentImageCroped() )
      {
        Size sizeEmptyHolesCropped = GetHoleRectangle( iEmptyHolesIndex ).Size;
        double dEmptyHolesRatio = 1.0 * sizeEmptyHolesCropped.Width / sizeEmptyHolesCropped.Height;
        Size sizeCurrentImageCropped = GetCurrentImageSize();
        double dCurrentImageCroppedRatio = 1.0 * sizeCurrentImageCropped.Width / sizeCurrentImageCropped.Height;

        int iEmptyHolesCropRatio = (int)( dEmptyHolesRatio * 1000 + 0.5 );
        int iCurrentImageCropRatio = (int)( dCurrentImageCroppedRatio * 1000 + 0.5 );
        if ( iCurrentImageCropRatio != iEmptyHolesCropRatio )
        {
          this.State[ "fill-all-empty-holes" ] = true;
          CropCurrentImage();
        }
        else
        {
          for ( int i = 0; i < _currentProduct.MaxItems; i++ )
          {
            if ( IsHoleEmpty( i ) )
            {
              _currentProduct[ i ] = (IProductItem)m_arrSelectedImageCroped[ m_iCurrentImageIndex ];
            }
          }
        }
      }
      else
      {
        this.State[ "fill-all-empty-holes" ] = true;
        CropCurrentImage();
      }
    }

    public bool ClickImxView( int iViewWidth, int iViewHeight, int iMouseX, int iMouseY )
    {
      CaculateTouchedHoleIndex( iViewWidth, iViewHeight, iMouseX, iMouseY );

      int iCurrentHoleIndex = GetCurrentHoleIndex();
      if ( -1 == iCurrentHoleIndex )
      {
        return true;
      }

      bool bIsCurrentHoleEmpty = IsCurrentHoleEmpty();
      if ( bIsCurrentHoleEmpty )
      {
        if ( IsCurrentImageCroped() ) // cropped before
        {
          Size sizeCurrentHole = GetCurrentHoleSize();
          double dCurrentHoleRatio = 1.0 * sizeCurrentHole.Width / sizeCurrentHole.Height;
          Size sizeCurrentImageCropped = GetCurrentImageSize();
          double dCurrentImageCroppedRatio = 1.0 * sizeCurrentImageCropped.Width / sizeCurrentImageCropped.Height;

          int iCurrentHoleCropRatio = (int)( dCurrentHoleRatio * 1000 + 0.5 );
          int iCurrentImageCropRatio = (int)( dCurrentImageCroppedRatio * 1000 + 0.5 );
          if ( iCurrentImageCropRatio != iCurrentHoleCropRatio ) // not the same size
          {
            CropCurrentImage( iCurrentHoleIndex );
            return false;
          }
          else
          {
            InsetIntoHole();
            return true;
          }
        }
        else // add new crop job
        {
          CropCurrentImage( iCurrentHoleIndex );
          return false;
        }
      }
      return true;
    }

    #region interface of IController properties

    public string OrderTotalPrice
    {
      get
      {
        if ( null == _pricingHelper )
        {
          ISession session = SessionManager.Instance.GetTaskSession( this.State.TaskId );
          _pricingHelper = (PricingHelper)session.GetBusinessObject( "pricing-helper" );
        }
        decimal dPrice = 0;

        // make sure the pricing is refreshed
        _pricingHelper.Refresh();

        dPrice = _pricingHelper.Total;

        return PricingHelper.FormatAmount( dPrice );
      }
    }

    public bool ShowPricing
    {
      get
      {
        return PricingHelper.PricingEnabled;
      }
    }

    public bool IsChangeLayoutVisible
    {
      get
      {
        return ( this.State.Contains( "product-list-1-or-less" ) && ( (bool)this.State["product-list-1-or-less"] ) );
      }
    }

    public int ProductQty
    {
      get
      {
        return _currentProduct.Quantity;
      }
      set
      {
        if ( value > 0 )
        {
          _currentProduct.Quantity = value;
        }
      }
    }

    public int SelectedPic
    {
      get
      {
        return _iSelectedPic;
      }
    }
    public int GetMaxCopyLimit()
    {
      return (int)this.State["print-limit"];
    }
    public bool IsAllHoleFilled()
    {
      if ( this.GetFirstEmptyHoleIndex() == -1 )
      {
        return true;
      }

      return false;
    }
    public bool IsAllHoleEmpty()
    {
      for ( int i = 0; i < _currentProduct.MaxItems; i++ )
      {
        if ( !IsHoleEmpty( i ) )
        {
          return false;
        }
      }
      return true;
    }

    #endregion

    public void NeedPreviewImage( int maxDimension )
    {
      try
      {
        // get the image data service for this item
        IRenderable imgData = CurrentSelectedImageEdited.RenderProductItem();

        if ( null == imgData )
        {
          throw new Exception( "Image data supplier does not implement IRenderable" );
        }

        RenderThread.Queue.Delete( _currentBatch.ApplicationName + _previewSuffix );
        RenderRequest aRequest = new RenderRequest(
          _currentBatch.ApplicationName + _previewSuffix,
          imgData,
          new RenderRequest.RenderDoneHandler( PreviewRenderDone ),
          (uint)maxDimension,
          ImageSize.Manipulated );

        // add that request to the queue
        RenderThread.Queue.Add( aRequest );
      }
      catch
      {
        RaisePreviewReady( null );
      }
    }

    public void NeedProductImage( int iViewWidth, int iViewHeight )
    {
      int iMaxDimension = iViewWidth > iViewHeight ? iViewWidth : iViewHeight;

      try
      {
        // get the image data service for this item
        IRenderable imgData = _currentProduct.RenderProduct();

        if ( null == imgData )
        {
          throw new Exception( "Image data supplier does not implement IRenderable" );
        }

        RenderThread.Queue.Delete( _currentBatch.ApplicationName + _productSuffix );
        RenderRequest aRequest = new RenderRequest(
          _currentBatch.ApplicationName + _productSuffix,
          imgData,
          new RenderRequest.RenderDoneHandler( ProductRenderDone ),
          (uint)iMaxDimension,
          ImageSize.Manipulated );

        // add that request to the queue
        RenderThread.Queue.Add( aRequest );
      }
      catch
      {
        RaiseProductReady( null );
      }
    }
//Stop - added for BFS for change layout functionality

    /// <summary>
    /// Setup the defaults to be used for anything
    /// </summary>
    void SetupDefaults()
    {
      String destination = ( String ) this.State["Destination"];
      if ( null == destination )
        destination = "";
      if ( destination.Equals( "BehindTheCounterThermal" ) )
      {
        this.State["default-product"] = BtcSettings.Instance.ThermalPrintProductsPhotoIDSizeDefault;
        this.State[ "idphoto-passport-guide" ] = BtcSettings.Instance.ThermalPrintProductsPhotoIDPassportGuideEnabled;
      }
      else if ( this.State.Contains( "output-immediacy" ) &&
                this.State["output-immediacy"].ToString().ToLower() == "hours" )
      {
        this.State["default-product"] = LabSettings.Instance.PrintProductsPhotoIDSizeDefault;
        this.State[ "idphoto-passport-guide" ] = LabSettings.Instance.PrintProductsPhotoIDPassportGuideEnabled;
      }
      else
      {
        this.State["default-product"] = ThermalSettings.Instance.PrintProductsPhotoIDSizeDefault;
        this.State[ "idphoto-passport-guide" ] = ThermalSettings.Instance.PrintProductsPhotoIDPassportGuideEnabled;
      }

      _currentProductID = this.State["default-product"].ToString();
    }

    private decimal TotalPrice()
    {
      if ( null != _currentBatch )
      { 
        return _currentBatch.PricingHelper.Total;
      }
      return 0;
    }

    private IProductInstance[] FilterProducts( IProductInstance[] _products )
    {
      ArrayList filteredList = new ArrayList();

      foreach ( IProductInstance okProduct in _products )
      {
        if ( okProduct.ProductID.Equals( this._currentProductID ) && 1 == okProduct.NumberOfItemsInProduct )
        {
          filteredList.Add( okProduct );
        }
      }
      return (IProductInstance[])filteredList.ToArray( typeof( IProductInstance ) );
    }

    private void RemoveAllProducts()
    {
      RemoveAllProducts( null );
    }

    private void RemoveAllProducts( IProductInstance[] pis )
    {
      if ( null == _currentBatch && null != pis )
      {
        foreach( IProductInstance pi in pis )
        {
          if ( pi.ProductID.Equals( this._currentProductID ) && 1 == pi.NumberOfItemsInProduct )
          {
            pi.Quantity = 0;
          }
        }
      }
      else if ( _indexCurrentProduct >= 0 )
      {
        _currentBatch[ _indexCurrentProduct ].Quantity = 0;
        _currentBatch.DeleteProduct( _indexCurrentProduct );
      }

      _pricingHelper = null;
    }

    private void InsetIntoHole()
    {
      bool bFillAllEmptyHoles = false;
      if ( this.State.Contains( "fill-all-empty-holes" ) )
      {
        bFillAllEmptyHoles = (bool)this.State["fill-all-empty-holes"];
      }

      if ( bFillAllEmptyHoles )
      {
        for ( int i = 0; i < _currentProduct.MaxItems; i++ )
        {
          if ( IsHoleEmpty( i ) )
          {
            _currentProduct[ i ] = (IProductItem)m_arrSelectedImageCroped[ m_iCurrentImageIndex ];
          }
        }
      }
      else
      {
        // replace
        _currentProduct[ GetCurrentHoleIndex() ] = (IProductItem)m_arrSelectedImageCroped[ m_iCurrentImageIndex ];
      }

      this.State.Remove( "fill-all-empty-holes" );
    }

    private IProductItem CurrentSelectedImageEdited
    {
      get
      {
        if ( null == m_arrSelectedImageEdited[ m_iCurrentImageIndex ] )
        {
          IProductItem editableItem = CloneProductItem( (IProductItem)m_arrSelectedImageOriginal[ m_iCurrentImageIndex ] );
          ResetProductItemCrop( ref editableItem );
          m_arrSelectedImageEdited[ m_iCurrentImageIndex ] = editableItem;
        }

        return ( m_arrSelectedImageEdited[ m_iCurrentImageIndex ] as IProductItem );
      }
    }

    /// <summary>
    /// Release items in array which is cloned
    /// </summary>
    /// <param name="itemsArray"></param>
    private void ReleaseItems( System.Collections.ArrayList itemsArray )
    {
      if ( null == itemsArray )
      {
        return;
      }

      IProductItem prodItem = null;
      for ( int i = 0; i < itemsArray.Count; i++ )
      {
        if ( null != itemsArray[ i ] )
        {
          try
          {
            prodItem = itemsArray[ i ] as IProductItem;
            if ( null != prodItem )
            {
              _mike.DeleteItem( prodItem );
            }
          }
          catch ( Exception ex ) // ignore any exception for item deleting
          {
            ex.ToString();
          }
        }
      }      
    }

    /// <summary>
    /// Get index of current hole which is focused.
    /// The index based on 0
    /// </summary>
    /// <returns></returns>
    private int GetCurrentHoleIndex()
    {
      return _iFocusedHoleIndex;
    }

    /// <summary>
    /// Judge if the current hole is empty
    /// </summary>
    /// <returns></returns>
    private bool IsCurrentHoleEmpty()
    {
      int iCurrentHoleIndex = GetCurrentHoleIndex();
      return IsHoleEmpty( iCurrentHoleIndex );
    }

    /// <summary>
    /// Get current hole size
    /// </summary>
    /// <returns></returns>
    private Size GetCurrentHoleSize()
    {
      return GetHoleRectangle( GetCurrentHoleIndex() ).Size;
    }

    /// <summary>
    /// Get size of current image before cropping
    /// </summary>
    /// <returns></returns>
    private Size GetCurrentImageSize()
    {
      return (Size)m_arrSelectedImageCropSzie[ m_iCurrentImageIndex ];
    }

    /// <summary>
    /// Judge if current image is cropped before
    /// </summary>
    /// <returns></returns>
    private bool IsCurrentImageCroped()
    {
      if ( null != m_arrSelectedImageCroped[ m_iCurrentImageIndex ] )
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Crop current image for first empty hole.
    /// All empty holes should be the same.
    /// </summary>
    private void CropCurrentImage()
    {
      CropCurrentImage( GetFirstEmptyHoleIndex() );
    }

    /// <summary>
    /// Crop current image for hole with iHoleIndex
    /// </summary>
    /// <param name="iHoleIndex"></param>
    private void CropCurrentImage( int iHoleIndex )
    {
      IProductItem currentEditedProductItem = CloneProdItemByProdInstanceSetting( CurrentSelectedImageEdited, this._currentProduct );
      Size holeSize = this.GetHoleRectangle( iHoleIndex ).Size;
      this.State["crop-size"] = holeSize;

      // navigate to zoom crop
      this.State[ "image-to-edit" ] =
        (IEditImage)currentEditedProductItem.RenderProductItem();

      // for cancel and reset edit in edit ink, because edit ink modify item directly
      this.State[ "item-to-edit" ] = currentEditedProductItem;

      CancelRenderRequests();

      this.Navigate( "ZoomCrop" );
    }

    /// <summary>
    /// Calculate the touched hole index using impx view's information
    /// For identifying the current hole which is touched or focused by actual mouse click.
    /// </summary>
    private void CaculateTouchedHoleIndex( int iViewWidth, int iViewHeight, int iMouseX, int iMouseY )
    {
      if ( 0 == _sizeProductImageSzie.Height )
      {
        _iFocusedHoleIndex = -1;
        return;
      }

      // here we re-caculate the hole rectangle old for mouse touching information
      int iImxViewLeftStartX = ( iViewWidth - _sizeProductImageSzie.Width ) / 2;
      int iImxViewTopStartY = ( iViewHeight - _sizeProductImageSzie.Height ) / 2;

      Point ptMousePostion = new Point( iMouseX, iMouseY );
      Size sizeProductImageNew = GetProductSize();
      decimal dRatioOldByNew = (decimal)sizeProductImageNew.Height / _sizeProductImageSzie.Height;

      for ( int i = 0; i < _currentProduct.MaxItems; i++ )
      {
        Rectangle holeRect = GetHoleRectangle( i );
        holeRect.X = (int)( holeRect.X / dRatioOldByNew );
        holeRect.Y = (int)( holeRect.Y / dRatioOldByNew );
        holeRect.Width = (int)( holeRect.Width / dRatioOldByNew );
        holeRect.Height = (int)( holeRect.Height / dRatioOldByNew );
        holeRect.X += iImxViewLeftStartX;
        holeRect.Y += iImxViewTopStartY;

        if ( holeRect.Contains( ptMousePostion ) )
        {
          _iFocusedHoleIndex = i;
          return;
        }
      }
      _iFocusedHoleIndex = -1;
    }

    /// <summary>
    /// return the focused index used for pieces filling.
    /// Descending order.
    /// </summary>
    /// <returns></returns>
    private int GetFirstEmptyHoleIndex()
    {
      for ( int i = 0; i < _currentProduct.MaxItems; i++ )
      {
        if ( IsHoleEmpty( i ) )
        {
          return i;
        }
      }

      return -1;
    }
    
    private bool IsEmptyHolesSameSize()
    {
      int iEmptyHolesWidth = -1;
      int iEmptyHolesHeight = -1;

      for ( int i = 0; i < _currentProduct.MaxItems; i++ )
      {
        if ( IsHoleEmpty( i ) )
        {
          if ( -1 == iEmptyHolesWidth || -1 == iEmptyHolesHeight )
          {
            iEmptyHolesWidth = GetHoleRectangle( i ).Size.Width;
            iEmptyHolesHeight = GetHoleRectangle( i ).Size.Height;
          }
          else
          {
            if ( 1.0 * GetHoleRectangle( i ).Size.Width / GetHoleRectangle( i ).Size.Height !=
              1.0 * iEmptyHolesWidth / iEmptyHolesHeight )
            {
              return false;
            }
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Judge if a hole is empty
    /// </summary>
    /// <param name="iIndex"></param>
    /// <returns></returns>
    private bool IsHoleEmpty( int iIndex )
    {
      if ( iIndex < 0 || iIndex >= _currentProduct.MaxItems )
      {
        return false;
      }

      if ( null == _currentProduct[ iIndex ] )
      {
        return true;
      }
      return false;
    }

    private IProductItem CloneProductItem( IProductItem oldProductItem )
    {
      try
      {
        // clone new item
        string[] items = new string[0]{};
        return oldProductItem.CreateNewItem(
          oldProductItem.ProductID,
          oldProductItem.ProductDestination,
          oldProductItem.WorkflowName,
          items );
      }
      catch ( Exception ex )
      {
        _logger.LogEvent( EventSeverity.Error, EventCategory.ControlFlow, "Exception occurred in FormComboLayoutController.CloneProductItem() : {0}.", ex.Message );
      }
      return null;
    }

    private void ResetProductItemCrop( ref IProductItem pi )
    {
      try
      {
        IEditImage editableItem = pi.RenderProductItem() as IEditImage;
        if ( null == editableItem )
        {
          throw new Exception( "Current product item can't be edit" );
        }

        // get the arettes
        IEditFormHelper editor = editableItem.BeginEdit( EditNames.CropName, false );

        // show current crop region
        editor.WriteNamedRoiParameter( ParameterNames.CropRegion, new Roi( 0, 0, 1, 1 ) );

        // save changes to image chain
        editableItem.EndEdit( true );
      }
      catch ( Exception ex )
      {
        _logger.LogEvent( EventSeverity.Error, EventCategory.ControlFlow, "Exception occurred in FormComboLayoutController.ResetProductItemCrop() : {0}.", ex.Message );
      }
    }

    private ArrayList CreateNonCropProdItemArray( IProductInstance[] piArray )
    {
      try
      {
        ArrayList prodItems = new ArrayList();

        foreach ( IProductInstance pi in piArray )
        {
          if ( pi.GetProductItems().Length > 0 )
          {
            IProductItem prodItem = CloneProductItem( pi[ 0 ] );
            ResetProductItemCrop( ref prodItem );

            prodItems.Add( prodItem );
          }          
        }

        return prodItems;
      }
      catch ( Exception ex )
      {
        _logger.LogEvent( EventSeverity.Error, EventCategory.ControlFlow, "Exception occurred in FormComboLayoutController.CreateNonCropProdItemArray() : {0}.", ex.Message );
      }
      return null;
    }

    private ArrayList CreateOriginalProdItemArray( IProductInstance[] piArray )
    {
      try
      {
        ArrayList prodItems = new ArrayList();

        foreach ( IProductInstance pi in piArray )
        {
          if ( pi.GetProductItems().Length > 0 )
          {
            IProductItem prodItem = pi[ 0 ];
            prodItems.Add( prodItem );
          }
        }

        return prodItems;
      }
      catch ( Exception ex )
      {
        _logger.LogEvent( EventSeverity.Error, EventCategory.ControlFlow, "Exception occurred in FormComboLayoutController.CreateOriginalProdItemArray() : {0}.", ex.Message );
      }
      return null;
    }

    private ArrayList CreateEmptyItemArray( int iLength )
    {
      ArrayList itemArray = new ArrayList( iLength );

      for ( int i = 0; i < iLength; i ++ )
      {
        itemArray.Add( null );
      }

      return itemArray;
    }

    private void ResetCropedImageArray()
    {
      for ( int i = 0; i < this.m_arrSelectedImageCroped.Count; i++ )
      {
        this.m_arrSelectedImageCroped[ i ] = null;
        this.m_arrSelectedImageCropSzie[ i ] = null;
      }
    }

    private IProductItem CloneProdItemByProdInstanceSetting( IProductItem prodItem, IProductInstance prodInstance )
    {
      try
      {
        // clone new item
        string[] items = new string[ 0 ] { };
        return prodItem.CreateNewItem(
          prodInstance.ProductID,
          prodInstance.ProductDestination,
          _applicationName,
          items );
      }
      catch ( Exception ex )
      {
        _logger.LogEvent( EventSeverity.Error, EventCategory.ControlFlow, "Exception occurred in FormComboLayoutController.CloneProdItemByProdInstanceSetting() : {0}.", ex.Message );
      }
      return null;
    }

    private void PrepareCurrentProduct()
    {
      // build the product instance
      // state not defined, create a new one
      _currentBatch = new BatchInformation( this.State, this._currentProductID );
      _indexCurrentProduct = _currentBatch.AddNewDefaultProduct( 1 ); // a 4x6 size is defaulted
      _currentProduct = _currentBatch[ _indexCurrentProduct ];

      _currentProduct.Quantity = 1;
      _currentProduct.KeepImageRightSideUp = false;

      _iFocusedHoleIndex = -1;
    }


    /// <summary>
    /// Caculate the product picture's size from cts file before display in impx view.
    /// </summary>
    /// <returns></returns>
    private Size GetProductSize()
    {
      ProductInfo.ProductDefinition prodDef = null;
      IImxProductCts cts = null;

      try
      {
        prodDef = ProductInfo.GetDefinition( this._currentProductID );
        cts = new ImxProductCtsClass();
        cts.Filename = prodDef.CtsFileName;
      }
      catch ( Exception ex )
      {
        _logger.LogEvent( EventSeverity.Error, EventCategory.ControlFlow, "Exception occurred in FormComboLayoutController.GetProductSize() : {0}.", ex.Message );
        return new Size( 0, 0 );
      }

      // for a 4x6 product currently
      double dWidth = cts.GetWidth( 0 );
      double dHeight = cts.GetHeight( 0 );

      return new Size()
      {
        Width = (int)( dWidth * 100 ),
        Height = (int)( dHeight * 100 )
      };
    }

    /// <summary>
    /// Caculate the image hole rectangle with cts information.
    /// </summary>
    /// <param name="iIndex"></param>
    /// <returns></returns>
    private Rectangle GetHoleRectangle( int iIndex )
    {
      // get product definition
      ProductInfo.ProductDefinition prodDef = null;
      IImxProductCts cts = null;

      try
      {
        prodDef = ProductInfo.GetDefinition( this._currentProductID );
        cts = new ImxProductCtsClass();
        cts.Filename = prodDef.CtsFileName;
      }
      catch ( Exception ex )
      {
        _logger.LogEvent( EventSeverity.Error, EventCategory.ControlFlow, "Exception occurred in FormComboLayoutController.GetHoleRectangle() : {0}.", ex.Message );
        return new Rectangle( 0, 0, 0, 0 );
      }
      // start -added For HotPackBFS#2
      IImxProductCts cts1 = null;
      try
      {
        cts1 = new ImxProductCtsClass();
        cts1.Filename = prodDef.CtsFileName;
      }
      catch ( Exception ex )
      {
        _logger.LogEvent( EventSeverity.Error, EventCategory.ControlFlow, "Exception occurred in FormComboLayoutController.GetHoleRectangle() : {0}.", ex.Message );
        return new Rectangle( 0, 0, 0, 0 );
      }
      //end added for HotPack BFS#2
      
      // Attempt to get a fractional location for the cropped area of the product
      // A cropped area is where the image is supposed to be cropped to a particular aspect
      // ratio to fit the item . So this defines parameters for that crop
      double dFullWidth = cts.GetWidth( 0 );
      double dFullHeight = cts.GetHeight( 0 );

      double dXLocation = cts.get_XLocation( iIndex );
      double dYLocation = cts.get_YLocation( iIndex );
      double dCompWidth = cts.get_CompositionWidth( iIndex );
      double dCompHeight = cts.get_CompositionHeight( iIndex );

      //start added to hide the area thats hidden by the composition grouping. HotPackBFS#2
      double dDispXLoc = 0.0, dDispYloc = 0.0, dDispWid = 0.0, dDispHt = 0.0;
      bool bIsDisplayBorder = true;
      double dAdjXLocation = 0.0, dAdjYLocation = 0.0;
      int i;

      // if the product has both HotPack and other printable items we need to show ONLY the
      // hotpack. To do this we will need to adjust the print border.
      if ( _mediaType == ProductSupportStrings.MEDIATYPE_HOTPACK )
      {
        for ( i = 0; i < _currentProduct.MaxItems; i++ )
        {       
          // determine if the current hole is hot pack and if it is we need to extract it's cropped values. 
          dAdjXLocation = cts1.get_XLocation( i );
          dAdjYLocation = cts1.get_YLocation( i );

          if ( ( dAdjXLocation == dXLocation ) &&
               ( dAdjYLocation == dYLocation ) )
          {
            // We are currently on the HotPack item
            break;
          }
        }
        // We are looking for the composite grouping for the hotpack item. We will use this to crop the image view.
        int iComp = cts1.get_CompositionGroup( i );
        
        //start get individual pitcure hole infor
        double xloca, yloca, camwid, camHt;
        for ( int j = 0; j < _currentProduct.MaxItems; j++ )
        {
          //find ot if the current hole is same as hotpack
          if ( cts1.get_CompositionGroup( j ) == iComp )
          {
            //hotpack
            continue;
          }
          else
          {
            bIsDisplayBorder = true;
            // Determine if the force print border flag is "FALSE" and the print property is "ALWAYS" or "NEVER"
            if ( cts1.get_ForcePrintBorder() == false &&
                ( cts1.get_PrintPropertyV() == '0' ) ||
                  cts1.get_PrintPropertyV() == 'N' )
            {
              // The item is not printable so we want to hide the print border.
              bIsDisplayBorder = false;
            }

            if ( bIsDisplayBorder )
            {
              // Obtain only the hole(s) in the product that are to be printed.
              xloca = cts1.get_XLocation( j );
              yloca = cts1.get_YLocation( j );
              camwid = cts1.get_CompositionWidth( j );
              camHt = cts1.get_CompositionHeight( j );

              // start making up crop values 
              if ( xloca < dDispXLoc || dDispXLoc == 0.0 )
                dDispXLoc = xloca;

              if ( yloca < dDispYloc || dDispYloc == 0.0 )
                dDispYloc = yloca;

              if ( xloca + camwid > dDispWid )
                dDispWid = xloca + camwid;

              if ( yloca + camHt > dDispHt )
                dDispHt = yloca + camHt;
            }
          }
        }
        //end added to hide the area thats hidden by the composition grouping. HotPack BFS#2
        
        //note: Hide area extends beyond the cropped region when using dDispWid - dDispXLoc and dDispHt - dDispYloc.
        //Hence ignored the diplayed region so that the hotpack region is visibal in the display.
        return new Rectangle( 0, 0, 0, 0 ) { X = (int) ( dDispXLoc * dFullWidth * 100 ),     // x
                                             Y = (int) ( dDispYloc * dFullHeight * 100 ),    // y
                                             Width = (int) ( dFullWidth * 100 ),               // compositionWidth
                                             Height = (int) ( dFullHeight * 100 )              // compositionHeight 
                                           };
      }//end added HotPack BFS#2

      // All values are fractional of the full product
      // To determine actual physical value multiple by target product size
      return new Rectangle( 0, 0, 0, 0 ) { X = (int)( dXLocation * dFullWidth * 100 ),     // x
                                           Y = (int)( dYLocation * dFullHeight * 100 ),    // y
                                           Width = (int)( dCompWidth * dFullWidth * 100 ),  // compositionWidth
                                           Height = (int)( dCompHeight * dFullHeight * 100 )  // compositionHeight 
                                         };
    }


    /// <summary>
    /// Draw the hole border on impxview image refers to current product cts file.
    /// </summary>
    /// <param name="img"></param>
    private void DrawHoleBorder( Image img )
    {
      // the ratio used for product image pixels and image area pixels fitting
      Size sizeProduct = GetProductSize();
      decimal dSizeRatio = (decimal)sizeProduct.Height / img.Height; // take height or width the same

      Graphics grpg = Graphics.FromImage( img );
      Pen pen = new Pen( Color.Black, 1 );

      for ( int i = 0; i < _currentProduct.MaxItems; i++ )
      {
        Rectangle rect = GetHoleRectangle( i );

        // draw all object in pixels of image not in pixels of product
        rect.X = MakeInRange( (int)( rect.X / dSizeRatio ), img.Width, 0 );
        rect.Y = MakeInRange( (int)( rect.Y / dSizeRatio ), img.Height, 0 );
        int iWidth = (int)( rect.Width / dSizeRatio );
        int iRight = iWidth + rect.X;
        iWidth -= iRight - MakeInRange( iRight, img.Width - 1, 0 );
        rect.Width = iWidth;

        int iHeight = (int)( rect.Height / dSizeRatio );
        int iBottom = iHeight + rect.Y;
        iHeight -= iBottom - MakeInRange( iBottom, img.Height - 1, 0 );
        rect.Height = iHeight;
        grpg.DrawRectangle( pen, rect );
      }

      pen.Dispose();
      grpg.Dispose();
    }

    private void DrawFocusedHole( Image img )
    {
      if ( -1 == _iFocusedHoleIndex )
      {
        return;
      }

      // the ratio used for product image pixels and image area pixels fitting
      Size sizeProduct = GetProductSize();
      decimal dSizeRatio = (decimal)sizeProduct.Height / img.Height; // take height or width the same

      Graphics grpg = Graphics.FromImage( img );
      Pen pen = new Pen( Color.Red, 2 );

      Rectangle rect = GetHoleRectangle( _iFocusedHoleIndex );

      rect.X = MakeInRange( (int)( rect.X / dSizeRatio ), img.Width, 0 );
      rect.Y = MakeInRange( (int)( rect.Y / dSizeRatio ), img.Height, 0 );
      int iWidth = (int)( rect.Width / dSizeRatio );
      int iRight = iWidth + rect.X;
      iWidth -= iRight - MakeInRange( iRight, img.Width - 1, 0 );
      rect.Width = iWidth;

      int iHeight = (int)( rect.Height / dSizeRatio );
      int iBottom = iHeight + rect.Y;
      iHeight -= iBottom - MakeInRange( iBottom, img.Height - 1, 0 );
      rect.Height = iHeight;

      grpg.DrawRectangle( pen, rect );

      pen.Dispose();
      grpg.Dispose();
    }

    private int MakeInRange( int iActual, int iMax, int iMin )
    {
      if ( iActual < iMin )
      {
        return iMin;
      }
      else if ( iActual > iMax )
      {
        return iMax;
      }
      return iActual;
    }


    /// <summary>
    /// Record the selected image file name in case of items deleting which also change the file name.
    /// </summary>
    private void RecordSelectImageFileName()
    {
      ArrayList arrFileName = new ArrayList();

      for ( int i = 0; i < m_arrSelectedImageOriginal.Count; i++ )
      {
        IProductItem pi = (IProductItem)m_arrSelectedImageOriginal[ i ];
        arrFileName.Add( pi.InputSource.Source.OriginalFileName );
      }

      this.State["selected-img-filename"] = arrFileName;
    }

    private void RaisePreviewReady( Image img )
    {
      if ( null != PreviewReady )
      {
        PreviewReady( img );
      }

      if ( null != img )
      {
        img.Dispose(); // release
      }
    }

    protected void PreviewRenderDone( RenderRequest req,
      RenderDoneEventArgs renderInfo )
    {
      RenderRequest me = req;
      if ( null == me )
      {
        // Argh! This was not our request...just ignore it...
        return;
      }

      me.OnRenderDone -= new RenderRequest.RenderDoneHandler( PreviewRenderDone );

      Image img = null;
      if ( renderInfo.Status == RenderRequest.RenderState.Finished )
      {
        img = renderInfo.RenderedImage;
      }
      else
      {
        img = null;
      }
      RaisePreviewReady( img );
    }

    private void RaiseProductReady( Image img )
    {
      if ( null != ProductReady )
      {
        ProductReady( img );
      }

      if ( null != img )
      {
        img.Dispose(); // release
      }
    }

    private void CancelRenderRequests()
    {
      RenderThread.Queue.Delete( _currentBatch.ApplicationName + _previewSuffix );
      RenderThread.Queue.Delete( _currentBatch.ApplicationName + _productSuffix );
    }

    protected void ProductRenderDone( RenderRequest req,
      RenderDoneEventArgs renderInfo )
    {
      RenderRequest me = req;
      if ( null == me )
      {
        // Argh! This was not our request...just ignore it...
        return;
      }

      me.OnRenderDone -= new RenderRequest.RenderDoneHandler( ProductRenderDone );

      Image img = null;
      if ( renderInfo.Status == RenderRequest.RenderState.Finished )
      {
        img = renderInfo.RenderedImage;
        _sizeProductImageSzie = new Size( img.Width, img.Height ); // record the image size for hole position caculation
        DrawHoleBorder( img );	
        DrawFocusedHole( img );	
      }
      else
      {
        img = null;
      }
      RaiseProductReady( img );
    }

  }
}
