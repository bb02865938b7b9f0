/*
 * Builds a one-page NGLU layout preview from a single placeholder bitmap repeated once per image
 * hole, and records how many layouts the selector produced. Assigning NumImageHoles triggers the
 * rebuild: it resolves and loads the style file, clears the selector's first page, sets the page
 * size from the product dimensions and margin, then adds a page from a clone of the loaded style.
 * LayoutStyle, ProductWidth, ProductHeight and Orientation only store values, so they must be set
 * before NumImageHoles for a rebuild to use them.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows;
using LoggingHelper;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.NGLU.Interfaces;
using Velneto.RetailPlatform.NGLU.Support;
using Velneto.RetailPlatform.Styles;
using Velneto.PM.Common.Utility;
using RpLinq2SqlDLX;


namespace Velneto.PM.GUIComponents
{
    public class ChickletViewerHelper
    {
        #region Private Variables
        private INGLULayoutSelector _NGLULayoutSelector;
        private LayoutStyle _layoutStyle = new LayoutStyle();
        private string _styleFileName;
        private string _stylesFolderName;
        private int _margin;
        private int _numLayouts;
        private int _numImageHoles;
        private int _productWidth = 5;
        private int _productHeight = 5;
        private string _orientation;
        private string _productPath = "NGLUCollage";
        private DlxDbClassesDataContext _dlxDb = null;
        private string _style = null;
        #endregion

        #region Constructor

        public ChickletViewerHelper()
        {
            _NGLULayoutSelector = new NGLULayoutSelector(true);
            // The selector is initialised once here and reused by every later rebuild.
            _NGLULayoutSelector.Init();

            // "square" matches neither branch of the Orientation setter, so the default 5 by 5
            // size stays unchanged.
            Orientation = "square";
            RemoveDefaultLayouts = false;
        }

        #endregion

        #region Private properties

        /// <summary>
        /// The data context is created on first use and kept for all later style lookups.
        /// </summary>
        private DlxDbClassesDataContext DlxDb
        {
            get
            {
                if (_dlxDb == null)
                {
                    _dlxDb = new DlxDbClassesDataContext();
                }
                return _dlxDb;
            }
        }
        #endregion

        #region Private Method

        private void GenerateNGLULayouts()
        {
            List<ISource> srcs = new List<ISource>();
            List<ProductEdits> edits = new List<ProductEdits>();
            List<IProductCompoundInputLayoutInfo> ilos = new List<IProductCompoundInputLayoutInfo>();
            string imgPath = MediaSupport.Instance.GetBitmapPath("ChickletViewerImage");
            // With no bitmap path the method returns early, leaving NumLayouts and the selector's
            // pages as they were.
            if (imgPath.Length < 1)
                return;
            FileImageSource fisrc = new FileImageSource(imgPath);
            bool ok = fisrc.IsOK;
            ImageSource origsrc = fisrc;
            if (origsrc != null)
            {
                // Every hole reuses the same FileImageSource but gets its own ImageEdits and
                // ProductEdits; an exception in one iteration skips only that hole, so arrIlos can
                // end up shorter than NumImageHoles.
                for (int i = 0; i < NumImageHoles; i++)
                {
                    try
                    {
                        srcs.Add(fisrc);
                        ImageEdits edEdits = new ImageEdits((ImageSource)srcs[srcs.Count - 1]);
                        edits.Add(new ProductEdits(edEdits));

                        ilos.Add(edits[edits.Count - 1]);                        
                    }
                    catch (Exception ex)
                    {
                    }
                }                

                // The folder is computed once and then kept for later rebuilds.
                if (_stylesFolderName == null)
                {
                    _stylesFolderName = PathAccessor.GetPath("NGLU-root") + "\\NGLULayoutStyles";
                }
                // _styleFileName is null on the first rebuild and after each LayoutStyle change;
                // the database path for the style identifier wins, otherwise the name falls back
                // to the folder, e.g. style "Grid" gives NGLU-root\NGLULayoutStyles\Grid.xml.
                if (_styleFileName == null)
                {
                    var findStyleFilename = DlxDb.LayoutStyleInfos.Where(ls => ls.LayoutStyleIdentifier == LayoutStyle).FirstOrDefault();
                    if (findStyleFilename != null)
                    {
                        _styleFileName = PathAccessor.Qualify(findStyleFilename.LayoutStyleFilePath);
                    }
                    else
                    {
                        _styleFileName = _stylesFolderName + "\\" + LayoutStyle + ".xml";
                    }
                }

                if (_layoutStyle != null)
                    _layoutStyle.LoadStyle(_styleFileName);

                IProductCompoundInputLayoutInfo[] arrIlos = ilos.ToArray();
                bool ret = false;

                if (_NGLULayoutSelector != null)
                {
                    // Removing the existing page keeps at most one page, so index 0 below always
                    // refers to the page just added.
                    if (_NGLULayoutSelector.GetNumberOfPages() > 0)
                        _NGLULayoutSelector.DeletePage(0);
                    _NGLULayoutSelector.SetPageSize(_productWidth, _productHeight, _margin,  _productPath);
                    // A clone is passed rather than _layoutStyle itself, which LoadStyle reloads
                    // on the next rebuild.
                    ret = _NGLULayoutSelector.AddPage(arrIlos, (ILayoutStyle)_layoutStyle.Clone(), false);

                    INGLUPageLayout list = ret ? _NGLULayoutSelector.GetPageLayout(0) : null;
                    string sDesc = list != null ? list.LayoutStyle.Description.ToLower() : "";
                    // With RemoveDefaultLayouts set, a page whose style description mentions svg
                    // but whose title lacks ".svg" is discarded and the count reported as zero.
                    if (RemoveDefaultLayouts && ret && sDesc.Contains("svg") && !list.Title.Contains(".svg"))
                    {
                        if (_NGLULayoutSelector.GetNumberOfPages() > 0)
                            _NGLULayoutSelector.DeletePage(0);
                        this.NumLayouts = 0;
                    }
                    else
                    {
                        // Otherwise the count comes from page 0, or is zero when AddPage reported
                        // failure.
                        if (ret)
                            NumLayouts = _NGLULayoutSelector.GetNumberOfNGLUPageLayouts(0);
                        else
                            this.NumLayouts = 0;
                    }
                }
            }
        }
        #endregion 

        #region Public Properties
        public string LayoutStyle
        {
            get
            {
                return _style;
            }
            set
            {
                _style = value;
                // Clearing the cached file name makes the next rebuild resolve the new style
                // again.
                _styleFileName = null;
            }
        }

        public int NumLayouts { get; set; }

        public int NumImageHoles
        {
            get
            {
                return this._numImageHoles;
            }
            set
            {
                this._numImageHoles = value;
                // Every assignment rebuilds, even when the value is unchanged.
                GenerateNGLULayouts();
            }
        }

        public int ProductWidth
        {
            get { return _productWidth; }
            // Changing the size alone does not rebuild; it takes effect on the next NumImageHoles
            // assignment.
            set
            {
                _productWidth = value;
            } 
        }

        public int ProductHeight
        {
            get { return _productHeight; }
            set
            {
                _productHeight = value;
            } 
        }

        public string Orientation
        {
            get
            {
                return this._orientation;
            }
            set
            {
                this._orientation = value;

                // Contains is used, so any value holding "landscape" matches; e.g. width 4 and
                // height 6 become 6 and 4, while "portrait" turns 6 by 4 into 4 by 6.
                if (_orientation.Contains("landscape"))
                {
                    if (_productWidth < _productHeight)
                    {
                        int iTempVal = _productWidth;
                        _productWidth = _productHeight;
                        _productHeight = iTempVal;
                    }
                }
                else if (_orientation.Contains("portrait"))
                {
                    if (_productWidth > _productHeight)
                    {
                        int iTempVal = _productWidth;
                        _productWidth = _productHeight;
                        _productHeight = iTempVal;
                    }
                }
            }
        }

        /// <summary>
        /// Callers read the generated page through this selector after setting NumImageHoles.
        /// </summary>
        public INGLULayoutSelector Layouts
        {
            get { return _NGLULayoutSelector; }
        }        
        
        public bool RemoveDefaultLayouts { get; set; }
        #endregion

    }
}
