/*
 * Fronts an NGLU layout selector. In NGLU or AUTO mode it forwards page and image operations to
 * that selector, and it uses an NGLUPageLayoutHelper to generate extra layouts when the selector
 * has none for the page size and image count. It keeps growable copies of the current sources,
 * product edits and product item ids, which AddPage, AddImageToPage, RemoveImageFromPage and
 * BuildNGLULayouts change, and turns them back into arrays before passing them on.
 * IsLayoutSupported switches the mode between NGLU and AUTO, and that choice steers SetPageSize,
 * CanMakeImageBigger and MakeImageBigger. In AUTO mode, growing an image the selector cannot grow
 * rebuilds the page: delete it, generate a layout for the region, add a page again from the stored
 * lists, then grow it up to ten more steps.
 */
using System;
using System.Collections;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.NGLU;

namespace Velneto.PM.AppObjects
{
  public class LayoutSelectorHelper
  {
    /// <summary>
    /// Decides where calls go. NONE forwards nothing, so methods return false, 0 or null. NGLU and
    /// AUTO both forward to the selector, and AUTO also draws on the layout helper in SetPageSize,
    /// CanMakeImageBigger and MakeImageBigger.
    /// </summary>
    private enum LayoutMode
    {
      NONE,
      NGLU,
      AUTO,
    }

    private const int      MAX_IMAGES = 25;

    /// <summary>
    /// Set by the constructors and SetNGLUlayoutSelector, and rewritten on every IsLayoutSupported
    /// call made outside NONE mode.
    /// </summary>
    private LayoutMode     _layoutMode;

    /// <summary>
    /// Array snapshots rebuilt from the matching ArrayLists by the Get...Array helpers just before
    /// they are handed to the selector.
    /// </summary>
    private ISource[]      _sources;
    private ProductEdits[] _productEdits;
    private string[]       _productItemIds;
    /// <summary>
    /// Lists kept across calls. AddPage replaces them, AddImageToPage and BuildNGLULayouts append
    /// to them, and removals go by the position of an item id, so the three lists are meant to stay
    /// index-aligned.
    /// </summary>
    private ArrayList      _sourcesAL;
    private ArrayList      _productEditsAL;
    private ArrayList      _productItemIdsAL;

    /// <summary>
    /// Does the actual page work in both NGLU and AUTO modes, and is null after the parameterless
    /// constructor until SetNGLUlayoutSelector is called.
    /// </summary>
    private INGLULayoutSelector _NGLULayout;
    /// <summary>
    /// Generates layouts when the selector has none that fit. Both constructors create it, so the
    /// tuning properties always have a target.
    /// </summary>
    private NGLUPageLayoutHelper _AUTOLayout;

    /// <summary>
    /// Starts in NONE mode with no selector, so the forwarding methods return their defaults until
    /// SetNGLUlayoutSelector supplies one.
    /// </summary>
    public LayoutSelectorHelper( )
    {
      _AUTOLayout = new NGLUPageLayoutHelper( );
      _layoutMode = LayoutMode.NONE;
    }

    /// <summary>
    /// Starts in NGLU mode and turns off the selector's margin before any other call.
    /// </summary>
    public LayoutSelectorHelper( INGLULayoutSelector NGLUlayoutSelector )
    {
      _AUTOLayout = new NGLUPageLayoutHelper( );

      _layoutMode = LayoutMode.NGLU;
      _NGLULayout = NGLUlayoutSelector;

      _NGLULayout.HasMargin = false;
    }

    /// <summary>
    /// Switches to NGLU mode, but unlike the constructor it leaves the selector's HasMargin setting
    /// as it is.
    /// </summary>
    public void SetNGLUlayoutSelector( INGLULayoutSelector NGLUlayoutSelector )
    {
      _layoutMode = LayoutMode.NGLU;
      _NGLULayout = NGLUlayoutSelector;
    }

    /// <summary>
    /// Only NGLU mode initializes the selector. AUTO and NONE return false without calling it.
    /// </summary>
    public bool Init( )
    {
      bool rc = false;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
          rc = _NGLULayout.Init( );
          break;
      }

      return rc;
    }

