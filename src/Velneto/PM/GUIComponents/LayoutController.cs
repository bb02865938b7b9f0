/*
 * Wraps a layout selector and a WPF visual layout editor so that page operations and interactive
 * edits all reach one shared current layout. Most public methods forward to the selector when one
 * is set, and return 0, false, null or NaN when it is not. The Get*Layout, MakeImageBigger and
 * MakeImageSmaller methods store the selector's answer in the current layout instead of returning
 * it. Assigning an editor subscribes this controller's handlers to its events; those handlers find
 * regions or text boxes in the current layout by product item ID or unique ID and write or delete
 * attribute values on them. Callers therefore select a layout through a Get* call before editor
 * events, PostProcess or RenderLayers can act on it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Controls;
using System.Collections.Generic;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;

using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.Styles;

using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.TileLayout;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The edit handlers are virtual and are subscribed through delegates bound to those virtual
    /// methods, so a subclass override is the method the editor actually calls.
    /// </summary>
    public class LayoutController
    {
        #region Member data
        /// <summary>
        /// Kept so the WPFVisualLayoutEditor setter can unsubscribe from the previous editor; while
        /// it is null, no editor events reach this controller.
        /// </summary>
        protected WPFVisualLayout _WPFLayoutEditor = null;
        /// <summary>
        /// The layout that every edit handler, PostProcess and RenderLayers work on. The
        /// Get*Layout, GetThisPageLayout, GetPageSpecificLayout, MakeImageBigger and
        /// MakeImageSmaller methods replace it, and several of them set it to null when no selector
        /// is set.
        /// </summary>
        protected Velneto.RetailPlatform.NGLU.INGLUPageLayout _Currentlayout;
        /// <summary>
        /// Source of pages and layouts; when this is null, every forwarding method below does
        /// nothing and returns its default value.
        /// </summary>
        protected Velneto.RetailPlatform.NGLU.INGLULayoutSelector _NGLULayoutSelector = null;
        /// <summary>
        /// Raised after undo, redo and reset with the affected product IDs or with null, and only
        /// when a current layout exists at that moment.
        /// </summary>
        public event UpdateUI UpdateUIEvent = null;

        #endregion
        public LayoutController()
        {
            // Passes true to the selector constructor and calls Init before any page call can
            // reach the selector.
            _NGLULayoutSelector = new Velneto.RetailPlatform.NGLU.NGLULayoutSelector(true);
            _NGLULayoutSelector.Init();
        }

        public LayoutController(Velneto.RetailPlatform.NGLU.INGLULayoutSelector ngluLayoutSelector)
        {
            // Uses the given selector as is, without calling Init on it; passing null makes every
            // forwarding method return its default.
            _NGLULayoutSelector = ngluLayoutSelector;
        }

        public WPFVisualLayout WPFVisualLayoutEditor
        {
            get { return _WPFLayoutEditor;}
            // Keeps the handlers attached to exactly one editor. The old editor is unsubscribed
            // before the field changes, so it stops calling into this controller. Assigning the
            // same editor again removes and re-adds the handlers rather than doubling them.
            set
            {
                if (_WPFLayoutEditor != null)
                {
                    UnregisterEditorEvents();
                }
                _WPFLayoutEditor = value;
                // Assigning null only detaches; no handlers are attached until a non-null editor
                // is set.
                if (value != null)
                {
                    RegisterEditorEvents();
                }
            }
        }

        public INGLULayoutSelector NGLULayoutSelector
        {
            get { return _NGLULayoutSelector; }
            // Replacing the selector leaves the current layout alone, so it may still come from
            // the previous selector until a Get* call runs.
            set { _NGLULayoutSelector = value; }
        }

        public INGLUPageLayout Currentlayout
        {
            get { return _Currentlayout; }
            // Same effect as SetPageLayout: no editor or UI notification follows the change.
            set { _Currentlayout = value; }
        }

        /// <summary>
        /// SwapElements reads this as CurrentPage - 1, so it holds a one-based page number;
        /// CurrentPage 1 addresses selector page index 0. The default of 0 would send index -1.
        /// </summary>
        public int CurrentPage
        {
            get;
            set;
        }

        /// <summary>
        /// GetNumberOfPages
        /// </summary>
        /// <returns></returns>
        public int GetNumberOfPages()
        {
            int pages = 0;
            // Without a selector the count is 0, so loops over pages run zero times.
            if (_NGLULayoutSelector != null)
            {
                pages = _NGLULayoutSelector.GetNumberOfPages();
            }
            return pages;
        }

        /// <summary>
        /// SetPageLayout
        /// </summary>
        /// <param name="layout"></param>
        public void SetPageLayout(INGLUPageLayout layout)
        {
            // Bypasses the selector, so any layout can be set. The undo, redo, add-to-undo and
            // reset handlers cast it to NGLUBaseLayout, so for those handlers it must be of that
            // type.
            _Currentlayout = layout;
        }

        /// <summary>
        /// GetPageLayout
        /// </summary>
        /// <param name="currentLayout"></param>
        public void GetPageLayout(int currentLayout)
        {
            // The selector's answer is stored rather than returned, so read Currentlayout
            // afterwards. With no selector the current layout is cleared to null, and later edit
            // events then do nothing.
            if (_NGLULayoutSelector != null)
            {
                _Currentlayout = _NGLULayoutSelector.GetPageLayout(currentLayout);
            }
            else
            {
                _Currentlayout = null;
            }
        }

        /// <summary>
        /// GetPageLayout
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="title"></param>
        public void GetPageLayout(int pageIndex, string title)
        {
            // Looks the layout up by page index and title, with the same storing and clearing rule
            // as the one-argument overload.
            if (_NGLULayoutSelector != null)
            {
                _Currentlayout = _NGLULayoutSelector.GetPageLayout(pageIndex, title);
            }
            else
            {
                _Currentlayout = null;
            }
        }


        /// <summary>
        /// GetPageLayout
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="layoutIndex"></param>
        public void GetPageLayout(int pageIndex, int layoutIndex)
        {
            // Looks the layout up by page index and layout index, storing or clearing the current
            // layout in the same way.
            if (_NGLULayoutSelector != null)
            {
                _Currentlayout = _NGLULayoutSelector.GetPageLayout(pageIndex, layoutIndex);
            }
            else
            {
                _Currentlayout = null;
            }
        }

        /// <summary>
        /// GetNumberOfNGLUPageLayouts
        /// </summary>
        /// <param name="currentLayout"></param>
        /// <returns></returns>
        public int GetNumberOfNGLUPageLayouts(int currentLayout)
        {
            int numPageLayouts = 0;
            // Returns 0 when no selector exists, which cannot be told apart from a page that has
            // no layouts.
            if (_NGLULayoutSelector != null)
            {
                numPageLayouts = _NGLULayoutSelector.GetNumberOfNGLUPageLayouts(currentLayout);
            }
            return numPageLayouts;
        }
        
        /// <summary>
        /// GetNextPageLayout
        /// </summary>
        /// <param name="currentLayout"></param>
        public void GetNextPageLayout(int currentLayout)
        {
            // Stores the selector's next layout for the given value; a null selector clears the
            // current layout.
            if (_NGLULayoutSelector != null)
            {
                _Currentlayout = _NGLULayoutSelector.GetNextPageLayout(currentLayout);
            }
            else
            {
                _Currentlayout = null;
            }
        }

        /// <summary>
        /// GetPreviousPageLayout
        /// </summary>
        /// <param name="currentLayout"></param>
        public void GetPreviousPageLayout(int currentLayout)
        {
            // Stores the selector's previous layout for the given value; a null selector clears
            // the current layout.
            if (_NGLULayoutSelector != null)
            {
                _Currentlayout = _NGLULayoutSelector.GetPreviousPageLayout(currentLayout);
            }
            else
            {
                _Currentlayout = null;
            }
        }
        
        /// <summary>
        /// GetCurrentLayoutIndex
        /// </summary>
        /// <param name="currentLayout"></param>
        /// <returns></returns>
        public int GetCurrentLayoutIndex(int currentLayout)
        {
            // 0 is returned both when no selector exists and when the selector reports index 0, so
            // the value alone does not tell these cases apart.
            int currLayoutIndex = 0;
            if (_NGLULayoutSelector != null)
            {
                currLayoutIndex = _NGLULayoutSelector.GetCurrentLayoutIndex(currentLayout);
            }
            return currLayoutIndex;
        }
        
        /// <summary>
        /// SetLayoutMargin
        /// </summary>
        /// <param name="leftMargin"></param>
        /// <param name="topMargin"></param>
        /// <param name="rightMargin"></param>
        /// <param name="bottomMargin"></param>
        public void SetLayoutMargin(double leftMargin, double topMargin, double rightMargin, double bottomMargin, bool bCompositeMargin)
        {
            // The margins and the composite flag pass through unchanged; without a selector the
            // call is silently ignored.
            if (_NGLULayoutSelector != null)
            {
                _NGLULayoutSelector.SetLayoutMargin(leftMargin, topMargin, rightMargin, bottomMargin, bCompositeMargin);
            }
        }

        /// <summary>
        /// Gets or Sets the Gutter property
        /// </summary>
        public double Gutter
        {
            get
            {
                if (_NGLULayoutSelector != null)
                {
                    return _NGLULayoutSelector.Gutter;
                }
                else
                {
                    // NaN marks that no selector is present. Test for it with double.IsNaN,
                    // because NaN == NaN is false.
                    return double.NaN;
                }
            }
            set
            {
                // Setting the value without a selector discards it; it is not kept for a later
                // selector.
                if (_NGLULayoutSelector != null)
                {
                    _NGLULayoutSelector.Gutter = value;
                }
            }
        }

        /// <summary>
        /// Gets or Sets the HasMargin property
        /// </summary>
        public bool HasMargin
        {
            get
            {
                if (_NGLULayoutSelector != null)
                {
                    return _NGLULayoutSelector.HasMargin;
                }
                else
                {
                    // Reports false when no selector exists.
                    return false;
                }
            }
            set
            {
                // Setting the value without a selector discards it.
                if (_NGLULayoutSelector != null)
                {
                    _NGLULayoutSelector.HasMargin = value;
                }
            }
        }
        
        /// <summary>
        /// SetPageSize
        /// </summary>
        /// <param name="Width"></param>
        /// <param name="Height"></param>
        /// <param name="margin"></param>
        /// <param name="ProductPath"></param>
        public void SetPageSize(double Width, double Height, double margin, string ProductPath)
        {
            // Forwards size, margin and product path; the three-argument overload further down
            // leaves out the path.
            if (_NGLULayoutSelector != null)
            {
                _NGLULayoutSelector.SetPageSize(Width, Height, margin, ProductPath);
            }
        }

        /// <summary>
        /// Gets or Sets the CompositeProductFolder property
        /// </summary>
        public string CompositeProductFolder
        {
            get 
            {
                if (_NGLULayoutSelector != null)
                {
                    return _NGLULayoutSelector.CompositeProductFolder;
                }
                else
                {
                    // Returns null rather than an empty string when no selector exists.
                    return null;
                }
            }
            set
            {
                if (_NGLULayoutSelector != null)
                {
                    _NGLULayoutSelector.CompositeProductFolder = value;
                }
            }
        }

        /// <summary>
        /// AddPage
        /// </summary>
        /// <param name="IProds"></param>
        /// <returns></returns>
        public bool AddPage(IProductCompoundInputLayoutInfo[] IProds)
        {
            bool retval = false;
            // Returns the selector's success flag; false also covers the case with no selector.
            if (_NGLULayoutSelector != null)
            {
                retval = _NGLULayoutSelector.AddPage(IProds);
            }
            return retval;
        }

        public bool AddPage(IProductCompoundInputLayoutInfo[] IProds, Velneto.RetailPlatform.Styles.ILayoutStyle layoutStyle)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // Always passes false as the selector's last argument, so callers of this wrapper
                // cannot change that argument.
                retval = _NGLULayoutSelector.AddPage(IProds, layoutStyle,false);
            }
            return retval;
        }

        public bool AddPage(Velneto.RetailPlatform.Input.ISource[] pageSources, Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits[] productEdits, string[] productItemIds)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // Passes null as the layout style; the next overload lets the caller supply one.
                retval = _NGLULayoutSelector.AddPage(pageSources, productEdits, productItemIds, null);
            }
            return retval;
        }

        public bool AddPage(Velneto.RetailPlatform.Input.ISource[] pageSources, Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits[] productEdits, string[] productItemIds, Velneto.RetailPlatform.Styles.ILayoutStyle layoutStyle)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                retval = _NGLULayoutSelector.AddPage(pageSources, productEdits, productItemIds, layoutStyle);
            }
            return retval;
        }

        /// <summary>
        /// SetPageSize
        /// </summary>
        /// <param name="Width"></param>
        /// <param name="Height"></param>
        /// <param name="margin"></param>
        public void SetPageSize(double Width, double Height, double margin)
        {
            // Same as the four-argument overload but without a product path.
            if (_NGLULayoutSelector != null)
            {
                _NGLULayoutSelector.SetPageSize(Width, Height, margin);
            }
        }

        /// <summary>
        /// AddPageSpread
        /// </summary>
        /// <param name="IProds"></param>
        /// <param name="layoutStyle"></param>
        /// <returns></returns>
        public bool AddPageSpread(IProductCompoundInputLayoutInfo[] IProds, Velneto.RetailPlatform.Styles.ILayoutStyle layoutStyle)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // Returns the selector's result, or false when no selector exists.
                retval = _NGLULayoutSelector.AddPageSpread(IProds, layoutStyle);
            }
            return retval;
        }


        /// <summary>
        /// AddLayouts
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="layoutStyle"></param>
        /// <returns></returns>
        public bool AddLayouts(int pageIndex, Velneto.RetailPlatform.Styles.ILayoutStyle[] layoutStyle)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // Passes null for the selector's third argument.
                retval = _NGLULayoutSelector.AddLayouts(pageIndex, layoutStyle, null);
            }
            return retval;
        }

        /// <summary>
        /// ReAnalyze
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public bool ReAnalyzeInputs(int pageIndex)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // Returns the selector's result, or false without a selector; the current layout
                // is not reassigned.
                retval = _NGLULayoutSelector.ReAnalyzeInputs(pageIndex);
            }
            return retval;
        }

        /// <summary>
        /// InsertPage
        /// </summary>
        /// <param name="IProds"></param>
        /// <param name="_currentPage"></param>
        /// <param name="layoutStyle"></param>
        /// <returns></returns>
        public bool InsertPage(IProductCompoundInputLayoutInfo[] IProds, int _currentPage, Velneto.RetailPlatform.Styles.ILayoutStyle layoutStyle)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // _currentPage is forwarded as the insert position, and false is fixed as the last
                // argument, as in AddPage with a style.
                retval = _NGLULayoutSelector.InsertPage(IProds, _currentPage, layoutStyle, false);
            }
            return retval;
        }

        /// <summary>
        /// DeletePage
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public bool DeletePage(int pageIndex)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // Deleting a page does not reassign the current layout held here; that happens
                // only through a later Get* call.
                retval = _NGLULayoutSelector.DeletePage(pageIndex);
            }
            return retval;
        }

        /// <summary>
        /// AddImageToPage
        /// </summary>
        /// <param name="IProds"></param>
        /// <param name="pageIndex"></param>
        /// <param name="layoutStyle"></param>
        /// <returns></returns>
        public bool AddImageToPage(IProductCompoundInputLayoutInfo[] IProds, int pageIndex, Velneto.RetailPlatform.Styles.ILayoutStyle layoutStyle)
        {
            bool bSuccess = false;
            if (_NGLULayoutSelector != null)
            {
                // Identifies the images through layout info objects and applies the given style;
                // returns false without a selector.
                bSuccess = _NGLULayoutSelector.AddImageToPage(IProds, pageIndex, layoutStyle);
            }
            return bSuccess;
        }

        public bool AddImageToPage(Velneto.RetailPlatform.Input.ISource[] pageSources, Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits[] productEdits, string[] productItemIds, int pageIndex)
        {
            bool bSuccess = false;
            if (_NGLULayoutSelector != null)
            {
                // Identifies the images by sources, edits and item IDs instead of layout info
                // objects.
                bSuccess = _NGLULayoutSelector.AddImageToPage(pageSources, productEdits, productItemIds, pageIndex);
            }
            return bSuccess;
        }

        /// <summary>
        /// This overload takes the concrete LayoutStyle type, unlike AddImageToPage, which takes
        /// ILayoutStyle.
        /// </summary>
        public bool RemoveImageFromPage(IProductCompoundInputLayoutInfo[] IProds, int pageIndex, Velneto.RetailPlatform.Styles.LayoutStyle layoutStyle)
        {
            bool bSuccess = false;
            if (_NGLULayoutSelector != null)
            {
                bSuccess = _NGLULayoutSelector.RemoveImageFromPage(IProds, pageIndex, layoutStyle);
            }
            return bSuccess;
        }

        public bool RemoveImageFromPage(Velneto.RetailPlatform.Input.ISource[] pageSources, int pageIndex)
        {
            bool bSuccess = false;
            if (_NGLULayoutSelector != null)
            {
                // Identifies the images to remove by their sources.
                bSuccess = _NGLULayoutSelector.RemoveImageFromPage(pageSources, pageIndex);
            }
            return bSuccess;
        }

        public bool RemoveImageFromPage(string[] productItemIds, int pageIndex)
        {
            bool bSuccess = false;
            if (_NGLULayoutSelector != null)
            {
                // Identifies the images to remove by product item IDs.
                bSuccess = _NGLULayoutSelector.RemoveImageFromPage(productItemIds, pageIndex);
            }
            return bSuccess;
        }

        /// <summary>
        /// ResetPages
        /// </summary>
        /// <returns></returns>
        public bool ResetPages()
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // Resets pages in the selector only; the current layout held here keeps its
                // previous value.
                retval = _NGLULayoutSelector.ResetPages();
            }
            return retval;
        }

        /// <summary>
        /// CanGetNextLayout
        /// </summary>
        /// <returns></returns>
        public bool CanGetNextLayoutPage(int pageIndex)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // A query only; nothing is stored, and false also means that no selector exists.
                retval = _NGLULayoutSelector.CanGetNextLayoutPage(pageIndex);
            }
            return retval;
        }

        /// <summary>
        /// CanGetPreviousLayout
        /// </summary>
        /// <returns></returns>
        public bool CanGetPreviousLayoutPage(int pageIndex)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // A query only; nothing is stored, and false also means that no selector exists.
                retval = _NGLULayoutSelector.CanGetPreviousLayoutPage(pageIndex);
            }
            return retval;
        }

        /// <summary>
        /// GetThisPageLayout
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="layoutIndex"></param>
        public void GetThisPageLayout(int pageIndex, int layoutIndex)
        {
            // Unlike GetPageLayout, a null selector leaves the current layout unchanged instead of
            // clearing it.
            if (_NGLULayoutSelector != null)
            {
                _Currentlayout = _NGLULayoutSelector.GetThisPageLayout(pageIndex, layoutIndex);
            }
        }

        /// <summary>
        /// GetPageSpecificLayout
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="title"></param>
        /// <param name="styleId"></param>
        public void GetPageSpecificLayout(int pageIndex, string title, string styleId)
        {
            // Like GetThisPageLayout, a null selector leaves the current layout unchanged.
            if (_NGLULayoutSelector != null)
            {
                _Currentlayout = _NGLULayoutSelector.GetPageSpecificLayout(pageIndex, title, styleId);
            }
        }

        /// <summary>
        /// GetNumberOfNGLUXMLLayouts
        /// </summary>
        /// <param name="numberImages"></param>
        public int GetNumberOfNGLUXMLLayouts(int numberImages)
        {
            int retval = 0;
            if (_NGLULayoutSelector != null)
            {
                // Forwards the image count and returns 0 when no selector exists.
                retval = _NGLULayoutSelector.GetNumberOfNGLUXMLLayouts(numberImages);
            }
            return retval;
        }

        /// <summary>
        /// CycleImages
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public bool CycleImages(int pageIndex)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // Changes the image order through the selector; the current layout field is not
                // reassigned here.
                retval = _NGLULayoutSelector.CycleImages(pageIndex);
            }
            return retval;
        }

        /// <summary>
        /// SwapImages
        /// </summary>
        /// <param name="IProds"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public bool SwapImages(IProductCompoundInputLayoutInfo[] IProds, int pageIndex)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // Identifies the images through layout info objects.
                retval = _NGLULayoutSelector.SwapImages(IProds, pageIndex);
            }
            return retval;
        }

        public bool SwapImages(Velneto.RetailPlatform.Input.ISource[] pageSources, int pageIndex)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // Identifies the images through sources.
                retval = _NGLULayoutSelector.SwapImages(pageSources, pageIndex);
            }
            return retval;
        }

        /// <summary>
        /// Cycle images in revers order
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public bool ReverseCycleImages(int pageIndex)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // Same forwarding as CycleImages, with the opposite direction handled by the
                // selector.
                retval = _NGLULayoutSelector.ReverseCycleImages(pageIndex);
            }
            return retval;
        }

        /// <summary>
        /// CanMakeImageBigger
        /// </summary>
        /// <param name="productCompoundInputLayoutInfo"></param>
        /// <param name="pageIndex"></param>
        /// <param name="isLeftMargin"></param>
        /// <returns></returns>
        public bool CanMakeImageBigger(IProductCompoundInputLayoutInfo productCompoundInputLayoutInfo, int pageIndex, bool isLeftMargin)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // A query only; nothing is stored.
                retval = _NGLULayoutSelector.CanMakeImageBigger(productCompoundInputLayoutInfo, pageIndex, isLeftMargin);
            }
            return retval;
        }

        public bool CanMakeImageBigger(Velneto.RetailPlatform.Input.ISource[] pageSources, int pageIndex, bool isLeftMargin)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                retval = _NGLULayoutSelector.CanMakeImageBigger(pageSources, pageIndex, isLeftMargin);
            }
            return retval;
        }

        public bool CanMakeImageBigger(string[] productItemID, int pageIndex, bool isLeftMargin)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                retval = _NGLULayoutSelector.CanMakeImageBigger(productItemID, pageIndex, isLeftMargin);
            }
            return retval;
        }
        /// <summary>
        /// MakeImageBigger
        /// </summary>
        /// <param name="productCompoundInputLayoutInfo"></param>
        /// <param name="pageIndex"></param>
        /// <param name="isLeftMargin"></param>
        /// <returns></returns>
        public bool MakeImageBigger(IProductCompoundInputLayoutInfo productCompoundInputLayoutInfo, int pageIndex, bool isLeftMargin)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // The check runs first and the layout is replaced only when it passes, so a
                // refused enlargement leaves the current layout as it was. The method returns the
                // check result.
                retval = _NGLULayoutSelector.CanMakeImageBigger(productCompoundInputLayoutInfo, pageIndex, isLeftMargin);
                if (retval)
                {
                    _Currentlayout = _NGLULayoutSelector.MakeImageBigger(productCompoundInputLayoutInfo, pageIndex, isLeftMargin);
                }
            }
            return retval;
        }

        public bool MakeImageBigger(Velneto.RetailPlatform.Input.ISource[] pageSources, int pageIndex, bool isLeftMargin)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // Same check-then-replace order as the layout-info overload, with images
                // identified by sources.
                retval = _NGLULayoutSelector.CanMakeImageBigger(pageSources, pageIndex, isLeftMargin);
                if (retval)
                {
                    _Currentlayout = _NGLULayoutSelector.MakeImageBigger(pageSources, pageIndex, isLeftMargin);
                }
            }
            return retval;
        }

        public bool MakeImageBigger(string[] productItemID, int pageIndex, bool isLeftMargin)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // This overload calls MakeImageBigger without asking CanMakeImageBigger first, and
                // stores whatever the selector returns.
                _Currentlayout = _NGLULayoutSelector.MakeImageBigger(productItemID, pageIndex, isLeftMargin);
            }
            return retval;
        }


        /// <summary>
        /// MakeImageBigger
        /// </summary>
        /// <param name="pageSources"></param>
        /// <param name="pageIndex"></param>
        /// <param name="isLeftMargin"></param>
        /// <param name="title"></param>
        /// <param name="regionID"></param>
        /// <returns></returns>
        public bool MakeImageBigger(Velneto.RetailPlatform.Input.ISource[] pageSources, int pageIndex, bool isLeftMargin, string title, string regionID)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // Also skips the check; the title and region ID are forwarded unchanged along with
                // the sources.
                _Currentlayout = _NGLULayoutSelector.MakeImageBigger(pageSources, pageIndex, isLeftMargin, title, regionID);
            }
            return retval;
        }

        public bool MakeImageBigger(string[] productItemID, int pageIndex, bool isLeftMargin, string title, string regionID)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // Also skips the check; it identifies images by product item IDs and forwards the
                // title and region ID unchanged.
                _Currentlayout = _NGLULayoutSelector.MakeImageBigger(productItemID, pageIndex, isLeftMargin, title, regionID);
            }
            return retval;
        }


        public bool SwapImages(string[] productItemIds, int pageIndex)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // Identifies the images by product item IDs; SwapElements calls the selector's
                // matching overload directly.
                retval = _NGLULayoutSelector.SwapImages(productItemIds, pageIndex);
            }
            return retval;
        }

        /// <summary>
        /// CanMakeImageSmaller
        /// </summary>
        /// <param name="productCompoundInputLayoutInfo"></param>
        /// <param name="pageIndex"></param>
        /// <param name="isLeftMargin"></param>
        /// <returns></returns>
        public bool CanMakeImageSmaller(IProductCompoundInputLayoutInfo productCompoundInputLayoutInfo, int pageIndex, bool isLeftMargin)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // A query only; nothing is stored.
                retval = _NGLULayoutSelector.CanMakeImageSmaller(productCompoundInputLayoutInfo, pageIndex, isLeftMargin);
            }
            return retval;
        }

        public bool CanMakeImageSmaller(Velneto.RetailPlatform.Input.ISource[] pageSources, int pageIndex, bool isLeftMargin)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                retval = _NGLULayoutSelector.CanMakeImageSmaller(pageSources, pageIndex, isLeftMargin);
            }
            return retval;
        }

        public bool CanMakeImageSmaller(string[] productItemID, int pageIndex, bool isLeftMargin)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                retval = _NGLULayoutSelector.CanMakeImageSmaller(productItemID, pageIndex, isLeftMargin);
            }
            return retval;
        }
        /// <summary>
        /// MakeImageSmaller
        /// </summary>
        /// <param name="productCompoundInputLayoutInfo"></param>
        /// <param name="pageIndex"></param>
        /// <param name="isLeftMargin"></param>
        /// <param name="layoutIndex"></param>
        /// <returns></returns>
        public void MakeImageSmaller(IProductCompoundInputLayoutInfo productCompoundInputLayoutInfo, int pageIndex, bool isLeftMargin, int layoutIndex)
        {
            if (_NGLULayoutSelector != null)
            {
                // No check is made before shrinking. Call CanMakeImageSmaller first when a refusal
                // must leave the layout untouched. The layoutIndex is forwarded unchanged.
                _Currentlayout = _NGLULayoutSelector.MakeImageSmaller(productCompoundInputLayoutInfo, pageIndex, isLeftMargin, layoutIndex);
            }
        }

        public void MakeImageSmaller(Velneto.RetailPlatform.Input.ISource[] pageSources, int pageIndex, bool isLeftMargin, int layoutIndex)
        {
            if (_NGLULayoutSelector != null)
            {
                // Same as the layout-info overload, with images identified by sources.
                _Currentlayout = _NGLULayoutSelector.MakeImageSmaller(pageSources, pageIndex, isLeftMargin, layoutIndex);
            }
        }

        public void MakeImageSmaller(string[] productItemID, int pageIndex, bool isLeftMargin, int layoutIndex)
        {
            if (_NGLULayoutSelector != null)
            {
                // Same as the layout-info overload, with images identified by product item IDs.
                _Currentlayout = _NGLULayoutSelector.MakeImageSmaller(productItemID, pageIndex, isLeftMargin, layoutIndex);
            }
        }

        /// <summary>
        /// AddNGLULayouts
        /// </summary>
        /// <param name="singlePage"></param>
        /// <param name="numRegions"></param>
        /// <returns></returns>
        public bool AddNGLULayouts(List<NGLUXMLPage> singlePage, int numRegions)
        {
            bool bSuccess = false;
            if (_NGLULayoutSelector != null)
            {
                // Returns the selector's result, or false when no selector exists.
                bSuccess = _NGLULayoutSelector.AddNGLULayouts(singlePage, numRegions);
            }
            return bSuccess;
        }

        /// <summary>
        /// IsLayoutSupported
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="numImages"></param>
        /// <returns></returns>
        public bool IsLayoutSupported(double width, double height, int numImages)
        {
            bool supported = false;
            if (_NGLULayoutSelector != null)
            {
                // Returns false whenever no selector exists.
                supported = _NGLULayoutSelector.IsLayoutSupported(width, height, numImages);
            }
            return supported;
        }

        /// <summary>
        /// MaxNumImagesPerPage
        /// </summary>
        /// <returns></returns>
        public int MaxNumImagesPerPage()
        {
            int maxImages = 0;
            if (_NGLULayoutSelector != null)
            {
                // Returns 0 when no selector exists.
                maxImages = _NGLULayoutSelector.MaxNumImagesPerPage();
            }
            return maxImages;
        }

        /// <summary>
        /// AddNonLayoutInputsToPage
        /// </summary>
        /// <param name="IProds"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public bool AddNonLayoutInputsToPage(IProductCompoundInputLayoutInfo[] IProds, int pageIndex)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // Returns the selector's result, or false when no selector exists.
                retval = _NGLULayoutSelector.AddNonLayoutInputsToPage(IProds, pageIndex);
            }
            return retval;
        }

        /// <summary>
        /// Gets or Sets the IsSinglePageProduct property
        /// </summary>
        public bool IsSinglePageProduct 
        {
            get
            {
                // Reads false when no selector exists; a value set without a selector is
                // discarded.
                bool bResult = false;
                if (_NGLULayoutSelector != null)
                {
                    bResult = _NGLULayoutSelector.IsSinglePageProduct;
                }
                return bResult;
            }

            set 
            {
                if (_NGLULayoutSelector != null)
                {
                    _NGLULayoutSelector.IsSinglePageProduct = value;
                }
            }
        }

        /// <summary>
        /// DeleteNonLayoutInputsFromPage
        /// </summary>
        /// <param name="elementIds"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public bool DeleteNonLayoutInputsFromPage(string[] elementIds, int pageIndex)
        {
            bool retval = false;
            if (_NGLULayoutSelector != null)
            {
                // Elements are identified by their IDs; returns false without a selector.
                retval = _NGLULayoutSelector.DeleteNonLayoutInputsFromPage(elementIds, pageIndex);
            }
            return retval;
        }

        public void PostProcess()
        {
            // Only layouts of type NGLUBaseLayout have their edits post-processed; a null layout
            // or another layout type is skipped without error.
            if (_Currentlayout != null)
            {
                NGLUBaseLayout layout = _Currentlayout as NGLUBaseLayout;
                if (layout != null)
                {
                    layout.PostProcessLayoutEdits();
                }
            }
        }
        #region Editor events

        /// <summary>
        /// Bound to the editor's swap event; it delegates to SwapElements, which outside callers
        /// can also use or override.
        /// </summary>
        protected virtual bool WPFvlctl_SwapNodesEvent(LayoutElement first, LayoutElement second)
        {
            return SwapElements(first, second);
        }

        /// <summary>
        /// Maps two editor elements to IDs the current layout knows, asks the selector to swap them
        /// on page CurrentPage - 1, and on success clears geometry edits and notifies the UI with
        /// both IDs.
        /// </summary>
        public virtual bool SwapElements(LayoutElement first, LayoutElement second)
        {
            bool ret = false;
            string firstId = "";
            string second1Id = "";
            // With no current layout nothing is swapped and false is returned.
            if (_Currentlayout != null)
            {

                // Only regions whose object is an INGLUImage take part, and within those only the
                // first text box is compared.
                for (int i = 0; i < _Currentlayout.GetNumberOfRegions(); i++)
                {
                    INGLURegion r1 = _Currentlayout.GetRegion(i);
                    INGLUImage img1 = r1.GetMyObject() as INGLUImage;
                    INGLUTextBox txtBox = null;
                    int numText = r1.GetNumberOfNGLUTextBox();
                    if (0 < numText)
                    {
                        txtBox = r1.GetNGLUTextBox(0);
                    }
                    if (img1 != null)
                    {
                        // The branches are tried in order, so a region matched by the first
                        // element is not also tested against the second. A product ID match is
                        // kept from the earliest matching region, while a text unique ID match
                        // overwrites earlier ones.
                        if (!string.IsNullOrEmpty(first.ProductId) && first.ProductId.CompareTo(img1.ProductItemID) == 0)
                        {
                            if (string.IsNullOrEmpty(firstId))
                            {
                                firstId = first.ProductId;
                            }
                        }
                        else if (txtBox != null && !string.IsNullOrEmpty(first.UniqueID) && first.UniqueID.CompareTo(txtBox.TextboxLayoutInfo.UniqueID) == 0)
                        {
                            firstId = first.UniqueID;
                        }
                        else if (!string.IsNullOrEmpty(second.ProductId) && second.ProductId.CompareTo(img1.ProductItemID) == 0)
                        {
                            if (string.IsNullOrEmpty(second1Id))
                            {
                                second1Id = second.ProductId;
                            }
                        }
                        else if (txtBox != null && !string.IsNullOrEmpty(second.UniqueID) && second.UniqueID.CompareTo(txtBox.TextboxLayoutInfo.UniqueID) == 0)
                        {
                            second1Id = second.UniqueID;
                        }
                    }
                }
                // An element that matched nothing contributes an empty string, so the array always
                // has two entries, in first, second order.
                List<string> productIds = new List<string>();
                productIds.Add(firstId);
                productIds.Add(second1Id);
                // Selector page indices are zero-based here: CurrentPage 2 sends page index 1.
                if (_NGLULayoutSelector.SwapImages(productIds.ToArray<string>(), CurrentPage-1))
                {
                    // Geometry edits are cleared (true) while graphic edits such as border and
                    // shadow are kept (false), and UpdateUIEvent receives the two IDs.
                    WPFvlctl_ResetEditsEvent(true, false, productIds.ToArray<string>());
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Records the editor's image placement as region attributes; no layout computation happens
        /// here.
        /// </summary>
        protected virtual bool WPFvlctl_GeometryEditsEvent(string productItemID, double Xloc, double Yloc, double width, double height, double rotationAngle, double scale, double zOrder)
        {
            bool ret = false;
            if ((_Currentlayout != null) && (productItemID != null))
            {
                // Searches the regions in order and stops at the first one whose image has the
                // given product item ID, so a duplicate ID in a later region is not updated.
                for (int i = 0; i < _Currentlayout.GetNumberOfRegions(); i++)
                {
                    INGLURegion r1 = _Currentlayout.GetRegion(i);
                    INGLUImage img1 = r1.GetMyObject() as INGLUImage;
                    if ((r1 != null) && (img1 != null) && (productItemID.CompareTo(img1.ProductItemID) == 0))
                    {
                        // All seven values are written together, and a reset of image geometries
                        // removes the same seven names.
                        r1.SetAttribute("UERotationAngle", rotationAngle);
                        r1.SetAttribute("UEImageLayoutXloc", Xloc);
                        r1.SetAttribute("UEImageLayoutWidth", width);
                        r1.SetAttribute("UEImageLayoutYloc", Yloc);
                        r1.SetAttribute("UEImageLayoutHeight", height);
                        r1.SetAttribute("UEScale", scale);
                        r1.SetAttribute("UEZorder", zOrder);
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Public, unlike the other handlers, so it can be called directly as well as through the
        /// editor event.
        /// </summary>
        public bool _WPFLayoutEditor_TextColorEditsEvent(string UniqueID, string fontColor, string fontName)
        {
            bool ret = false;
            if ((_Currentlayout != null) && (UniqueID != null))
            {
                // No break follows a match, so every region whose first text box has this unique
                // ID is updated.
                for (int i = 0; i < _Currentlayout.GetNumberOfRegions(); i++)
                {
                    INGLURegion r1 = _Currentlayout.GetRegion(i);
                    if (r1 != null)
                    {
                        int numText = r1.GetNumberOfNGLUTextBox();
                        if (0 < numText)
                        {
                            INGLUTextBox txt = r1.GetNGLUTextBox(0);
                            if (txt != null && UniqueID.CompareTo(txt.TextboxLayoutInfo.UniqueID) == 0)
                            {
                                // An empty or null colour or font name leaves the existing
                                // attribute as it is, so each can be changed on its own.
                                if (!string.IsNullOrEmpty(fontColor))
                                {
                                    txt.SetAttribute("UEFontColor", fontColor.Clone());
                                }
                                if (!string.IsNullOrEmpty(fontName))
                                {
                                    txt.SetAttribute("UEFontName", (fontName.Clone()));
                                }
                            }
                        }
                    }
                }
            }
            return ret;
        }

        protected virtual bool _WPFLayoutEditor_TextGeometeryEditsEvent(string UniqueID, double Xloc, double Yloc, double width, double height, double rotationAngle, double vScale, double fontScale)
        {
            // Records text box placement and size as attributes on the first text box of the
            // matching region.
            bool ret = false;
            if ((_Currentlayout != null) && (UniqueID != null))
            {
                for (int i = 0; i < _Currentlayout.GetNumberOfRegions(); i++)
                {
                    INGLURegion r1 = _Currentlayout.GetRegion(i);
                    if (r1 != null)
                    {
                        int numText = r1.GetNumberOfNGLUTextBox();
                        if (0 < numText)
                        {
                            INGLUTextBox txt = r1.GetNGLUTextBox(0);
                            // Stops at the first region whose first text box has the given unique
                            // ID.
                            if (txt != null && UniqueID.CompareTo(txt.TextboxLayoutInfo.UniqueID) == 0)
                            {
                                txt.SetAttribute("UETextRotationAngle", rotationAngle);
                                txt.SetAttribute("UETextBoxXloc", Xloc);
                                txt.SetAttribute("UETextBoxWidth", width);
                                txt.SetAttribute("UETextBoxYloc", Yloc);
                                txt.SetAttribute("UETextBoxHeight", height);
                                // The font size is stored as an absolute value derived from the
                                // layout's base size: FontPointSize 12 with fontScale 1.5 stores
                                // 18.
                                txt.SetAttribute("UEFontSize", (txt.TextboxLayoutInfo.FontPointSize * fontScale));
                                txt.SetAttribute("UEScale", vScale);
                                Console.WriteLine("UETextBoxHeight: " + height.ToString());
                                break;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Applies the background colour to every region of the current layout, not just one.
        /// </summary>
        protected virtual bool WPFvlctl_BackgroundEditsEvent(string backGroundColor, string backgroundSource)
        {
            bool ret = false;
            if (_Currentlayout != null)
            {
                for (int i = 0; i < _Currentlayout.GetNumberOfRegions(); i++)
                {
                    INGLURegion r1 = _Currentlayout.GetRegion(i);
                    if (r1 != null)
                    {
                        // An empty or null colour leaves each region's colour unchanged, yet the
                        // handler still returns true when any non-null region exists.
                        if (!string.IsNullOrEmpty(backGroundColor))
                        {
                            r1.SetAttribute("UEBackgroundColor", backGroundColor.Clone());
                        }

                        ret = true;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Shadow settings apply page-wide: every non-null region receives the same six values.
        /// </summary>
        protected virtual bool _WPFLayoutEditor_ShadowEditsEvent(double shadowBlurRadius, double shadowBlurRadiusFactor, double shadowOffset, double shadowOffsetFactor, double shadowOpacity, string shadowColor)
        {
            bool ret = false;
            if (_Currentlayout != null)
            {
                for (int i = 0; i < _Currentlayout.GetNumberOfRegions(); i++)
                {
                    INGLURegion r1 = _Currentlayout.GetRegion(i);
                    if (r1 != null)
                    {
                        r1.SetAttribute("UEShadowBlurRadius", shadowBlurRadius);
                        r1.SetAttribute("UEShadowBlurRadiusFactor", shadowBlurRadiusFactor);
                        r1.SetAttribute("UEShadowOffset", shadowOffset);
                        r1.SetAttribute("UEShadowOffsetFactor", shadowOffsetFactor);
                        r1.SetAttribute("UEShadowOpacity", shadowOpacity);
                        r1.SetAttribute("UEShadowColor", shadowColor.Clone());
                        ret = true;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Steps back one undo entry on the base layout; when nothing can be undone, all geometry
        /// and graphic edits are reset instead.
        /// </summary>
        protected virtual bool WPFvlctl_UndoOneElementEvent()
        {
            bool ret = false;
            if (_Currentlayout != null)
            {
                // The cast requires the current layout to be an NGLUBaseLayout; any other type
                // throws an InvalidCastException here.
                NGLUBaseLayout l = (NGLUBaseLayout)(_Currentlayout);
                if (l != null)
                {
                    bool bNewUserEdits = l.IsNewUserEdits;
                    if (l.UndoOneElement())
                    {
                        ret = true;
                    }
                    else
                    {
                        // The reset raises UpdateUIEvent with null itself, so in this branch
                        // listeners are notified twice.
                        WPFvlctl_ResetEditsEvent(true, true, null);
                        ret = true;
                    }
                    if (UpdateUIEvent != null)
                    {
                        // Listeners receive null rather than a list of product IDs.
                        UpdateUIEvent(null);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Listeners are notified whether or not a redo step was available; the return value shows
        /// which.
        /// </summary>
        protected virtual bool WPFvlctl_RedoOneElementEvent()
        {
            bool ret = false;
            if (_Currentlayout != null)
            {
                NGLUBaseLayout l = (NGLUBaseLayout)(_Currentlayout);
                if (l != null)
                {
                    if (l.RedoOneElement())
                    {
                        ret = true;
                    }
                    if (UpdateUIEvent != null)
                    {
                        UpdateUIEvent(null);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// An entry is queued only when the layout reports new user edits, unless bForce is true.
        /// Returns the base layout's result, or false when nothing was queued.
        /// </summary>
        public bool WPFvlctl_AddToUndoQueueEvent(bool bForce = false)
        {
            bool ret = false;
            if (_Currentlayout != null)
            {
                NGLUBaseLayout l = (NGLUBaseLayout)(_Currentlayout);
                if (l != null && (l.IsNewUserEdits || bForce))
                {
                    ret = l.AddToUndoQueue();
                }
            }
            return ret;
        }
        /// <summary>
        /// Deletes the user-edit attributes written by the handlers in this class, in two
        /// independent groups chosen by the flags, then notifies listeners.
        /// </summary>
        protected virtual bool WPFvlctl_ResetEditsEvent(bool bResetImageGeometries, bool bResetGraphicEdits, string[] productIds)
        {
            bool ret = false;
            if (_Currentlayout != null)
            {
                NGLUBaseLayout l = (NGLUBaseLayout)(_Currentlayout);
                if (l != null)
                {
                    for (int i = 0; i < _Currentlayout.GetNumberOfRegions(); i++)
                    {
                        NGLURegion r1 = _Currentlayout.GetRegion(i);
                        if (r1 != null)
                        {
                            // Graphic group: region-level background, border, font colour and
                            // shadow attributes, matching what the border, background and shadow
                            // handlers write.
                            if (bResetGraphicEdits)
                            {
                                r1.DeleteAttribute("UEBackgroundColor");
                                r1.DeleteAttribute("UEBorderColor");
                                r1.DeleteAttribute("UEFontColor");
                                r1.DeleteAttribute("UEBorderThicknessFactor");
                                r1.DeleteAttribute("UEBorderThickness");
                                r1.DeleteAttribute("UEShadowBlurRadius");
                                r1.DeleteAttribute("UEShadowBlurRadiusFactor");
                                r1.DeleteAttribute("UEShadowOffset");
                                r1.DeleteAttribute("UEShadowOffsetFactor");
                                r1.DeleteAttribute("UEShadowOpacity");
                                r1.DeleteAttribute("UEShadowColor");
                            }
                            // Geometry group: the seven image attributes from the geometry handler
                            // plus the first text box's attributes. The text box's font colour is
                            // cleared here, with geometry, and not with the graphic group.
                            if (bResetImageGeometries)
                            {
                                r1.DeleteAttribute("UERotationAngle");
                                r1.DeleteAttribute("UEImageLayoutXloc");
                                r1.DeleteAttribute("UEImageLayoutWidth");
                                r1.DeleteAttribute("UEImageLayoutYloc");
                                r1.DeleteAttribute("UEImageLayoutHeight");
                                r1.DeleteAttribute("UEScale");
                                r1.DeleteAttribute("UEZorder");
                                int numText = r1.GetNumberOfNGLUTextBox();
                                if (0 < numText)
                                {
                                    // Only the first text box is reset, which is the same one the
                                    // text handlers edit.
                                    NGLUTextBox txt = (NGLUTextBox)(r1.GetNGLUTextBox(0));
                                    if (txt != null)
                                    {
                                        txt.DeleteAttribute("UETextRotationAngle");
                                        txt.DeleteAttribute("UETextBoxXloc");
                                        txt.DeleteAttribute("UETextBoxWidth");
                                        txt.DeleteAttribute("UETextBoxYloc");
                                        txt.DeleteAttribute("UETextBoxHeight");
                                        txt.DeleteAttribute("UEScale");
                                        txt.DeleteAttribute("UEZorder");
                                        txt.DeleteAttribute("UEFontColor");
                                        txt.DeleteAttribute("UERotationAngle");
                                    }
                                }
                            }
                        }
                    }
                    // Listeners are notified with the given IDs even when both flags are false.
                    if (UpdateUIEvent != null)
                    {
                        UpdateUIEvent(productIds);
                    }
                    ret = true;
                }
            }
            return ret;
        }

        protected virtual bool WPFvlctl_BorderEditsEvent(string borderColor, double borderThicknessFactor, double borderThickness)
        {
            // Applies border settings to every non-null region and returns true if any exists.
            bool ret = false;
            if (_Currentlayout != null)
            {
                for (int i = 0; i < _Currentlayout.GetNumberOfRegions(); i++)
                {
                    INGLURegion r1 = _Currentlayout.GetRegion(i);
                    if (r1 != null)
                    {
                        // An empty or null colour leaves each region's border colour unchanged.
                        if (!string.IsNullOrEmpty(borderColor))
                        {
                            r1.SetAttribute("UEBorderColor", borderColor.Clone());
                        }
                        // The thickness values are written as a pair when at least one is
                        // positive: (0, 2) stores factor 0 and thickness 2, while (0, 0) or
                        // negative values leave both stored values unchanged.
                        if ((0 < borderThicknessFactor) || (0 < borderThickness))
                        {
                            r1.SetAttribute("UEBorderThicknessFactor", borderThicknessFactor);
                            r1.SetAttribute("UEBorderThickness", borderThickness);
                        }
                        ret = true;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Produces one mask file for each image region of the current layout inside a single
        /// generate session.
        /// </summary>
        public void  RenderLayers()
        {
            if ((Currentlayout != null) && (0 < Currentlayout.GetNumberOfRegions()))
            {
                if ((Currentlayout != null) && (0 < Currentlayout.GetNumberOfRegions()))
                {
                    // StartGenerate runs before any GenerateMaskFile call, with 300 passed as is,
                    // and DisposeGenerate runs after the last one.
                    Currentlayout.StartGenerate(300);
                    for (int i = 0; i < Currentlayout.GetNumberOfRegions(); i++)
                    {
                        NGLURegion r1 = Currentlayout.GetRegion(i);
                        if (r1 != null)
                        {
                            INGLUImage image = r1.GetImage();
                            // Regions without an image produce no file.
                            if (image != null)
                            {
                                Roi roi = null;
                                // Generate the file paths for shadow, mask, user graphic files
                                string filePath = null;
                                string productItemId = image.ProductItemID;
                                string regionId = r1.RegionID.ToString();
                                filePath = productItemId + regionId;
                                filePath = filePath + "shadow";

                                filePath = "h:\\temp\\" + filePath + ".png"; //Test!

                                filePath = productItemId + regionId;
                                filePath = filePath + "graphic";
                                filePath = "h:\\temp\\" + filePath + ".png"; //Test!

                                filePath = productItemId + regionId;
                                filePath = filePath + "mask";
                                // The mask path joins the product item ID, the region ID and
                                // "mask" under the system temp folder: product P7 in region 4
                                // gives P74mask.png in that folder.
                                filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), filePath + ".png");
                                Currentlayout.GenerateMaskFile(filePath, image.ProductItemID, out roi);
                            }
                        }
                    }
                    Currentlayout.DisposeGenerate();
                }
            }
        }
        #endregion

        #region Protected methods.
        /// <summary>
        /// Subscribes every edit handler. Each delegate targets a virtual method, so overrides in a
        /// subclass receive the events.
        /// </summary>
        private void RegisterEditorEvents()
        {
            _WPFLayoutEditor.SwapNodesEvent += new SwapNodes(WPFvlctl_SwapNodesEvent);
            _WPFLayoutEditor.GeometryEditsEvent += new ElementGeometeryEdits(WPFvlctl_GeometryEditsEvent);
            _WPFLayoutEditor.TextGeometeryEditsEvent += new TextGeometeryEdits(_WPFLayoutEditor_TextGeometeryEditsEvent);
            _WPFLayoutEditor.TextColorEditsEvent += new TextColorEdits(_WPFLayoutEditor_TextColorEditsEvent);
            _WPFLayoutEditor.BorderEditsEvent += new BorderEdits(WPFvlctl_BorderEditsEvent);
            _WPFLayoutEditor.BackgroundEditsEvent += new BackgroundEdits(WPFvlctl_BackgroundEditsEvent);
            _WPFLayoutEditor.ShadowEditsEvent += new ShadowEdits(_WPFLayoutEditor_ShadowEditsEvent);
            _WPFLayoutEditor.ResetEditsEvent += new ResetEdits(WPFvlctl_ResetEditsEvent);
            _WPFLayoutEditor.AddToUndoQueueEvent += new AddToUndoQueue(WPFvlctl_AddToUndoQueueEvent);
            _WPFLayoutEditor.RedoOneElementEvent += new RedoOneElement(WPFvlctl_RedoOneElementEvent);
            _WPFLayoutEditor.UndoOneElementEvent += new UndoOneElement(WPFvlctl_UndoOneElementEvent);
        }

        /// <summary>
        /// Mirrors RegisterEditorEvents event by event. Removal works with new delegate instances
        /// because delegates with the same target and method compare equal. Any handler added there
        /// must also be removed here, or the old editor keeps calling this controller.
        /// </summary>
        private void UnregisterEditorEvents()
        {
            _WPFLayoutEditor.SwapNodesEvent -= new SwapNodes(WPFvlctl_SwapNodesEvent);
            _WPFLayoutEditor.GeometryEditsEvent -= new ElementGeometeryEdits(WPFvlctl_GeometryEditsEvent);
            _WPFLayoutEditor.TextGeometeryEditsEvent -= new TextGeometeryEdits(_WPFLayoutEditor_TextGeometeryEditsEvent);
            _WPFLayoutEditor.TextColorEditsEvent -= new TextColorEdits(_WPFLayoutEditor_TextColorEditsEvent);
            _WPFLayoutEditor.BorderEditsEvent -= new BorderEdits(WPFvlctl_BorderEditsEvent);
            _WPFLayoutEditor.BackgroundEditsEvent -= new BackgroundEdits(WPFvlctl_BackgroundEditsEvent);
            _WPFLayoutEditor.ShadowEditsEvent -= new ShadowEdits(_WPFLayoutEditor_ShadowEditsEvent);
            _WPFLayoutEditor.ResetEditsEvent -= new ResetEdits(WPFvlctl_ResetEditsEvent);
            _WPFLayoutEditor.AddToUndoQueueEvent -= new AddToUndoQueue(WPFvlctl_AddToUndoQueueEvent);
            _WPFLayoutEditor.RedoOneElementEvent -= new RedoOneElement(WPFvlctl_RedoOneElementEvent);
            _WPFLayoutEditor.UndoOneElementEvent -= new UndoOneElement(WPFvlctl_UndoOneElementEvent);
        }
        #endregion
    }
}
