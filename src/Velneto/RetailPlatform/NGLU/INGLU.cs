namespace Velneto.RetailPlatform.NGLU
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Drawing.Text;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Imaging.Common;
	using Velneto.RetailPlatform.CommonDefs;
    using Velneto.RetailPlatform.Styles;
    using Velneto.RetailPlatform.Input;	

    public partial interface INGLUImage
    {
        IImageSource ImageSourceObj { get;}
        ImageEdits ImageEditsObj { get;}
        ProductEdits ProductEditsObj { get;}

		void SetAttribute(string attributeName, object attributeValue);
		bool HasAttribute(string attributeName);
        object GetAttribute(string attributeName);
    }

    public interface INGLULayoutSelector
    {
        bool Init();   // return false if constructor did not complete properly (bad data or internal system error)

        bool SetPageSize(double width, double height, double margin);
        bool SetPageSize(double width, double height, double margin, int maxNumberOfImages);
        bool SetPageSize(double width, double height, double margin, string productFolder);

        string CompositeProductFolder { get; set; }

        bool HasMargin { get; set; }	
        double Margin { get; set; }

        bool AddNGLULayouts(List<NGLUXMLPage> page, int numImages);
        List<NGLUXMLPage> GetNGLULayouts(int numImages);
        bool IsLayoutSupported(double width, double height, int numImages);

        void SetLayoutMargin(double left, double top, double right, double bottom, bool bUseCompositeMargin = false);
        void SetLayoutMarginAlternates(int pageIndex, double left, double top, double right, double bottom, bool bUseCompositeMargin = false, bool bUseBindingMargin = true);
        void GetLayoutMargin(ref double left, ref double top, ref double right, ref double bottom);

        bool AlternateAlternates(Dictionary<int, int> stategy);
		double Gutter { get; set; }

        int MaxNumImagesPerPage();

        bool SaveLayout(int numImages, int pageIndex);

        //
        // :: ADD PAGE FUNCTIONS
        //
        
        /// Reset (clear) any pages that have previously been added to the composite
        bool ResetPages();

        bool ReAnalyzeInputs(int pageIndex);

        void InsertDummyPlaceHolderPage(int pageIndex);	

        bool InsertPage(ISource[] sources, ProductEdits[] productEdits, int pageIndex);
        bool InsertPage(ISource[] sources, ProductEdits[] productEdits, String[] productItemIds, int pageIndex);
        bool InsertPage(IProductInputImage[] productInputImages, int pageIndex);
        bool InsertPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, bool isFullSpread = false);
		bool InsertPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, ILayoutStyle style, bool isFullSpread = false);
        bool InsertPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, string LayoutTitleID);
        bool InsertPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, string LayoutTitleID, ILayoutStyle style, bool isFullSpread = false);
        bool InsertPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, bool isFullSpread, Roi margin);
        bool InsertPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, ILayoutStyle style, bool isFullSpread, Roi margin);
        bool InsertPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, string LayoutTitleID, ILayoutStyle style, bool isFullSpread, Roi margin);
        bool AddLayouts(int pageIndex, ILayoutStyle[] style, Roi margin = null);

        bool AddPage(ISource[] sources, ProductEdits[] productEdits);
        bool AddPage(ISource[] sources, ProductEdits[] productEdits, String[] productItemIds, ILayoutStyle style = null);
        bool AddPage(IProductInputImage[] productInputImages);
        bool AddPage(IProductCompoundInputLayoutInfo[] productInputs);
        bool AddPage(IProductCompoundInputLayoutInfo[] productInputs, ILayoutStyle style, bool isFullSpread = false);
		bool AddPageSpread(IProductCompoundInputLayoutInfo[] productInputs, ILayoutStyle style);
     
		
        bool DeletePage(int pageIndex);  // Added page MAY be deleted

        //
        // :: ADD IMAGE TO PAGE FUNCTIONS
        //
        
		// USE THIS FUNCTION TO ADD A BUCKET (combination of images and/or text)
		
        bool AddImageToPage(ISource[] sources, ProductEdits[] productEdits, int pageIndex);
		
        bool AddImageToPage(ISource[] sources, ProductEdits[] productEdits, String[] productItemIds, int pageIndex);
        
        bool AddImageToPage(IProductInputImage[] productInputImages, int pageIndex);
        bool AddImageToPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex);
		bool AddImageToPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, ILayoutStyle style);
        bool AddImageToPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, ILayoutStyle style, Roi margin);

        bool AddNonLayoutInputsToPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex);
        bool DeleteNonLayoutInputsFromPage(String[] productIds, int pageIndex);
        //
        // :: REMOVE IMAGE FROM PAGE FUNCTIONS
        //
        
		// THIS FUNCTION OPERATES ON BUCKETS'S NOT ON EACH IMAGE

        bool RemoveImageFromPage(ISource[] sources, int pageIndex);
        bool RemoveImageFromPage(String[] productItemIds, int pageIndex);
        bool RemoveImageFromPage(IProductInputImage[] productInputImages, int pageIndex);
        bool RemoveImageFromPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, Roi margin = null);
		bool RemoveImageFromPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, ILayoutStyle style);


        bool ReplaceExistingImage(IProductCompoundInputLayoutInfo destinationInput, IProductCompoundInputLayoutInfo sourceInput, int pageIndex);

        int GetNumberOfPages();
        int GetNumberOfNGLUXMLLayouts(int numImages);
        int GetNumberOfNGLUPageLayouts(int pageIndex);   // Returns number of layouts for current page image assignment template
        int GetPageLayoutIndex(int pageIndex);
        string GetPageLayoutTitle(int pageIndex);

        INGLUPageLayout GetPageLayout(int pageIndex);  // Used to get the CURRENT Page Layout
        INGLUPageLayout GetPageLayout(int pageIndex, int layoutIndex);   // Get the Full Page Layout for the page at the index specified using the IMAGE ASSIGNMENT TEMPLATE specified by the layoutIndex
        INGLUPageLayout GetPageLayout(int pageIndex, String title);   // Returns the FIRST Page Layout found using the title
		
		INGLUPageLayout GetPageSpecificLayout(int pageIndex, String title);
        INGLUPageLayout GetPageSpecificLayout(int pageIndex, String title, string styleId);
        INGLUPageLayout GetLayoutStyleSpecificLayout(int pageIndex, String styleId);
        INGLUPageLayout GetNewPageLayout(int pageIndex, ILayoutStyle style, string title, int layoutIndex);
        
        INGLUPageLayout GetNextPageLayout(int pageIndex);
        Boolean CanGetNextLayoutPage(int pageIndex);
        Boolean CanGetPreviousLayoutPage(int pageIndex);
        INGLUPageLayout GetPreviousPageLayout(int pageIndex);
        INGLUPageLayout GetThisPageLayout(int pageIndex,int layoutIndex);
        
        bool SwapImages(ISource[] sources, int pageIndex);
        bool SwapImages(String[] productItemIds, int pageIndex);
        bool SwapImages(IProductInputImage[] productInputImages, int pageIndex);   // Calls SetImageOrder after 2nd productInputImage is added
        bool SwapImages(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex);   // Calls SetImageOrder after 2nd productInputImage is added

		// IF regionIDS IS NOT NULL IT WILL USE THE REGION ORDER AS SUPPLIED BY THE HOST MATCHING PRODUCTINPUT ORDER - otherwise regions are used at specified by NGLU after LayoutChange or SignatureChange
        bool SetImageOrder(IProductInputImage[] productInputImages, int pageIndex, String[] regionIDs=null);	// This will do what SwapImages dose when only 2 productInputImages are supplied.
                                                               // Supply productInputImages in the order they appeared in productInputImages when the layout was generated (cronological order)
		bool SetImageOrder(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, string[] regionIDS=null);   // Supply productInputImages in the order they appeared in productInputImages when the layout was generated (cronological order)
        bool CycleImages(int pageIndex);  // ALL images are cycled left to right by 1 position when layout supports CycleImages
        bool ReverseCycleImages(int pageIndex);  // ALL images are cycled right to left by 1 position when layout supports ReverseCycleImage

        bool CanMakeImageBigger(ISource[] sources, int pageIndex, bool IsLeftMargin);   // Returns true if ANY of the images on the assigned Page Layout supports MakeImageBigger for specified margin
        bool CanMakeImageBigger(String[] productItemIds, int pageIndex, bool IsLeftMargin);   // Returns true if ANY of the images on the assigned Page Layout supports MakeImageBigger for specified margin
        bool CanMakeImageBigger(IProductInputImage productInputImage, int pageIndex, bool IsLeftMargin);  // Returns true if productInputImage supports MakeImageBigger for specified margin
        bool CanMakeImageBigger(IProductCompoundInputLayoutInfo productInput, int pageIndex, bool IsLeftMargin);  // Returns true if productInput supports MakeImageBigger for specified margin
        
        bool CanMakeImageSmaller(ISource[] sources, int pageIndex, bool IsLeftMargin);   // Returns true if ANY of the images on the assigned Page Layout supports MakeImageSmaller for specified margin
        bool CanMakeImageSmaller(String[] productItemIds, int pageIndex, bool IsLeftMargin);   // Returns true if ANY of the images on the assigned Page Layout supports MakeImageSmaller for specified margin
        bool CanMakeImageSmaller(IProductInputImage productInputImage, int pageIndex, bool IsLeftMargin);  // Returns true if productInputImage supports MakeImageSmaller for specified margin
        bool CanMakeImageSmaller(IProductCompoundInputLayoutInfo productInput, int pageIndex, bool IsLeftMargin);  // Returns true if productInput supports MakeImageSmaller for specified margin
        int GetCurrentLayoutIndex(int pageIndex);

        // returns same PageLayout if not supported -- check to see if they equal.
        INGLUPageLayout MakeImageBigger(ISource[] sources, int pageIndex, bool IsLeftMargin);   // Get a layout where ANY of the images are bigger for specified margin
        INGLUPageLayout MakeImageBigger(String[] productItemIds, int pageIndex, bool IsLeftMargin);   // Get a layout where ANY of the images are bigger for specified margin
        INGLUPageLayout MakeImageBigger(IProductInputImage productInputImage, int pageIndex, bool IsLeftMargin);  // Get a layout where productInputImage is bigger for specified margin
        INGLUPageLayout MakeImageBigger(IProductCompoundInputLayoutInfo productInput, int pageIndex, bool IsLeftMargin);  // Get a layout where productInputImage is bigger for specified margin
		
        INGLUPageLayout MakeImageBigger(ISource[] sources, int pageIndex, bool IsLeftMargin, string LayoutTitleID, string RegionID);   // Get a layout where ANY of the images are bigger for specified margin		
        INGLUPageLayout MakeImageBigger(String[] productItemIds, int pageIndex, bool IsLeftMargin, string LayoutTitleID, string RegionID);   // Get a layout where ANY of the images are bigger for specified margin
        INGLUPageLayout MakeImageBigger(IProductInputImage productInputImage, int pageIndex, bool IsLeftMargin, string LayoutTitleID, string RegionID);  // Get a layout where productInputImage is bigger for specified margin
        INGLUPageLayout MakeImageBigger(IProductCompoundInputLayoutInfo productInput, int pageIndex, bool IsLeftMargin, string LayoutTitleID, string RegionID);  // Get a layout where productInputImage is bigger for specified margin

        INGLUPageLayout MakeImageSmaller(ISource[] sources, int pageIndex, bool IsLeftMargin, int layoutIndex);   // Get a layout where ANY of the images are smaller for specified margin
        INGLUPageLayout MakeImageSmaller(String[] productItemIds, int pageIndex, bool IsLeftMargin, int layoutIndex);   // Get a layout where ANY of the images are smaller for specified margin
        INGLUPageLayout MakeImageSmaller(IProductInputImage productInputImage, int pageIndex, bool IsLeftMargin, int layoutIndex);  // Get a layout where productInputImage is smaller for specified margin
        INGLUPageLayout MakeImageSmaller(IProductCompoundInputLayoutInfo productInput, int pageIndex, bool IsLeftMargin, int layoutIndex);  // Get a layout where productInputImage is smaller for specified margin
        bool MovePage(int pageFromIndex, int pageToIndex);

        bool IsSinglePageProduct { get; set; }
	    bool UseNonStyleMarginsOnlyForLayoutRegions { get;  set;  }

    }

	public interface INGLUImagePlugin
    {
        // A plugin that can analyze the INGLUImage
        // An implementing plugin had better have a Name
        //    property and a parameterless constructor
        Boolean PerformAnalysis(INGLUImage ngluImage, List<NGLUTextBox> ngluTextBox);

    }


    public interface INGLUMeasureFitPlugin
    {
        // a plugin that can perform a fit measurement
        // An implementing plugin had better have a Name
        //    property and a parameterless constructor
        double PerformMeasurement(INGLUImage ngluImage, List<NGLUTextBox> nglutext, INGLURegion ngluRegion, bool bKeepScore);
    }


    public enum GroupOrientation
    {
        Unknown,
        Horizontal,
        Vertical
    }



    // INGLUPageLayout: the fuller declaration is in Imaging.NGLUBase/include/NGLUInterfaces.cs

    public enum BitmapType
    {
        Drop_Shadow          
    }



    public enum INGLULayoutSelectorPageSize
    {
        Size4x6,
        Size6x8,
        Size8x10,
        Size85x11,
        SizeA4
    }
    public enum INGLULayoutSelectorOrientation
    {
        Landscape,
        Portrait
    };         // just landscape for 4x6 images

}