    /// <summary>
    /// In NGLU mode any exception from the selector is swallowed and reported as false. In AUTO
    /// mode the page size is not forwarded and only the helper is reset.
    /// </summary>
    public bool SetPageSize( double width, double height, double margin, int maxNumberOfImages )
    {
      bool rc = false;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
          try
          {
            rc = _NGLULayout.SetPageSize( width, height, margin, maxNumberOfImages );
          }
          catch( Exception )
          {
          }
          break;

        case LayoutMode.AUTO:
          rc = _AUTOLayout.Reset( );
          break;
      }

      return rc;
    }

    /// <summary>
    /// Same mode handling as the image-count overload, but passes a product folder to the selector.
    /// </summary>
    public bool SetPageSize( double width, double height, double margin, string productFolder )
    {
      bool rc = false;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
          try
          {
            rc = _NGLULayout.SetPageSize( width, height, margin, productFolder );
          }
          catch( Exception )
          {
          }
          break;

        case LayoutMode.AUTO:
          rc = _AUTOLayout.Reset( );
          break;
      }

      return rc;
    }

    public bool ResetPages( )
    {
      bool rc = false;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.ResetPages( );
          break;
      }

      return rc;
    }

    /// <summary>
    /// Replaces the stored sources and edits with copies of the given arrays, even in NONE mode,
    /// then sends snapshots of them to the selector. Both arrays must be non-null because their
    /// Length is read.
    /// </summary>
    public bool AddPage( ISource[] sources, ProductEdits[] productEdits )
    {
      bool rc = false;

      if( _sourcesAL != null )
      {
        _sourcesAL.Clear( );
        _sourcesAL = null;
      }
      _sourcesAL = new ArrayList( sources.Length );
      for( int i = 0; i < sources.Length; ++i )
        _sourcesAL.Add( sources[ i ] );

      if( _productEditsAL != null )
      {
        _productEditsAL.Clear( );
        _productEditsAL = null;
      }
      _productEditsAL = new ArrayList( productEdits.Length );
      for( int i = 0; i < productEdits.Length; ++i )
        _productEditsAL.Add( productEdits[ i ] );

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          _sources = GetISourceArray( );
          _productEdits = GetProductEditsArray( );

          rc = _NGLULayout.AddPage( _sources, _productEdits );
          break;
      }

      return rc;
    }

    /// <summary>
    /// Also replaces the stored ids. Position m in the ids matches position m in sources and edits,
    /// which BuildNGLULayouts relies on when it removes by id.
    /// </summary>
    public bool AddPage( ISource[] sources, ProductEdits[] productEdits, string[] productItemIds )
    {
      bool rc = false;

      if( _sourcesAL != null )
      {
        _sourcesAL.Clear( );
        _sourcesAL = null;
      }
      _sourcesAL = new ArrayList( sources.Length );
      for( int i = 0; i < sources.Length; ++i )
        _sourcesAL.Add( sources[ i ] );

      if( _productEditsAL != null )
      {
        _productEditsAL.Clear( );
        _productEditsAL = null;
      }
      _productEditsAL = new ArrayList( productEdits.Length );
      for( int i = 0; i < productEdits.Length; ++i )
        _productEditsAL.Add( productEdits[ i ] );

      if( _productItemIdsAL != null )
      {
        _productItemIdsAL.Clear( );
        _productItemIdsAL = null;
      }
      _productItemIdsAL = new ArrayList( productItemIds.Length );
      for( int i = 0; i < productItemIds.Length; ++i )
        _productItemIdsAL.Add( productItemIds[ i ] );

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          _sources = GetISourceArray( );
          _productEdits = GetProductEditsArray( );
          _productItemIds = GetProductItemIdsArray( );

          rc = _NGLULayout.AddPage( _sources, _productEdits, _productItemIds );
          break;
      }

      return rc;
    }

    /// <summary>
    /// Adds a page again from whatever is stored, with no new input. MakeImageBigger uses the
    /// id-aware variant after it has deleted the page and built a layout.
    /// </summary>
    public bool AddPage1( )
    {
      bool rc = false;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          _sources = GetISourceArray( );
          _productEdits = GetProductEditsArray( );

          rc = _NGLULayout.AddPage( _sources, _productEdits );
          break;
      }

      return rc;
    }

    /// <summary>
    /// Needs _productItemIdsAL to have been filled first, for example by the three-array AddPage.
    /// </summary>
    public bool AddPage2( )
    {
      bool rc = false;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          _sources      = GetISourceArray( );
          _productEdits = GetProductEditsArray( );
          _productItemIds = GetProductItemIdsArray( );

          rc = _NGLULayout.AddPage( _sources, _productEdits, _productItemIds );
          break;
      }

      return rc;
    }

    /// <summary>
    /// Forwarded as given; the stored lists are not updated.
    /// </summary>
    public bool InsertPage( ISource[] sources, ProductEdits[] productEdits, int pageIndex  )
    {
      bool rc = false;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.InsertPage( sources, productEdits, pageIndex );
          break;
      }

      return rc;
    }

    public bool InsertPage( ISource[] sources, ProductEdits[] productEdits, string[] productItemIds, int pageIndex  )
    {
      bool rc = false;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.InsertPage( sources, productEdits, productItemIds, pageIndex );
          break;
      }

      return rc;
    }

    public bool DeletePage( int pageIndex  )
    {
      bool rc = false;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.DeletePage( pageIndex );
          break;
      }

      return rc;
    }

    /// <summary>
    /// Appends the edits to the stored list, creating it if needed, but does not append the
    /// sources. The selector receives the caller's arrays, not the rebuilt snapshots.
    /// </summary>
    public bool AddImageToPage( ISource[] sources, ProductEdits[] productEdits, int pageIndex )
    {
      bool rc = false;

      if( _productEditsAL == null )
        _productEditsAL = new ArrayList( productEdits.Length );

      for( int i = 0; i < productEdits.Length; ++i )
        _productEditsAL.Add( productEdits[ i ] );

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          _sources      = GetISourceArray( );
          _productEdits = GetProductEditsArray( );
          rc = _NGLULayout.AddImageToPage( sources, productEdits, pageIndex );
          break;
      }

      return rc;
    }

    /// <summary>
    /// Appends each edit and its id at the same index. The loop runs over productEdits.Length, so
    /// productItemIds needs at least that many entries and both stored lists must already exist.
    /// </summary>
    public bool AddImageToPage( ISource[] sources, ProductEdits[] productEdits, string[] productItemIds, int pageIndex )
    {
      bool rc = false;

      for( int i = 0; i < productEdits.Length; ++i )
      {
        _productEditsAL.Add( productEdits[ i ] );
        _productItemIdsAL.Add( productItemIds[ i ] );
      }

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.AddImageToPage( sources, productEdits, productItemIds, pageIndex );
          break;
      }

      return rc;
    }

    public bool AddNGLULayouts( System.Collections.Generic.List<NGLUXMLPage> page, int numImages )
    {
      bool rc = false;
      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.AddNGLULayouts( page, numImages );
          break;
      }
      return rc;
    }

    /// <summary>
    /// Queries the selector whatever the mode, then in NGLU or AUTO mode sets the mode from the
    /// answer: true selects NGLU and false selects AUTO. For example, an unsupported image count
    /// leaves AUTO set, so later MakeImageBigger calls take the regeneration branch. NONE stays
    /// NONE.
    /// </summary>
    public bool IsLayoutSupported( double width, double height, int numImages )
    {
      bool rc = _NGLULayout.IsLayoutSupported( width, height, numImages );

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          if( rc )
            _layoutMode = LayoutMode.NGLU;
          else
            _layoutMode = LayoutMode.AUTO;
          break;
      }

      return rc;
    }

    public bool SaveLayout( int numImages, int pageIndex )
    {
      bool rc = false;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.SaveLayout( numImages, pageIndex );
          break;
      }

      return rc;
    }

    public bool RemoveImageFromPage( ISource[] sources, int pageIndex )
    {
      bool rc = false;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.RemoveImageFromPage( sources, pageIndex );
          break;
      }

      return rc;
    }

    /// <summary>
    /// Drops only the first given id from the stored ids, and only if it is found (IndexOf gives -1
    /// otherwise); stored sources and edits are left alone. Errors such as an empty array are
    /// ignored before the call is forwarded.
    /// </summary>
    public bool RemoveImageFromPage( string[] productItemIds, int pageIndex )
    {
      bool rc = false;

      try
      {
        int m = _productItemIdsAL.IndexOf( productItemIds[ 0 ] );
        if( m >= 0 )
          _productItemIdsAL.RemoveAt( m );
      }
      catch( Exception )
      {
      }

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.RemoveImageFromPage( productItemIds, pageIndex );
          break;
      }

      return rc;
    }

    /// <summary>
    /// Returns 0 in NONE mode.
    /// </summary>
    public int GetNumberOfPages( )
    {
      int n = 0;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          n = _NGLULayout.GetNumberOfPages( );
          break;
      }

      return n;
    }

    public INGLUPageLayout GetPageLayout( int pageIndex )
    {
      INGLUPageLayout wrapper = null;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          wrapper = _NGLULayout.GetPageLayout( pageIndex );
          break;
      }

      return wrapper;
    }

    public INGLUPageLayout GetPageLayout( int pageIndex, string title )
    {
      INGLUPageLayout wrapper = null;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          wrapper = _NGLULayout.GetPageLayout( pageIndex, title );
          break;
      }

      return wrapper;
    }

    public string[] GetPageLayout( )
    {
      string[] wrapper = null;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
          break;
        case LayoutMode.AUTO:
          break;
      }

      return wrapper;
    }

    public bool CanGetNextLayoutPage( int pageIndex )
    {
      bool rc = false;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.CanGetNextLayoutPage( pageIndex );
          break;
      }

      return rc;
    }

    public bool CanGetPreviousLayoutPage( int pageIndex )
    {
      bool rc = false;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.CanGetPreviousLayoutPage( pageIndex );
          break;
      }

      return rc;
    }

    public INGLUPageLayout GetNextPageLayout( int pageIndex )
    {
      INGLUPageLayout rc = null;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.GetNextPageLayout( pageIndex );
          break;
      }

      return rc;
    }

    public INGLUPageLayout GetPreviousPageLayout( int pageIndex )
    {
      INGLUPageLayout rc = null;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.GetPreviousPageLayout( pageIndex );
          break;
      }

      return rc;
    }

    public INGLUPageLayout GetThisPageLayout( int pageIndex, int layoutIndex )
    {
      INGLUPageLayout rc = null;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.GetThisPageLayout( pageIndex, layoutIndex );
          break;
      }

      return rc;
    }

    public bool SwapImages( ISource[] sources, int pageIndex )
    {
      bool rc = false;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.SwapImages( sources, pageIndex );
          break;
      }

      return rc;
    }

    public bool SwapImages( string[] productItemIds, int pageIndex )
    {
      bool rc = false;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.SwapImages( productItemIds, pageIndex );
          break;
      }

      return rc;
    }

    public bool ReverseCycleImages( int pageIndex )
    {
      bool rc = false;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.ReverseCycleImages( pageIndex );
          break;
      }

      return rc;
    }

    public bool CycleImages( int pageIndex )
    {
      bool rc = false;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.CycleImages( pageIndex );
          break;
      }

      return rc;
    }

    /// <summary>
    /// In AUTO mode a false answer from the selector falls back to the helper's answer for the
    /// region, so true can also mean a new layout could be generated.
    /// </summary>
    public bool CanMakeImageBigger( ISource[] sources, int pageIndex, bool IsLeftMargin, string regionID )
    {
      bool rc = false;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
          rc = _NGLULayout.CanMakeImageBigger( sources, pageIndex, IsLeftMargin );
          break;

        case LayoutMode.AUTO:
          rc = _NGLULayout.CanMakeImageBigger( sources, pageIndex, IsLeftMargin );
          if( !rc )
            rc = _AUTOLayout.CanMakeImageBigger( regionID );
          break;
      }

      return rc;
    }

    /// <summary>
    /// Id-based version of the same fallback. In AUTO mode regionID must parse as an integer or
    /// Convert.ToInt32 throws.
    /// </summary>
    public bool CanMakeImageBigger( string[] productItemIds, int pageIndex, bool IsLeftMargin, string regionID )
    {
      bool rc = false;
      string _pageTitle;
      int _regionID;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
          rc = _NGLULayout.CanMakeImageBigger( productItemIds, pageIndex, IsLeftMargin );
          break;

        case LayoutMode.AUTO:
          rc = _NGLULayout.CanMakeImageBigger( productItemIds, pageIndex, IsLeftMargin );
          if( !rc )
          {
            _pageTitle = _NGLULayout.GetPageLayoutTitle( pageIndex );
            _regionID = Convert.ToInt32( regionID );
            INGLUPageLayout pageLayout = (INGLUPageLayout)GetPageLayout( pageIndex, _pageTitle );
            INGLURegion region = pageLayout.GetRegion( _regionID );
            rc = _AUTOLayout.CanMakeImageBigger( regionID );
          }
          break;
      }

      return rc;
    }

    public int GetCurrentLayoutIndex( int pageIndex )
    {
      int rc = 0;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.GetCurrentLayoutIndex( pageIndex );
          break;
      }

      return rc;
    }

    public INGLUPageLayout MakeImageSmaller( ISource[] sources, int pageIndex, bool IsLeftMargin, int layoutIndex )
    {
      INGLUPageLayout rc = null;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.MakeImageSmaller( sources, pageIndex, IsLeftMargin, layoutIndex );
          break;

      }

      return rc;
    }

    public INGLUPageLayout MakeImageSmaller( string[] productItemIds, int pageIndex, bool IsLeftMargin, int layoutIndex )
    {
      INGLUPageLayout rc = null;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.MakeImageSmaller( productItemIds, pageIndex, IsLeftMargin, layoutIndex );
          break;

      }

      return rc;
    }

    /// <summary>
    /// If the selector can grow the image, the growth is applied in both modes, and in AUTO mode
    /// the helper's regions are then synced to the resulting layout title. Otherwise AUTO mode
    /// rebuilds the page.
    /// </summary>
    public INGLUPageLayout MakeImageBigger( ISource[] sources, int pageIndex, bool IsLeftMargin, string pageTitle, string regionID )
    {
      INGLUPageLayout rc = null;
      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
          rc = _NGLULayout.MakeImageBigger( sources, pageIndex, IsLeftMargin, pageTitle, regionID );
          break;

        case LayoutMode.AUTO:
          if( _NGLULayout.CanMakeImageBigger( sources, pageIndex, IsLeftMargin ) )
          {
            rc = _NGLULayout.MakeImageBigger( sources, pageIndex, IsLeftMargin, pageTitle, regionID );
            _AUTOLayout.UpdateRegions( rc.Title );
          }
          else
          {
            // Gives the helper the current page's regions before the page is deleted, so the
            // generated layout starts from them.
            string currentPageTitle = _NGLULayout.GetPageLayoutTitle( pageIndex );
            _AUTOLayout.UpdateRegions( currentPageTitle );

            // The page is deleted and the layout built before AddPage2 adds a page again, so the
            // new layout is already registered with the selector when the page returns.
            DeletePage( pageIndex );
            // regionID must be an integer string here.
            _AUTOLayout.GrowRegion = Convert.ToInt32( regionID );
            // Returns an empty title if the helper produced no layout.
            string newPageTitle = BuildNGLULayouts( );
            AddPage2( );
            rc = _NGLULayout.MakeImageBigger( sources, pageIndex, IsLeftMargin, newPageTitle, "" );
            // Caps the extra growth at ten steps and stops as soon as the selector cannot grow
            // further. For example, with three more growths allowed, passes 1 to 3 grow, pass 4
            // breaks, and rc holds the third result.
            int n = 0;
            while( n < 10 )
            {
              ++n;
              if( !_NGLULayout.CanMakeImageBigger( sources, pageIndex, IsLeftMargin ) )
                break;

              rc = _NGLULayout.MakeImageBigger( sources, pageIndex, IsLeftMargin, newPageTitle, "" );
            }
          }
          break;
      }

      return rc;
    }

    /// <summary>
    /// Same flow as the ISource overload, keyed by item ids. AddPage2 here needs the stored id
    /// list.
    /// </summary>
    public INGLUPageLayout MakeImageBigger( string[] productItemIds, int pageIndex, bool IsLeftMargin, string pageTitle, string regionID )
    {
      INGLUPageLayout rc = null;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
          rc = _NGLULayout.MakeImageBigger( productItemIds, pageIndex, IsLeftMargin, pageTitle, regionID );
          break;

        case LayoutMode.AUTO:
          if( _NGLULayout.CanMakeImageBigger( productItemIds, pageIndex, IsLeftMargin ) )
          {
            rc = _NGLULayout.MakeImageBigger( productItemIds, pageIndex, IsLeftMargin, pageTitle, regionID );
            _AUTOLayout.UpdateRegions( rc.Title );
          }
          else
          {
            string currentPageTitle = _NGLULayout.GetPageLayoutTitle( pageIndex );
            _AUTOLayout.UpdateRegions( currentPageTitle );

            DeletePage( pageIndex );
            _AUTOLayout.GrowRegion = Convert.ToInt32( regionID );
            string newPageTitle = BuildNGLULayouts( );
            AddPage2( );
            INGLUPageLayout pageLayout = (INGLUPageLayout)this.GetPageLayout( pageIndex, newPageTitle );
            rc = _NGLULayout.MakeImageBigger( productItemIds, pageIndex, IsLeftMargin, newPageTitle, "" );
            int n = 0;
            while( n < 10 )
            {
              ++n;
              if( !_NGLULayout.CanMakeImageBigger( productItemIds, pageIndex, IsLeftMargin ) )
                break;

              rc = _NGLULayout.MakeImageBigger( productItemIds, pageIndex, IsLeftMargin, newPageTitle, "" );
            }
          }
          break;
      }

      return rc;
    }

    /// <summary>
    /// Plain forward with no AUTO fallback, unlike the title and region overloads.
    /// </summary>
    public INGLUPageLayout MakeImageBigger( ISource[] sources, int pageIndex, bool IsLeftMargin )
    {
      INGLUPageLayout rc = null;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.MakeImageBigger( sources, pageIndex, IsLeftMargin );
          break;

      }

      return rc;
    }

    public INGLUPageLayout MakeImageBigger( string[] productItemIds, int pageIndex, bool IsLeftMargin )
    {
      INGLUPageLayout rc = null;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.MakeImageBigger( productItemIds, pageIndex, IsLeftMargin );
          break;

      }

      return rc;
    }

    /// <summary>
    /// Forwarded; returns 0 in NONE mode.
    /// </summary>
    public int GetNumberOfNGLUXMLLayouts( int numImages )
    {
      int rc = 0;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.GetNumberOfNGLUXMLLayouts( numImages );
          break;
      }

      return rc;
    }

    public int GetNumberOfNGLUPageLayouts( int numImages )
    {
      int rc = 0;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
        case LayoutMode.AUTO:
          rc = _NGLULayout.GetNumberOfNGLUPageLayouts( numImages );
          break;
      }

      return rc;
    }

    /// <summary>
    /// True only in AUTO mode; NONE and NGLU both give false.
    /// </summary>
    public bool IsAutoNGLULayout( )
    {
      bool rc = false;

      switch( _layoutMode )
      {
        case LayoutMode.NGLU:
          rc = false;
          break;

        case LayoutMode.AUTO:
          rc = true;
          break;
      }

      return rc;
    }

    /// <summary>
    /// Appends the given arrays without ids and never removes anything.
    /// </summary>
    public bool BuildNGLULayouts( double pageWidth, double pageHeight, ISource[] sources, ProductEdits[] productEdits, int numImages )
    {
      return BuildNGLULayouts( pageWidth, pageHeight, sources, productEdits, null, numImages, false );
    }

    /// <summary>
    /// Either removes the entry at productItemid[0]'s position from the stored sources and edits,
    /// or appends the given arrays. It then calls IsLayoutSupported, which also sets the mode. It
    /// generates and registers layouts only when there is no supported layout, so true means
    /// layouts were generated, and false means the selector already had one.
    /// </summary>
    public bool BuildNGLULayouts( double pageWidth, double pageHeight, ISource[] sources, ProductEdits[] productEdits, string[] productItemid, int numImages, bool removeSources )
    {
      bool rc = false;

      if( removeSources && productItemid != null )
      {
        int m = _productItemIdsAL.IndexOf( productItemid[ 0 ] );
        if( m >= 0 )
        {
          try
          {
            // Errors here, such as a position past the end of the sources list, are ignored.
            _sourcesAL.RemoveAt( m );
            _productEditsAL.RemoveAt( m );
          }
          catch( Exception )
          {
          }
        }
      }
      else
      {
        if( _sourcesAL == null )
          _sourcesAL = new ArrayList( sources.Length );
        for( int i = 0; i < sources.Length; ++i )
          _sourcesAL.Add( sources[ i ] );

        if( _productEditsAL == null )
          _productEditsAL = new ArrayList( productEdits.Length );
        for( int i = 0; i < productEdits.Length; ++i )
          _productEditsAL.Add( productEdits[ i ] );
      }

      if( !IsLayoutSupported( pageWidth, pageHeight, numImages ) )
      {
        _sources = GetISourceArray( );
        _productEdits = GetProductEditsArray( );
        // The helper builds from the whole stored lists at the new page size, not just from the
        // arguments.
        _AUTOLayout.PageWidth = pageWidth;
        _AUTOLayout.PageHeight = pageHeight;
        System.Collections.Generic.List<NGLUXMLPage> layoutPages = _AUTOLayout.BuildNGLULayouts( _sources, _productEdits );
        if( layoutPages.Count > 0 )
          _NGLULayout.AddNGLULayouts( layoutPages, _sources.Length );
        rc = true;
      }
      return rc;
    }

    /// <summary>
    /// Builds layouts from the helper's current state (its regions and GrowRegion), registers them
    /// using the stored source count as the image count, and returns the first generated page's
    /// title or an empty string.
    /// </summary>
    public string BuildNGLULayouts( )
    {
      string pageTitle = "";
      _sources = GetISourceArray( );
      System.Collections.Generic.List<NGLUXMLPage> layoutPages = _AUTOLayout.BuildNGLULayouts( 1 );
      if( layoutPages.Count > 0 )
      {
        _NGLULayout.AddNGLULayouts( layoutPages, _sources.Length );
        pageTitle = layoutPages[ 0 ].Title;
      }
      return pageTitle;
    }

    /// <summary>
    /// Passed through to the helper that generates layouts; the selector never receives these
    /// values.
    /// </summary>
    public double SizeChangeFactor
    {
      get { return _AUTOLayout.SizeChangeFactor; }
      set { _AUTOLayout.SizeChangeFactor = value; }
    }

    public double VaryFactor
    {
      get { return _AUTOLayout.VaryFactor; }
      set { _AUTOLayout.VaryFactor = value; }
    }

    public double EdgeWidth
    {
      get { return _AUTOLayout.EdgeWidth; }
      set { _AUTOLayout.EdgeWidth = value; }
    }

    public float SpaceFactor
    {
      get { return _AUTOLayout.SpaceFactor; }
      set { _AUTOLayout.SpaceFactor = value; }
    }

    /// <summary>
    /// Progress reporting covers the helper's layout generation.
    /// </summary>
    public void SetProgressEventHandler( NGLUPageLayoutHelper.NGLUPageLayoutProgressHandler onLayoutProgress )
    {
      _AUTOLayout.SetProgressEventHandler( onLayoutProgress );
    }

    /// <summary>
    /// Entries that are not ISource become null through the as cast. _sourcesAL must already exist.
    /// </summary>
    private ISource[] GetISourceArray( )
    {
      ISource[] items = new ISource[ _sourcesAL.Count ];

      for( int i = 0; i < _sourcesAL.Count; ++i )
        items[ i ] = _sourcesAL[ i ] as ISource;

      return items;
    }

    private ProductEdits[] GetProductEditsArray( )
    {
      ProductEdits[] items = new ProductEdits[ _productEditsAL.Count ];

      for( int i = 0; i < _productEditsAL.Count; ++i )
        items[ i ] = _productEditsAL[ i ] as ProductEdits;

      return items;
    }

    /// <summary>
    /// Throws if no ids were ever stored, since _productItemIdsAL is then null.
    /// </summary>
    private string[] GetProductItemIdsArray( )
    {
      string[] items = new string[ _productItemIdsAL.Count ];

      for( int i = 0; i < _productItemIdsAL.Count; ++i )
        items[ i ] = _productItemIdsAL[ i ] as string;

      return items;
    }
  }
}
